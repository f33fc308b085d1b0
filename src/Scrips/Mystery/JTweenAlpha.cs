/*
 * Fades the UIWidget alpha on this object linearly from startValue to endValue over time seconds
 * in a coroutine. It can destroy the object afterwards.
 */
using UnityEngine;
using System.Collections;

public class JTweenAlpha : MonoBehaviour
{
	public void Start_ani(float time,float startValue,float endValue,bool destroyIt = false){
		StartCoroutine(IEnum_Anis(time,startValue,endValue,destroyIt));
	}


	private IEnumerator IEnum_Anis(float aniTime,float startValue,float endValue,bool destroyIt = false){
		float times = 0;
		float gap = endValue - startValue;
		this.GetComponent<UIWidget>().alpha = startValue;
		float deltaTime = 0;
		while(true){
			deltaTime = Time.deltaTime;
			times += deltaTime;
			if(times > aniTime){
				this.GetComponent<UIWidget>().alpha = endValue;
				break;
			}
			// Adds gap per second, scaled by frame time. For example, fading 0 to 1 over 2 seconds
			// with 0.02-second frames adds 0.01 per frame.
			this.GetComponent<UIWidget>().alpha += (gap*deltaTime)/aniTime;
			yield return null;
		}
		// Waits one more frame after the final alpha before any destruction.
		yield return null;
		if(destroyIt){
			DestroyImmediate(this.gameObject);
		}

	}
}
