/*
 * Plays out one shot in the hunt scene. IEnum_shoot stops the camera sway, the camera control and
 * the auto slider. It then judges the shot, first by the frozen slider value against
 * standard_slider_value and then by a ray cast from the screen center. A hit on a CHARACTER-tagged
 * object sends a copy of the arrow into it in slow motion, with the camera riding on the arrow.
 * IEnum_let_monster_down then plays the death, pays gold that grows with the kill count, returns
 * the camera and removes the monster. Any other result fires a short-lived arrow and pulses the
 * result label. newArrow is shared by these coroutines.
 */
using UnityEngine;
using System.Collections;

public class detailFunc_hunt : MonoBehaviour 
{
	public bool is_shooting;
	Ray ray;
	RaycastHit hitObj;
	Vector3 centerPos;
	GameObject arrow_prefab;
	GameObject newArrow;
	sceneManager_hunt sceneManager;
	user_glad user;
	// Use this for initialization
	void Start () 
	{
		sceneManager = GetComponent<sceneManager_hunt>();
		user = GameObject.Find("0_user").GetComponent<user_glad>();
	}

	public IEnumerator IEnum_shoot(Camera cam3d , GameObject in_arrow_prefab)
	{
		//이 때는 백키 막기.
		is_shooting = true;
		arrow_prefab = in_arrow_prefab;
		//카메라 정지, 슬라이더 정지.
		cam3d.gameObject.GetComponent<hunt_camera_manager>().stopAni();
		sceneManager.camControler.stop_control();
		sceneManager.sliderManager.stop_slider();

		// The tween was cancelled just before this, so the slider holds the value it had when the
		// shot was taken. A value below the threshold fails before any ray cast.
		float slider_value = sceneManager.sliderManager.GetComponent<UISlider>().value;
		if(slider_value < sceneManager.standard_slider_value)
		{
			print("failed");
			// false selects the steep drop to y -20.66, and the arrow is destroyed after 0.3 s,
			// partway along its path.
			yield return StartCoroutine(IEnum_fail_arrowEffect_3d(false));
			yield return new WaitForSeconds(0.4f);
			StartCoroutine(Ienum_fail_effect_2d());
			yield break;
		}


		// The ray goes through the middle of the screen, as a crosshair would.
		centerPos = new Vector3(Screen.width/2 , Screen.height/2 , 0);
		ray = cam3d.ScreenPointToRay(centerPos);
		if(Physics.Raycast(ray , out hitObj , Mathf.Infinity))
		{
			print(hitObj.transform.name);
			//화살이 사람을 맞추었을 때
			if(hitObj.transform.tag == "CHARACTER")
			{
				newArrow = duplicate_arrow();
				Vector3 pos = hitObj.transform.position;
				//명중당시 높낮이를 랜덤하게 설정.
				pos.y += Random.Range(0.3f , 0.7f);
				// The target is made kinematic so that physics does not move it while the arrow
				// flies in.
				hitObj.transform.gameObject.GetComponent<Rigidbody>().isKinematic = true;
				newArrow.transform.parent = cam3d.gameObject.transform.parent;
				//카메라 흔들고
				iTween.ShakeRotation(cam3d.gameObject , new Vector3(0.2f , 0.2f , 0.2f) , 0.8f);
				//화살 애니매이션 시작합니다. ++뱃속깊이 찌르기.
				LeanTween.move(newArrow , pos , 0.7f);
				// WaitForSeconds counts scaled time, so at 0.7 the 0.085 s and 0.9 s waits below
				// last longer in real time. The timescale is set back to 1 afterwards.
				Time.timeScale = 0.7f;
				//로컬좌표계는 쓰지않는다. 부모가 자주 바뀌기 때문에
				yield return new WaitForSeconds(0.085f);

				// From here the camera rides on the arrow for the rest of its flight.
				cam3d.gameObject.transform.parent = newArrow.transform;
				yield return new WaitForSeconds(0.9f);
				Time.timeScale = 1;

				// The arrow is attached to the target so that it stays stuck in it while the
				// target dies and sinks.
				newArrow.transform.parent = hitObj.transform;

				iTween.ShakeRotation(cam3d.gameObject , new Vector3(3.5f , 3.5f , 3.5f) , 0.3f);

          		yield return StartCoroutine(IEnum_let_monster_down(hitObj.transform.gameObject));
				yield return null;
			}
			else
			{
				yield return StartCoroutine(IEnum_fail_arrowEffect_3d(true));
				yield return new WaitForSeconds(0.4f);
				StartCoroutine(Ienum_fail_effect_2d());
			}
		}
		else
		{
			yield return StartCoroutine(IEnum_fail_arrowEffect_3d(true));
			yield return new WaitForSeconds(0.4f);
			StartCoroutine(Ienum_fail_effect_2d());
		}
		yield return null;
	}

	IEnumerator IEnum_fail_arrowEffect_3d(bool is_not_hitted)
	{
		newArrow = duplicate_arrow();
		if(is_not_hitted)
		{
			// The end point is in the local space of the prefab's parent, 200 units straight
			// ahead.
			LeanTweenJ.Move_local(newArrow , new Vector3(0 , -0.11f , 200) , 0.7f , LeanTweenType.easeInSine);
		}
		else
		{
			LeanTweenJ.Move_local(newArrow , new Vector3(0 , -20.66f , 200) , 1f , LeanTweenType.easeInSine);
		}
		yield return new WaitForSeconds(0.3f);
		// The arrow is destroyed after 0.3 s, before its 0.7 s or 1 s tween has finished.
		DestroyImmediate(newArrow);
	}

	IEnumerator Ienum_fail_effect_2d()
	{
		JTweenScale labelScale = sceneManager.resultLabel_obj.GetComponent<JTweenScale>();
		// Runs the label's first scale step, waits 0.8 s, and then runs the step with the 0 and 1
		// arguments swapped.
		StartCoroutine(labelScale.IEnum_setScale(0.2f , 0 , 1));
		yield return new WaitForSeconds(0.8f);
		StartCoroutine(labelScale.IEnum_setScale(0.4f , 1 , 0));
	}


	IEnumerator IEnum_let_monster_down(GameObject monsterObj)
	{
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
		 
		//パーティクル作る
		GameObject dying_partilce = sceneManager.died_particle;
		// The prefab reference is overwritten by its new instance, which is placed 0.33 up under
		// the monster's root child.
		dying_partilce = Instantiate(dying_partilce) as GameObject;
		dying_partilce.transform.parent = monsterObj.transform.Find("root");
		dying_partilce.transform.localScale = Vector3.one;
		dying_partilce.transform.localPosition = new Vector3(0 , 0.33f , 0);
		//뒤치기하기전에 부모 지정

		sceneManager.cam3d.gameObject.transform.parent = this.gameObject.transform;
		//화살 크기 줄이기
		StartCoroutine(IEnum_make_arrow_small());

		yield return new WaitForSeconds(0.5f);
		//몬스터 죽음 시작
		Animation animation = monsterObj.transform.Find("root").GetComponent<Animation>();
		animation.CrossFade("Death");
		monsterObj.GetComponent<CapsuleCollider>().enabled = false;
		//돈 정산
		int giftMoney = GetComponent<hunt_giftTable>().get_standards();
		//킬한 숫자만큼 선물 붙임.
		giftMoney += (int)(GetComponent<hunt_giftTable>().get_plusGaps() * sceneManager.killNum);



		// Reward is get_standards plus get_plusGaps times killNum. For example, with 100 and 20 at
		// killNum 3, the reward is 160. killNum only goes up at the end, so the first kill pays
		// the base amount alone. The original position is saved so the panel can be put back after
		// it slides out to x 600.
		Vector3 oriPos = sceneManager.plusGold_obj.transform.localPosition;
		sceneManager.plusGold_obj.transform.Find("Label").GetComponent<UILabel>().text = ("+ " + giftMoney.ToString());
		LeanTweenJ.Move_local_x(sceneManager.plusGold_obj , 0 , 0.5f , LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(1.5f);
		LeanTweenJ.Move_local_x(sceneManager.plusGold_obj , 600 , 0.5f , LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(0.5f);
		sceneManager.plusGold_obj.transform.localPosition = oriPos;

		// Gold is added only after the reward panel has finished animating.
		user.myGold += giftMoney;
		user.refresh_infos();

		//정상시야로 복귀.
		sceneManager.cam3d.gameObject.transform.parent = sceneManager.cameraParent.transform;
		LeanTweenJ.Move_local(sceneManager.cam3d.gameObject , new Vector3(0 , 0 , 0.55f) , 1.5f , LeanTweenType.easeInOutSine);

		//몬스터 가라앉기 시작.
		LeanTweenJ.Move_local_y(monsterObj , -1 , 1.5f , LeanTweenType.linear);
		yield return new WaitForSeconds(1.5f);
		// The monster is removed once its 1.5 s sink tween has run.
		DestroyImmediate(monsterObj);

		sceneManager.killNum += 1;
		yield return null;
	}
	IEnumerator IEnum_make_arrow_small()
	{
		//녹이기 시작
		yield return new WaitForSeconds(0.3f);
		LeanTween.scale(newArrow , Vector3.zero , 0.3f);
		//꺼주기
		yield return new WaitForSeconds(0.3f);
		DestroyImmediate(newArrow);
	}
	GameObject duplicate_arrow()
	{
		// The copy takes the prefab object's parent and local transform, so it starts exactly
		// where the arrow is shown. arrow_prefab must have been set by IEnum_shoot first.
		GameObject tempObj = Instantiate(arrow_prefab) as GameObject;
		tempObj.transform.parent = arrow_prefab.transform.parent;
		tempObj.transform.localPosition = arrow_prefab.transform.localPosition;
		tempObj.transform.localScale = arrow_prefab.transform.localScale;
		tempObj.transform.localEulerAngles = arrow_prefab.transform.localEulerAngles;
		return tempObj;
	}
}
