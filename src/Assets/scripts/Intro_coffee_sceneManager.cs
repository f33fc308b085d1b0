/*
 * Staggers an intro animation: downObjs slides to local y 0 after 0.2 s, titleObj slides to local
 * x 0 half a second later, then every logo's TweenPosition starts; click handlers change scenes or
 * quit.
 */
using UnityEngine;
using System.Collections;

public class Intro_coffee_sceneManager : MonoBehaviour
{
	public GameObject titleObj;
	public GameObject downObjs;
	public GameObject[] logosObj;
	// Use this for initialization
	IEnumerator Start () 
	{
		yield return new WaitForSeconds(0.2f);
		LeanTweenJ.Move_local_y(downObjs , 0 , 1 , LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(0.5f);
		LeanTweenJ.Move_local_x(titleObj , 0 , 0.7f , LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(0.5f);
		for(int i = 0 ; i < logosObj.Length ; i++)
		{
			logosObj[i].GetComponent<TweenPosition>().enabled = true;
		}
	}

	void onClick_toGame()
	{
		Application.LoadLevel("2_gameCoffee");

	}
	void onClick_refresh()
	{
		// Reloading the current scene by name replays this intro sequence.
		Application.LoadLevel(Application.loadedLevelName);
	}
	void onClick_exit()
	{
		Application.Quit();
	}
}
