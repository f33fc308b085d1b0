/*
 * Holds inspector-assigned arrays of positions and angles, with no logic of its own.
 */
using UnityEngine;

public class Character_arranger_manager : MonoBehaviour {

    public Vector3[] poses;
    public Vector3[] angles;
    
}
