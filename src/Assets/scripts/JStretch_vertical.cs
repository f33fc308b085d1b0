/*
 * Rescales this object's x by targetRatio/originRatio, comparing the screen's width-to-height
 * ratio with a 480×854 portrait reference; y and z stay as they are.
 */
using UnityEngine;

public class JStretch_vertical : MonoBehaviour 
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
		widthOrgin = 480;
		heightOrgin = 854;
		
		//ターゲット
		widthTarget = Screen.width;
		heightTarget = Screen.height;
		
		originRatio    = widthOrgin/heightOrgin;
		targetRatio    = widthTarget/heightTarget;
		
		//ターゲットオブジェ
		gameObject.transform.localScale = new Vector3(base.transform.localScale.x/originRatio*targetRatio,base.transform.localScale.y , base.transform.localScale.z);
	}
}
