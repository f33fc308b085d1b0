/*
 * Spawns particle prefabs and attaches them to character objects at fixed offsets. Each method
 * instantiates one prefab (two for the last-one effect), parents it to the target and then sets
 * its local position, so the offset is measured from the target.
 */
using UnityEngine;

// Particle 정보 
public class Particle_manager : MonoBehaviour {

	public GameObject lastone_particle;
	public GameObject lastone_particle2;
	public GameObject winner_particle;
	public GameObject looser_particle;
	public GameObject hit_particle;

	public GameObject myCharacter_particle;


	public void set_winner_particle(GameObject obj){
		GameObject wp = Instantiate(winner_particle) as GameObject;
		wp.transform.parent = obj.transform;
		// Because the parent is assigned before localPosition, the 0.15 offset is relative to obj,
		// and the effect follows obj afterwards.
		wp.transform.localPosition = new Vector3(0f,0.15f,0f);
	}

	public void set_lastOne_particle(GameObject obj){
		GameObject wp = Instantiate(lastone_particle) as GameObject;
		wp.transform.parent = obj.transform;
		wp.transform.localPosition = new Vector3(0f,0.15f,0f);

		GameObject wp2 = Instantiate(lastone_particle2) as GameObject;
		wp2.transform.parent = obj.transform;
		wp2.transform.localPosition = new Vector3(0f,0.15f,0f);
	}

	public void set_looser_particle(GameObject obj){
		GameObject wp = Instantiate(looser_particle) as GameObject;
		wp.transform.parent = obj.transform;
		wp.transform.localPosition = new Vector3(0f,1f,0f);
		// Reassigning the parent keeps the world position already reached one unit above obj. The
		// effect stays there while FightSpot_manager sinks the loser out of view.
		wp.transform.parent = obj.transform.parent;
	}

	// 날라가는 파티클 효과 보여주기
	public void set_hit_particle(GameObject obj){
		GameObject hp = Instantiate(hit_particle) as GameObject;
		hp.transform.parent = obj.transform;
		hp.transform.localPosition = new Vector3(0.15f,0.75f,-0.13f);
	}

	public void set_myCharacter_particle(GameObject obj){

		GameObject hp = Instantiate(myCharacter_particle) as GameObject;
		// Attaches under obj's child named "root" rather than under obj itself.
		hp.transform.parent = obj.transform.Find("root");
		hp.transform.localPosition = new Vector3(0f,0.15f,0f);
	}
}
