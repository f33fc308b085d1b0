/*
 * Quits the application on yes, or destroys this popup object immediately on no.
 */
using UnityEngine;

public class Popup_exit_manager : MonoBehaviour {

    void onClick_yes()
    {
        Application.Quit();
    }

    void onClick_no() {
        DestroyImmediate(this.gameObject);
    }
}
