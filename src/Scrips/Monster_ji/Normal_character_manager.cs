/*
 * Builds a random ordinary character. It adds a helmet, or else maybe a hat, then maybe a beard
 * and hair, all on the head slot. A tool always goes in the weapon slot. Finally one of the body
 * objects is switched on with two random materials. select_obj rolls against a percentage before
 * loading a random asset from a Resources folder.
 */
using UnityEngine;

public class Normal_character_manager : MonoBehaviour
{
	public GameObject headSlot;
	public GameObject weaponSlot;
	public GameObject[] bodySlot;

	public Material[] mats;

	public bool is_slow;
	

	public void make_new_character(bool is_usingHelmet){

		// head  
		if(is_usingHelmet){
			select_obj(100,"Normals/Helmets/",headSlot);
		}else{
			// rand runs from 0 to 99 and only values above 50 skip, so a hat is added 51 times in
			// 100.
			select_obj(50,"Normals/Hats/",headSlot);
		}
		select_obj(70,"Normals/Beards/",headSlot);
		select_obj(90,"Normals/Hairs/",headSlot);

		// hand
		select_obj(100,"Normals/Tools/",weaponSlot);

		// body
		Choose_bodyFace(bodySlot);
	}

	// need ResourcesPath "/" end
	private void select_obj(int selecting_percentage,string ResourcesPath,GameObject parentObj){
		int rand = Random.Range(0,100);
		if(selecting_percentage < rand){
			return;
		}

		Object[] allOp = Resources.LoadAll(ResourcesPath);
		print (allOp.Length);
		int index = Random.Range(0,allOp.Length);
		GameObject body = Instantiate(allOp[index]) as GameObject;
		print (allOp[index]);
		body.transform.parent = parentObj.transform;
		body.transform.localScale = new Vector3(1,1,1);
		body.transform.localPosition = new Vector3(0,0,0);
		body.transform.localEulerAngles = new Vector3(0,0,0);
	}

	private void Choose_bodyFace(GameObject[] objs){
		for(int i = 0;i<objs.Length;i++){
			// Every body object is turned off first, so only the newly chosen one stays visible.
			objs[i].SetActiveRecursively(false);
		}
		int index = Random.Range(0,objs.Length);
		GameObject returnObj = objs[index];
		returnObj.SetActiveRecursively(true);
		// The renderer's whole material array is replaced by two independent draws, which may be
		// the same material.
		Material[] newMats = new Material[2]{mats[Random.Range(0,mats.Length)],
											 mats[Random.Range(0,mats.Length)]};
		returnObj.GetComponent<Renderer>().materials = newMats;
	}
}
