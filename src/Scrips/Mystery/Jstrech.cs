/*
 * At start, stretches only this object's x scale by the ratio of the screen's aspect to an 854 by
 * 480 reference aspect.
 */
using UnityEngine;

public class Jstrech : MonoBehaviour
{

	float widthOrgin;
	float heightOrgin;
	float widthTarget;
	float heightTarget;
	float originRatio;
	float targetRatio;
	// Use this for initialization
	void Start ()
	{
		widthOrgin = 854f;
		heightOrgin = 480f;
		
		widthTarget = Screen.width;
		heightTarget = Screen.height;
		
		originRatio = widthOrgin / heightOrgin;
		targetRatio = widthTarget / heightTarget;


		// For example, on a 1024 by 768 screen, 1.333 divided by 1.779 multiplies the x scale by
		// about 0.75.
		this.gameObject.transform.localScale = 
			new Vector3(this.transform.localScale.x/originRatio*targetRatio,
			transform.localScale.y,
			transform.localScale.z);
	}

}
