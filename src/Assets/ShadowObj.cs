/*
 * Keeps a marker object on top of its target character and shows that character's name, level, HP
 * bar and condition face. Start launches two one-shot coroutines that read the target after short
 * delays. It then loops once per frame, copying the target's local position and rescaling the HP
 * foreground from hp/strength. The loop skips frames while targetOb is null, but the delayed
 * coroutines read targetOb once without that check.
 */
using UnityEngine;
using System.Collections;

public class ShadowObj : MonoBehaviour {
	public GameObject targetOb;
	public GameObject nameObj;
	public GameObject hpObj;
	public GameObject conditionObj;
	public Material[] mats;
	
	private Common_character_manager ccm;
	
	IEnumerator Start () {
		GameObject hp_fg = hpObj.transform.Find("fg").gameObject;
		GameObject hp_bg = hpObj.transform.Find("bg").gameObject;
		StartCoroutine(IEnum_setName());
		StartCoroutine(IEnum_set_condtionFace());
		
		float hp = 0;
		
		Vector3 localScale = Vector3.zero;
		Vector3 localPos = Vector3.zero;
		
		while (true) {
			yield return null;
			
			if (targetOb == null) continue;
			
			gameObject.transform.localPosition = targetOb.transform.localPosition;
			// Cast to float so the division is not done on integers. Example: hp 30, strength 60
			// gives 0.5. A negative hp is clamped to 0, but the value is not capped at 1.
			hp = ((float)targetOb.GetComponent<Character_fighting_manager>().hp / (float)targetOb.GetComponent<Character_fighting_manager>().strength);
			
			if (hp < 0) hp = 0;
			
			localScale = hp_fg.transform.localScale;
			localScale.y = hp;
			
			hp_fg.transform.localScale = localScale;
			
			localPos = hp_fg.transform.localPosition;
			// Shifts the bar down as it shrinks. For hp 0.5, the y scale is 0.5 and the local y is
			// 0.5.
			localPos.y = (1-hp);
			
			hp_fg.transform.localPosition = localPos;
			
		}
	}
	
	IEnumerator IEnum_setName() {
		yield return new WaitForSeconds(0.1f);
		
		string character_name = targetOb.GetComponent<Common_character_manager>().names;
		// The shown level is strength minus 35. For example, strength 40 is shown as "LV5".
		string character_lv = (targetOb.GetComponent<Common_character_manager>().strength -35).ToString();
		nameObj.GetComponent<TextMesh>().text = character_name + " (LV" + character_lv + ")";
		
	}
	
	/// <summary>
	/// Maps temp_luck 100, 90, 80, 70 and 60 to mats[0] through mats[4]. Any other value keeps the
	/// current material, and mats needs at least five entries.
	/// </summary>
	IEnumerator IEnum_set_condtionFace() {
		yield return new WaitForSeconds(0.5f);
		ccm = targetOb.GetComponent<Common_character_manager>();
		if (ccm.temp_luck == 60) {
			conditionObj.GetComponent<Renderer>().material = mats[4];	
		}
		if (ccm.temp_luck == 70) {
			conditionObj.GetComponent<Renderer>().material = mats[3];	
		}
		if (ccm.temp_luck == 80) {
			conditionObj.GetComponent<Renderer>().material = mats[2];	
		}
		if (ccm.temp_luck == 90) {
			conditionObj.GetComponent<Renderer>().material = mats[1];
		}
		if (ccm.temp_luck == 100) {
			conditionObj.GetComponent<Renderer>().material = mats[0];	
		}
	
	}
}
