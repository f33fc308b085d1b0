/*
 * Indexes two inspector arrays by the 0_user object's status cast to int; Start must run before
 * either getter.
 */
using UnityEngine;

public class hunt_giftTable : MonoBehaviour 
{
	public int[] standards;
	public float[] plusGaps;
	user_glad user;
	// Use this for initialization
	void Start () 
	{
		user = GameObject.Find("0_user").GetComponent<user_glad>();
	}
	
	public int get_standards()
	{
		int tempId =(int)(user.status);

		return standards[tempId];
	}

	public float get_plusGaps()
	{
		int tempId =(int)(user.status);
		
		return plusGaps[tempId];
	}
}
