/*
 * Every frame, sets the world rotation to the parent's local Y angle alone, dropping X and Z. An
 * angle of exactly 0 leaves the rotation unchanged.
 */
using UnityEngine;

public class Dont_rotation : MonoBehaviour
{
	void Update(){
		dont_rotation();
	}

	private void dont_rotation(){
		Quaternion parentR = transform.parent.localRotation;
		float _y = parentR.eulerAngles.y;

		if(_y!=0){
			transform.rotation = Quaternion.Euler(0,_y,0);
		}
		
	}
}
