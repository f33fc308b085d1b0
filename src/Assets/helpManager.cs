/*
 * Hides this help object and all its children when the close button is clicked.
 */
using UnityEngine;

public class helpManager : MonoBehaviour {
    void onClick_close( )
    {
        gameObject.SetActiveRecursively(false);
    }
}
