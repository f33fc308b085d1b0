/*
 * Four button handlers pass the shared min and max inputs, a prefab and a strength range to
 * Detail_CreaterManager on the same object. Militia and warrior share normal_prefab and differ in
 * range and the final flag; the monster handler sends only monster_min, along with the zombie and
 * skeleton prefab lists.
 */
using UnityEngine;

public class CreaterScene_manager : MonoBehaviour
{
	public UIInput inputMin;
	public UIInput inputMax;

	public GameObject normal_prefab;
	public GameObject knight_prefab;
	public GameObject monster_prefab;
	public GameObject[] zombie_prefab;
	public GameObject[] skel_prefab;

	// strength ranges (max excluded, Random.Range)
	public int militia_min = 40;
	public int militia_max = 61;
	public int warrior_min = 55;
	public int warrior_max = 81;
	public int knight_min = 80;
	public int knight_max = 111;
	public int monster_min = 90;

	void onClick_militia(){
		GetComponent<Detail_CreaterManager>().make_normals(inputMin,inputMax,normal_prefab,militia_min,militia_max,false);
	}

	void onClick_warrior(){
		GetComponent<Detail_CreaterManager>().make_normals(inputMin,inputMax,normal_prefab,warrior_min,warrior_max,true);
	}

	void onClick_knight(){
		GetComponent<Detail_CreaterManager>().make_knights(inputMin,inputMax,knight_prefab,knight_min,knight_max);
	}

	void onClick_monster(){
		GetComponent<Detail_CreaterManager>().make_monsters(inputMin,monster_prefab,monster_min,zombie_prefab,skel_prefab);
	}
}
