/*
 * Gives the camera an idle sway with two looping tweens. One moves local y between startY and
 * endY. The other moves local z to random offsets around the starting z. start_Ani launches both,
 * and stopAni cancels the tweens and every coroutine on this object.
 */
using UnityEngine;
using System.Collections;

public class hunt_camera_manager : MonoBehaviour 
{
	public float startY;
	public float endY;
	public float rightX;
	public float leftX;
	public float aniTime_vertical;
	public float aniTime_horizontal;
	bool is_stop;
	// Use this for initialization
	void Start () 
	{
		start_Ani();
	}

	public void start_Ani()
	{
		is_stop = false;
		StartCoroutine(IEnum_updown_ani());
		StartCoroutine(IEnum_leftRight_ani());
	}

	public void stopAni()
	{
		LeanTween.cancel(this.gameObject);
		is_stop = true;
		StopAllCoroutines();
	}
	IEnumerator IEnum_updown_ani()
	{
		while(true)
		{
			if(is_stop)
				break;
			LeanTweenJ.Move_local_y(this.gameObject , startY , aniTime_vertical , LeanTweenType.easeInOutSine);

			// The extra 0.025 s lets each tween finish before the opposite one starts.
			yield return new WaitForSeconds(aniTime_vertical + 0.025f);
			if(is_stop)
				break;
			LeanTweenJ.Move_local_y(this.gameObject , endY , aniTime_vertical , LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(aniTime_vertical + 0.025f);
		}
	}

	IEnumerator IEnum_leftRight_ani()
	{
		// The start position is captured once, so each random offset is measured from it and the
		// camera does not drift. Offsets fall between 0 and rightX, then between leftX and 0.
		Vector3 pos = this.gameObject.transform.localPosition;
		float randoms = -1;
		while(true)
		{
			if(is_stop)
				break;
			randoms = Random.Range(0 , rightX);
			LeanTweenJ.Move_local_z(this.gameObject , pos.z + randoms , aniTime_horizontal , LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(aniTime_horizontal);
			if(is_stop)
				break;
			randoms = Random.Range(leftX , 0);
			LeanTweenJ.Move_local_z(this.gameObject , pos.z + randoms , aniTime_horizontal , LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(aniTime_horizontal);
		}
	}
}
