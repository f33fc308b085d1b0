/*
 * Applies tileScale to Time.timeScale whenever is_refresh is ticked, then clears the flag; Start
 * counts elapsed whole seconds in a local counter.
 */
using UnityEngine;
using System.Collections;

public class record_test_manager : MonoBehaviour 
{
	public bool is_refresh;
	public float tileScale = 1;

	// Use this for initialization
	IEnumerator Start () 
	{
		float time = 0;
		int timeCount = 0;
		while(true)
		{
			time += Time.deltaTime;
			if(time > 1)
			{
				time = 0;
				timeCount += 1;
			}
			yield return null;
		}
	}

	void Update () 
	{
		if(is_refresh == true)
		{
			is_refresh = false;
			Time.timeScale = tileScale;
		}
	}
}
