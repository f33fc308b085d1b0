/*
 * While is_stop is false, each physics step appends every object's local position to its own
 * ArrayList; once is_stop is set, it disables each object's Interaction_Wander instead.
 */
using UnityEngine;
using System.Collections;

public class saves : MonoBehaviour 
{
	public ArrayList[] arrayList;
	public GameObject[] objs;

	public GameObject pathObjs;
	public bool is_stop;

	void FixedUpdate () 
	{
		if(is_stop)
		{
			for(int i = 0 ; i < objs.Length ; i ++)
			{
				objs[i].GetComponent<Interaction_Wander>().enabled = false;
			}
		}
		else
		{
			for(int i = 0 ; i < objs.Length ; i ++)
			{
				arrayList[i].Add(objs[i].transform.localPosition);
			}
		}

	}

	IEnumerator Start () 
	{
		// Each list shares its index with objs, one list per object.
		arrayList = new ArrayList[objs.Length];
		for(int i = 0 ; i < objs.Length ; i ++)
		{
			arrayList[i] = new ArrayList();
		}
		yield return null;
	}
}
