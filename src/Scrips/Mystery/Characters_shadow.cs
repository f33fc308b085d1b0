/*
 * Holds a public reference to a ShadowObj, set from outside.
 */
using UnityEngine;

public class Characters_shadow : MonoBehaviour
{
	public ShadowObj myShaodw;

}
