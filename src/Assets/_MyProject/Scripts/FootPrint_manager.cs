/*
 * Switches between two assigned object hierarchies, activating one and deactivating the other, and
 * can destroy either one immediately.
 */
using UnityEngine;

public class FootPrint_manager : MonoBehaviour {

	public GameObject round1_obj;
	public GameObject round2_obj;

	// round 1
	public void set_round1s(){
		round1_obj.SetActiveRecursively (true);
		round2_obj.SetActiveRecursively (false);
	}

	// round2
	public void set_round2s(){
		// This skips round1_obj after destroy_round1s has removed it, because Unity compares a
		// destroyed object equal to null.
		if(round1_obj != null){
			round1_obj.SetActiveRecursively (false);
		}

		round2_obj.SetActiveRecursively (true);
	}

	// destroy 1
	public void destroy_round1s(){
		DestroyImmediate (round1_obj);
	}

	// destroy 2
	public void destroy_round2s(){
		DestroyImmediate (round2_obj);
	}
}
