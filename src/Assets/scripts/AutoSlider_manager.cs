/*
 * Moves a UISlider up and down by tweening reference_obj's local y between 0 and 1 and copying
 * that y into the slider value every frame. autoSlider_start runs both coroutines. Each half swing
 * gets shorter as the user's status rises. stop_slider clears is_moving and cancels the tween, so
 * the swing loop exits after its current wait.
 */
using UnityEngine;
using System.Collections;

public class AutoSlider_manager : MonoBehaviour 
{
	public GameObject reference_obj;
	public float ani_time;
	//슬라이더가 존나 빠르게 업다운합니다.
	bool is_moving;
	// Use this for initialization
	void Start () {
		autoSlider_start();
	}

	public void autoSlider_start()
	{
		is_moving = false;
		//부모를 낮춘상태에서 애니메이션 시작
		StartCoroutine(Ienum_let_move_referenceObj());
		//슬라이더 밸류 동기화
		StartCoroutine(IEnum_let_slider_move());
	}

	IEnumerator IEnum_let_slider_move()
	{
		while(true)
		{
			yield return null;

			// The slider value is the raw local y, so it stays within the 0 to 1 range that the
			// tweens use.
			this.GetComponent<UISlider>().value = reference_obj.transform.localPosition.y;
		}
	}
	
	IEnumerator Ienum_let_move_referenceObj()
	{
		is_moving = true;
		reference_obj.transform.localPosition = Vector3.zero;

		yield return null;
		user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();
		float now_ani_time = 0;
		while(true)
		{
			//능력이 오를 수록 속도를 더함.
			now_ani_time = ani_time - ((int)user.status/100f)*3f;
			// The duration was computed on the line above. For example, with ani_time 1.0 and
			// status 10, it is 1.0 - 0.1*3 = 0.7 seconds per half swing.
			LeanTweenJ.Move_local_y(reference_obj , 1 , now_ani_time , LeanTweenType.easeInSine);
			yield return new WaitForSeconds(now_ani_time);
			if(!is_moving)
				break;
			LeanTweenJ.Move_local_y(reference_obj , 0 , now_ani_time , LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(now_ani_time + 0.01f);
			if(!is_moving)
				break;
		}
	}
	public void stop_slider()
	{
		is_moving = false;
		LeanTween.cancel(reference_obj);
	}
}
