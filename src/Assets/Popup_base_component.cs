/*
 * Slides a popup along its local Y axis: Show tweens it to endY and unShow back to startY, each
 * passing speed to the tween, while Start switches off any BoxCollider on the object.
 */
using UnityEngine;

public class Popup_base_component : MonoBehaviour {

    public float startY ;
    public float endY ;
    public float speed ;

    void Start() {
        if (GetComponent<BoxCollider>() != null ) {
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void Show() {
        LeanTweenJ.Move_local_y(gameObject, endY, speed , LeanTweenType.easeOutSine);
    }

    public void unShow() {
        LeanTweenJ.Move_local_y(gameObject, startY, speed , LeanTweenType.easeInSine);
    }
}
