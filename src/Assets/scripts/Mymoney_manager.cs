/*
 * Copies the 0_user object's myGold into this UILabel every 0.1 seconds, for as long as the object
 * runs.
 */
using UnityEngine;
using System.Collections;

public class Mymoney_manager : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start () 
	{
		user_glad user = GameObject.Find("0_user").GetComponent<user_glad>();
		while(true)
		{
			GetComponent<UILabel>().text = user.myGold.ToString();

			yield return new WaitForSeconds(0.1f);
		}
	}
}
