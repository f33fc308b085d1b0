/*
 * Runs once at start and plays an idle animation at a random speed on the "root" child's
 * Animation, picking clip and speed range from status.
 */
using UnityEngine;
using System.Collections;

public class Character_prolog_manager : MonoBehaviour
{
	public STATUS status;
	public enum STATUS{
		MILITIA,
		WARRIOR,
		MONSTER,
		KNIGHT,
	}

	IEnumerator Start ()
	{
		Animation ani = gameObject.transform.Find("root").gameObject.GetComponent<Animation>();
		if(status == STATUS.KNIGHT){
			ani.CrossFade("Idle");
			ani["Idle"].speed = Random.Range(0.5f,0.7f);
		}
		if(status == STATUS.MILITIA || status == STATUS.WARRIOR){
			ani.CrossFade("Idle");
			ani["Idle"].speed = Random.Range(0.9f,1.1f);
		}
		if(status == STATUS.MONSTER){
			// The object's name must parse as an integer. Names up to 875 play "Idle1" at normal
			// speed, and higher ones a slower "Idle".
			int monsterIndex = System.Convert.ToInt32(gameObject.name);
			if(monsterIndex<= 875){
				ani.CrossFade("Idle1");
				ani["Idle1"].speed = Random.Range(0.9f,1.1f);
			}else{
				ani.CrossFade("Idle");
				ani["Idle"].speed = Random.Range(0.4f,0.6f);
			}
		}					
		yield return null;
	}
}
