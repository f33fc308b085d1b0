/*
 * Wraps LeanTween's rotate and move calls so that callers pass an easing type directly instead of
 * building an options table. Each static method builds a fresh Hashtable holding only the "ease"
 * entry and hands it to the matching LeanTween overload with the target object, end value and
 * duration. The methods share no state and can be called in any order, with each call starting its
 * own tween.
 */
using UnityEngine;
using System.Collections;

public class LeanTweenJ : MonoBehaviour {

	public static void Rotate_x(GameObject obj, float to, float time, LeanTweenType type) {
		// A new table is built for each call, with "ease" as the only option passed to LeanTween.
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.rotateX(obj, to, time, hash);
	}

	public static void Rotate_y(GameObject obj, float to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.rotateY(obj, to, time, hash);
	}
	
	public static void Rotate_z(GameObject obj, float to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.rotateZ(obj, to, time, hash);
	}

	/// <summary>
	/// Takes the whole end rotation as a Vector3, where Rotate_x, Rotate_y and Rotate_z each take a
	/// single angle.
	/// </summary>
	public static void Rotate_local(GameObject obj, Vector3 to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.rotateLocal(obj, to, time, hash);
	}
	
	
	public static void Move_x(GameObject obj, float to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.moveX(obj, to, time, hash);
	}
	
	public static void Move_y(GameObject obj, float to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.moveY(obj, to, time, hash);
	}
	
	public static void Move_z(GameObject obj, float to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.moveZ(obj, to, time, hash);
	}
	
	/// <summary>
	/// The local variants tween the position relative to the parent, while Move_x, Move_y and
	/// Move_z use LeanTween's non-local calls.
	/// </summary>
	public static void Move_local_x(GameObject obj, float to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.moveLocalX(obj, to, time, hash);
	}
	
	public static void Move_local_y(GameObject obj, float to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.moveLocalY(obj, to, time, hash);
	}
	
	public static void Move_local_z(GameObject obj, float to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.moveLocalZ(obj, to, time, hash);
	}
	
	public static void Move_local(GameObject obj, Vector3 to, float time, LeanTweenType type) {
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		
		LeanTween.moveLocal(obj, to, time, hash);
	}

}
