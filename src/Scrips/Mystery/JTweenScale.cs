/*
 * Animates this object's uniform local scale linearly from startValue to endValue. The caller must
 * run IEnum_setScale with StartCoroutine, and is_operating stays true until one frame after the
 * end value is set.
 */
using UnityEngine;
using System.Collections;

public class JTweenScale : MonoBehaviour
{
	public bool is_operating;
	
	public IEnumerator IEnum_setScale(float aniTime,float startValue,float endValue){
		is_operating = true;
		float times = 0;
		float gap = endValue - startValue;
		float nowValue = startValue;
		float deltaTime = 0;
		this.gameObject.transform.localScale = new Vector3(startValue,startValue,startValue);
		while(true){
			deltaTime = Time.deltaTime;
			times += deltaTime;
			if(times > aniTime){
				// Once elapsed time passes aniTime, the exact end value replaces the accumulated
				// one.
				this.gameObject.transform.localScale = new Vector3(endValue,endValue,endValue);
				break;
			}
			nowValue += (gap*deltaTime)/aniTime;
			this.gameObject.transform.localScale = new Vector3(nowValue,nowValue,nowValue);
			yield return null;
		}
		yield return null;
		is_operating = false;
	}
}
