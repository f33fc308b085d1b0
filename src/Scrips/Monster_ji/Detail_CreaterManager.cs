/*
 * Builds rows of character objects by cloning a template once per number in a range typed into two
 * input fields. Each clone copies the template's parent, scale and position. It then gets a random
 * Y/Z scale and a name, strength and status on its Common_character_manager, and is pushed one
 * unit further along local Z than the previous clone, so the clones form a line. The Normal or
 * Knight manager is called once per clone and then destroyed. For monsters, a model from a prefab
 * array is attached as a child named "root". After all clones exist the template is deactivated,
 * so it must still be active when a make_ method is called.
 */
using UnityEngine;

public class Detail_CreaterManager : MonoBehaviour
{
	/// <summary>
	/// Distance in local Z between neighbouring clones; despite the name it is added to z, not y.
	/// </summary>
	private const int Y_GAP = 1;

	public void make_normals(UIInput inputMin,UIInput inputMax,GameObject prefabObj,
	int min_strength,int max_strength,bool is_using_helmet){
		print ("a");
		// -1 is only a placeholder: a parse failure in either field returns before anything is
		// created.
		int min = -1;
		int max = -1;
		try{
			// int.Parse throws on empty, non-numeric or overflowing text. If max < min the loop
			// never runs, but the template is still deactivated.
			min = int.Parse(inputMin.value.Trim());
			max = int.Parse(inputMax.value.Trim());
		}catch(System.Exception){
			return;
		}
		int index = 0;
		// One name generator serves the whole batch.
		Man_Name mn = new Man_Name();
		// name count start
		for(int i = min;i<=max;i++){
			GameObject newObj = (GameObject)Instantiate(prefabObj);
			Make_obj_transform_same_as_prefab(newObj,prefabObj);
			// Both factors lie in 0.95–1.05 while X stays 1, and they overwrite the template scale
			// copied just above.
			float scaleY = Random.Range(0.95f,1.05f);
			float scaleZ = Random.Range(0.95f,1.05f);
			// scale
			newObj.transform.localScale = new Vector3(1,scaleY,scaleZ);

			// manager
			newObj.GetComponent<Normal_character_manager>().make_new_character(is_using_helmet);
			newObj.GetComponent<Common_character_manager>().names = mn.getName().Trim();
			// Integer Random.Range excludes its upper bound, so strength runs from min_strength to
			// max_strength-1, or is exactly min_strength when both are equal.
			newObj.GetComponent<Common_character_manager>().strength = Random.Range(min_strength,max_strength);
			newObj.GetComponent<Common_character_manager>().scaleY = scaleY;
			newObj.GetComponent<Common_character_manager>().scaleZ = scaleZ;
			// DestroyImmediate removes the component in this frame, after make_new_character has
			// run and the shared values are set.
			DestroyImmediate(newObj.GetComponent<Normal_character_manager>());
			if(is_using_helmet){
				newObj.GetComponent<Common_character_manager>().status = Common_character_manager.STATUS.WARRIOR;
			}else{
				newObj.GetComponent<Common_character_manager>().status = Common_character_manager.STATUS.MILITIA;
			}
		
			// etc
			newObj.name = i.ToString ();

			// position
			Vector3 pos = newObj.transform.localPosition;
			// Example: the third clone (index 2) sits 2 units past the template's z.
			pos.z += Y_GAP*index;
			newObj.transform.localPosition = pos;
			index++;
		}

		// Hides the template and its children so only the clones remain.
		prefabObj.SetActiveRecursively(false);
	}

	public void make_knights(UIInput inputMin,UIInput inputMax,GameObject prefabObj,
	                          int min_strength,int max_strength){
		print ("a");
		int min = -1;
		int max = -1;
		try{
			min = int.Parse(inputMin.value.Trim());
			max = int.Parse(inputMax.value.Trim());
		}catch(System.Exception){
			return;
		}
		int index = 0;
		Man_Name mn = new Man_Name();
		// name count start
		for(int i = min;i<=max;i++){
			GameObject newObj = (GameObject)Instantiate(prefabObj);
			Make_obj_transform_same_as_prefab(newObj,prefabObj);
			float scaleY = Random.Range(0.95f,1.05f);
			float scaleZ = Random.Range(0.95f,1.05f);
			// scale
			newObj.transform.localScale = new Vector3(1,scaleY,scaleZ);
			
			// manager
			newObj.GetComponent<Knight_character_manager>().make_new_character();
			// Knights' names get a "Sir " prefix.
			newObj.GetComponent<Common_character_manager>().names = "Sir " + mn.getName().Trim();
			newObj.GetComponent<Common_character_manager>().strength = Random.Range(min_strength,max_strength);
			newObj.GetComponent<Common_character_manager>().scaleY = scaleY;
			newObj.GetComponent<Common_character_manager>().scaleZ = scaleZ;
			DestroyImmediate(newObj.GetComponent<Knight_character_manager>());
			newObj.GetComponent<Common_character_manager>().status = Common_character_manager.STATUS.KNIGHT;
		
			// etc
			newObj.name = i.ToString ();
			
			// position
			Vector3 pos = newObj.transform.localPosition;
			pos.z += Y_GAP*index;
			newObj.transform.localPosition = pos;
			index++;
		}
		
		prefabObj.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Creates one monster per entry in zombie_prefab, then one per entry in skel_prefab, numbered
	/// consecutively from the typed start value.
	/// </summary>
	public void make_monsters(UIInput inputMin,GameObject prefabObj,
	                         int min_strength,GameObject[] zombie_prefab,GameObject[] skel_prefab){
		print ("a");
		int min = -1;
		try{
			min = int.Parse(inputMin.value.Trim());
		}catch(System.Exception){
			return;
		}
		int index = 0;
		Monster_Name mn = new Monster_Name();
		// name count start
		index = Make_monsters_detail(index,min,min_strength,prefabObj,zombie_prefab,mn);
		Make_monsters_detail(index,min+index,min_strength,prefabObj,skel_prefab,mn);

		prefabObj.SetActiveRecursively(false);
	}

	/// <summary>
	/// Setting the parent first and then copying local values gives the clone the source's
	/// placement relative to their shared parent.
	/// </summary>
	private void Make_obj_transform_same_as_prefab(GameObject makingObj, GameObject prefabObj){
		makingObj.transform.parent = prefabObj.transform.parent;
		makingObj.transform.localScale = prefabObj.transform.localScale;
		makingObj.transform.localPosition= prefabObj.transform.localPosition;
	}

	private int Make_monsters_detail(int index,int min,int min_strength,GameObject prefabObj,
	                                  GameObject[] monster_prefab,Monster_Name mn){
		int mon_index=0;
		// One pass per prefab in the array; i is used only for the object name.
		for(int i = min;i<min+monster_prefab.Length;i++){
			GameObject createMe = (GameObject)Instantiate(prefabObj);
			Make_obj_transform_same_as_prefab(createMe,prefabObj);
			GameObject new_monster = (GameObject)Instantiate(monster_prefab[mon_index]);
			Make_obj_transform_same_as_prefab(new_monster,monster_prefab[mon_index]);
			new_monster.transform.parent = createMe.transform;
			// monster setting
			new_monster.transform.localPosition = Vector3.zero;
			new_monster.transform.eulerAngles = new Vector3(0,90,0);
			// Character_prolog_manager finds its Animation through a child with this name.
			new_monster.name = "root";

			// index keeps counting across both calls, so skeletons take the names after the
			// zombies'. mn.names needs at least as many entries as the two arrays combined.
			createMe.GetComponent<Common_character_manager>().names = mn.names[index].Trim();
			// Strength grows with array position: entry 3 gives min_strength + (int)3.9 =
			// min_strength + 3, and entry 4 gives min_strength + 5.
			createMe.GetComponent<Common_character_manager>().strength = min_strength + (int)(mon_index*1.3f);
			createMe.GetComponent<Common_character_manager>().scaleY = 1;
			createMe.GetComponent<Common_character_manager>().scaleZ = 1;
			createMe.GetComponent<Common_character_manager>().status = Common_character_manager.STATUS.MONSTER;
			
			// etc
			createMe.name = i.ToString ();
			
			// position
			Vector3 pos = createMe.transform.localPosition;
			pos.z += Y_GAP*index;
			createMe.transform.localPosition = pos;
			index++;
			mon_index++;
		}
		return index;
	}



}
