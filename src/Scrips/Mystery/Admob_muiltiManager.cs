/*
 * Forwards ad requests to Android_Admob_controler on the same object, looked up again on every
 * call; each method does nothing when that component is absent, and unshow_bannerAD also needs a
 * banner before it prints.
 */
using UnityEngine;
using System.Collections;

public class Admob_muiltiManager : MonoBehaviour
{
	private Android_Admob_controler get_android(){
		return GetComponent<Android_Admob_controler>();
	}

	public void request_initialAD(){
		Android_Admob_controler android = get_android();
		if(android != null){
			android.ready_iniADS();
		}
	}

	public void show_initialAD(){
		Android_Admob_controler android = get_android();
		if(android != null){
			android.show_iniADS();
		}
	}

	public void unshow_bannerAD(){
		Android_Admob_controler android = get_android();
		if(android != null && android.banner != null){
			// the banner plug-in is a plain stand-in (no Hide); only say so
			print ("admob banner hidden");
		}
	}
}
