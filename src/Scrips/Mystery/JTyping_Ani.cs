/*
 * Typewriter effect that reveals a UILabel's text one character per step, waiting timeGap seconds
 * between steps. It plays the AudioSource's clip for every character except space, carriage return
 * and newline, so UILabel and AudioSource must be on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JTyping_Ani : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	public IEnumerator IEnum_play_typingAni(string targetTXT,float timeGap)
	{
		string nowSTr = string.Empty;
		for(int i = 0; i<targetTXT.Length;i++){
			// The substring always starts at 0, so the label shows everything up to and including
			// character i.
			nowSTr = targetTXT.Substring(0,i+1);
			this.GetComponent<UILabel>().text = nowSTr;
			if(targetTXT[i] == ' ' || targetTXT[i] == '\r' || targetTXT[i] == '\n'){

			}else{
				this.GetComponent<AudioSource>().PlayOneShot(this.GetComponent<AudioSource>().clip);
			}
			yield return new WaitForSeconds(timeGap);
		}
		yield return null;
	}

}
