/*
 * On start, prints the prefab's child named "3" and then instantiates a copy of it.
 */
using UnityEngine;

public class tester : MonoBehaviour
{

	public GameObject prefab;

	// Use this for initialization
	void Start ()
	{
		print (prefab.transform.Find("3").gameObject);
		GameObject newObj = (GameObject)Instantiate(prefab.transform.Find("3").gameObject);
	
	}

}
