/*
 * Runs a timed hunting round: Start shows loadingObj while a throwaway arrow is spawned and moved,
 * opens a tutorial only in the 4_hunter1 scene, then starts a per-frame countdown. Shooting hides
 * the controls while detailFunc_hunt fires, then restores them and restarts the slider and camera.
 * When time reaches zero with no shot in flight, or when close is clicked, the menu scene loads.
 */
using UnityEngine;
using System.Collections;

public class sceneManager_hunt : MonoBehaviour 
{
	public float standard_slider_value;
	public GameObject cameraParent;
	public Camera cam3d;
	public GameObject arrow_prefab;
	public hunt_camera_controler camControler;
	public AutoSlider_manager sliderManager;
	public GameObject centerObj;
	public GameObject resultLabel_obj;
	public UILabel label_reaminTime;
	public GameObject died_particle;
	public GameObject plusGold_obj;
	public float remainTime;
	public Tutorial_manager tutorialManager;
	public GameObject loadingObj;


	//몇 마리 잡을 때 마다 늘릴 것인가?
	public int killNum;
	detailFunc_hunt detailFunc;
	// Use this for initialization
	IEnumerator Start () 
	{
		loadingObj.SetActive(true);
		// Start waits for the arrow routine to finish before it hides loadingObj and starts the
		// countdown.
		yield return StartCoroutine(IEnum_arrowLoading());
		loadingObj.SetActive(false);
		if(Application.loadedLevelName == "4_hunter1")
		{
			tutorialManager.show_tutorial();
		}
		// detailFunc is set here, before the countdown reads it; onClick_shoot fetches it again.
		detailFunc = GetComponent<detailFunc_hunt>();
		StartCoroutine(IEnum_timeCheck());
		yield return null;
	}

	IEnumerator IEnum_timeCheck()
	{
		while(true)
		{
			yield return null;

			// While the tutorial is showing, the timer is frozen and the label holds a fixed
			// value.
			if(tutorialManager != null && tutorialManager.isShowing == true)
			{
				label_reaminTime.text = "44";
				continue;
			}

			remainTime -= Time.deltaTime;
			if(remainTime < 0)
				remainTime = 0;

			label_reaminTime.text = ((int)(remainTime)).ToString();

			// Leaving waits for a running shot to finish, so a shot fired at zero completes first.
			if(remainTime == 0 && detailFunc.is_shooting == false)
			{
				Resources.UnloadUnusedAssets();
				Application.LoadLevel("1_Menu");
			}
		}
	}
	IEnumerator onClick_shoot (GameObject btnObj)
	{
		btnObj.SetActiveRecursively(false);
		//슬라이더 숨기기
		centerObj.SetActiveRecursively(false);

		detailFunc = GetComponent<detailFunc_hunt>();
		yield return StartCoroutine(detailFunc.IEnum_shoot(cam3d , arrow_prefab));
		// Clearing the flag after the shot coroutine returns is what lets the countdown leave at
		// zero.
		detailFunc.is_shooting = false;
		yield return new WaitForSeconds(0.75f);
		btnObj.SetActiveRecursively(true);
		//슬라이더 다시 보이기
		centerObj.SetActiveRecursively(true);
		sliderManager.autoSlider_start();
		camControler.operate();
		cam3d.GetComponent<hunt_camera_manager>().start_Ani();
	}

	void onClick_close()
	{
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("1_Menu");
	}
	IEnumerator IEnum_arrowLoading()
	{
		GameObject temp = Instantiate(arrow_prefab) as GameObject;
		yield return null;
		iTween.ShakeRotation(cam3d.gameObject , new Vector3(0.2f , 0.2f , 0.2f) , 0.3f);
		LeanTween.move(temp , new Vector3(1000 , 1000 , 1000) , 0.3f);
		yield return new WaitForSeconds(0.3f);
		LeanTween.move(temp , new Vector3(100 , 100 , 100) , 0.2f);
		yield return new WaitForSeconds(0.21f);
		DestroyImmediate(temp);
		yield return null;
	}
	void onClick_help()
	{
		print("help");
		Application.OpenURL("https://www.facebook.com/examplegame/videos/1000000000000000/");
	}
}
