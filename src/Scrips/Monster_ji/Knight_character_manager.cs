/*
 * Builds a random knight. It gives the body one of the assigned materials and attaches prefabs
 * picked at random from Resources folders under fixed slot objects. make_new_character drives
 * everything: a helmet is added by chance, a weapon and a shield are always added, and the left
 * and right shoulders and bracers share one randomly drawn level. Each piece is parented to its
 * slot and reset to unit scale, zero position and zero rotation. Calling it again attaches more
 * pieces next to those already there.
 */
using UnityEngine;

public class Knight_character_manager : MonoBehaviour
{
	public GameObject body_slot;
	public GameObject helmet_Slot;
	public GameObject shoulderL_slot;
	public GameObject shoulderR_slot;
	public GameObject weapon_slot;
	public GameObject shiled_slot;
	public GameObject braceL_slot;
	public GameObject braceR_slot;

	public Material[] mats;


	public void make_new_character(){
		body_slot.GetComponent<Renderer>().material = mats[Random.Range(0,mats.Length)];
		
		// rand runs from 0 to 99, and the piece is skipped only when rand is above 98, so the
		// helmet appears 99 times in 100.
		select_obj(98,"Normals/Helmets/",helmet_Slot);
		
		select_obj(100,"Knight/Weapons_prefabs/",weapon_slot);
		select_obj(100,"Knight/Shield/",shiled_slot);
		// Both sides use the same level, from 1 to 9. For example, level 4 loads shoulder_L_lvl4
		// and shoulder_R_lvl4 from the same folder.
		select_obj_LR("Knight/Shoulders/","shoulder",1,9,shoulderL_slot,shoulderR_slot);
		select_obj_LR("Knight/Bracers/","brace",1,9,braceL_slot,braceR_slot);



	}
	// need ResourcesPath "/" end
	private void select_obj(int selecting_percentage,string ResourcesPath,GameObject parentObj){
		int rand = Random.Range(0,100);
		// A roll above selecting_percentage skips the piece, so a value of 100 or more never
		// skips.
		if(selecting_percentage < rand){
			return;
		}
		
		Object[] allOp = Resources.LoadAll(ResourcesPath);
		print (allOp.Length);
		// Picks evenly among all assets found under the folder.
		int index = Random.Range(0,allOp.Length);
		GameObject body = Instantiate(allOp[index]) as GameObject;
		print (allOp[index]);
		// Parenting first and then setting local values snaps the instance onto the slot, whatever
		// transform the prefab was saved with.
		body.transform.parent = parentObj.transform;
		body.transform.localScale = new Vector3(1,1,1);
		body.transform.localPosition = new Vector3(0,0,0);
		body.transform.localEulerAngles = new Vector3(0,0,0);
	}


	private void select_obj_LR(string ResourcesPath,string keyword,int min_index,int max_index,
	                           GameObject parentObj_L,GameObject parentObj_R){
		
		// One is added to max_index because the integer Random.Range excludes its upper bound, so
		// 1 and 9 give levels 1 to 9.
		int index = Random.Range(min_index,max_index+1);
		GameObject L_obj = Resources.Load(ResourcesPath+keyword+"_L_lvl"+index) as GameObject;
		GameObject R_obj = Resources.Load(ResourcesPath+keyword+"_R_lvl"+index) as GameObject;
		L_obj = (GameObject)Instantiate(L_obj);
		L_obj.transform.parent = parentObj_L.transform;
		L_obj.transform.localScale = new Vector3(1,1,1);
		L_obj.transform.localPosition = new Vector3(0,0,0);
		L_obj.transform.localEulerAngles = new Vector3(0,0,0);
		
		R_obj = (GameObject)Instantiate(R_obj);
		R_obj.transform.parent = parentObj_R.transform;
		R_obj.transform.localScale = new Vector3(1,1,1);
		R_obj.transform.localPosition = new Vector3(0,0,0);
		R_obj.transform.localEulerAngles = new Vector3(0,0,0);
	}
}
