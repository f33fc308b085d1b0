/*
 * Plays the clip that fits a character's action and type on its child object named "root". Each
 * public method first re-reads the sibling Common_character_manager and picks a clip by its
 * status. Monsters are split further by parsing the GameObject's name as an integer and comparing
 * it with 875. Attack, hit and death stop all clips before switching, while walk and idle
 * cross-fade from whatever is playing.
 */
using UnityEngine;
using System.Collections;

public class character_animation_manager : MonoBehaviour {
	/// <summary>
	/// Refetched by set_ini on every public call, so the status used is the current one, even when
	/// a method runs before Start.
	/// </summary>
	private Common_character_manager character_information;
	private Animation animation;
	
	void Start () {
		set_ini ();
	}
	
	public void set_walk () {
		set_ini ();
		if (character_information.status == Common_character_manager.STATUS.KNIGHT) {
			transform.Find ("root").GetComponent<Animation> ().CrossFade ("RunFront");
		}
		
		if (character_information.status == Common_character_manager.STATUS.MILITIA || 
			character_information.status == Common_character_manager.STATUS.WARRIOR) {
			int ran_run = Random.Range(0, 100);
			transform.Find ("root").GetComponent<Animation> ().CrossFade ("Run");
			// Every walk call for these types sets a new top speed on the steering agent, between
			// 0.9 and 1.3.
			gameObject.GetComponent<SteeringAgentComponent>().m_maxSpeed = Random.Range(0.9f, 1.3f);
		}
		
		if (character_information.status == Common_character_manager.STATUS.MONSTER) {
			// The name must be a numeric string, or System.Convert.ToInt32 throws a
			// FormatException. Names up to 875, such as "12", use the numbered clips; larger ones
			// use the unnumbered set.
			int monsterIndex = System.Convert.ToInt32(gameObject.name);
			if (monsterIndex <= 875) {
				transform.Find ("root").GetComponent<Animation> ().CrossFade ("Walk1");	
			} else {
				transform.Find ("root").GetComponent<Animation> ().CrossFade ("Walk");	
			}
		}
	}
	
	public void set_idle () {
		// The coroutine body runs up to its single yield inside StartCoroutine, so the clip
		// changes at once and the coroutine ends on the next frame.
		StartCoroutine(IEnum_set_idle());
	}
	
	private IEnumerator IEnum_set_idle() {
		set_ini ();
		animation = transform.Find("root").GetComponent <Animation>();
		
		if (character_information.status == Common_character_manager.STATUS.KNIGHT) {
			animation.CrossFade ("Idle");
			// A playback rate drawn from 0.9 to 1.1 puts characters idling together out of step.
			animation["Idle"].speed = Random.Range(0.9f, 1.1f);
		}
		
		if (character_information.status == Common_character_manager.STATUS.MILITIA || 
			character_information.status == Common_character_manager.STATUS.WARRIOR) {
			animation.CrossFade ("Idle");
			animation["Idle"].speed = Random.Range(0.9f, 1.1f);
		}
		
		if (character_information.status == Common_character_manager.STATUS.MONSTER) {
			int monsterIndex = System.Convert.ToInt32(gameObject.name);
			if (monsterIndex <= 875) {
				animation.CrossFade ("Idle1");
				animation["Idle1"].speed = Random.Range(0.9f, 1.1f);
			} else {
				animation.CrossFade ("Idle");
				animation["Idle"].speed = Random.Range(0.9f, 1.1f);
			}
		}
		
		yield return null;
	}
	
	public void set_attack () {
		set_ini ();
		animation = transform.Find("root").GetComponent <Animation>();
		// Stop halts every clip on root, so only the attack clip fades in; a status not listed
		// below is left with nothing playing.
		animation.Stop();
		if (character_information.status == Common_character_manager.STATUS.KNIGHT) {
			animation.CrossFade ("AttackMelee1");
			animation["AttackMelee1"].speed = 1f;
		}
		
		if (character_information.status == Common_character_manager.STATUS.MILITIA || 
			character_information.status == Common_character_manager.STATUS.WARRIOR) {
			animation.CrossFade ("Mine1/Attack1");
			animation["Mine1/Attack1"].speed = 1f;
		}
		
		if (character_information.status == Common_character_manager.STATUS.MONSTER) {
			int monsterIndex = System.Convert.ToInt32(gameObject.name);
			if (monsterIndex <= 875) {
				animation.CrossFade ("Attack1");
				// Lower-numbered monsters attack at one and a half times the normal rate.
				animation["Attack1"].speed = 1.5f;
			} else {
				animation.CrossFade ("AttackMelee1");
				animation["AttackMelee1"].speed = 1f;
			}
		}
	}
	
	public void set_hited () {
		set_ini ();
		
		animation = transform.Find("root").GetComponent <Animation>();
		animation.Stop();
		
		if (character_information.status == Common_character_manager.STATUS.KNIGHT) {
			animation.CrossFade ("Hit");
			animation["Hit"].speed = 1f;
		}
		
		if (character_information.status == Common_character_manager.STATUS.MILITIA || 
			character_information.status == Common_character_manager.STATUS.WARRIOR) {
			animation.CrossFade ("Hit1");
			animation["Hit1"].speed = 1f;
		}
		
		if (character_information.status == Common_character_manager.STATUS.MONSTER) {
			int monsterIndex = System.Convert.ToInt32(gameObject.name);
			if (monsterIndex <= 875) {
				animation.CrossFade ("Hit1");
				animation["Hit1"].speed = 1f;
			} else {
				animation.CrossFade ("Hit1");
				animation["Hit1"].speed = 1f;
			}
		}
    }
	
	public void set_death () {
		set_ini ();
		animation = transform.Find("root").GetComponent <Animation>();
		animation.Stop();
		// Death uses one clip for every status and starts it with Play rather than CrossFade.
		animation.Play("Death");
		animation["Death"].speed = 1.0f;
    }
	
	private void set_ini () {
		character_information = GetComponent<Common_character_manager> ();
	}
}
