/*
 * Plays back recorded positions. While is_load is set, each physics step puts every object at
 * entry count of its list in saves.arrayList, moves to the next entry after the last object, and
 * stops at the end.
 */
using UnityEngine;

public class loads : MonoBehaviour 
{
	public bool is_load;
	public GameObject[] objs;
	
	float count;
	
	void FixedUpdate () 
	{
		if(is_load)
		{
			for(int i = 0 ; i < objs.Length ; i ++)
			{
				objs[i].transform.localPosition = (Vector3)GetComponent<saves>().arrayList[i][(int)count];
				if(i == objs.Length - 1) count += 1;
				if(count >= GetComponent<saves>().arrayList[i].Count)
				{
					count = 0;
					print("end");
					is_load = false;
				}
			}
		}
	}
}
