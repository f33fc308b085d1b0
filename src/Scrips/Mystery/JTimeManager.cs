/*
 * Returns the device's local date as an eight-digit yyyyMMdd string; month 3, day 7 end in "0307".
 */
using UnityEngine;

public class JTimeManager{
	public string getTodayStr(){
		System.DateTime today = System.DateTime.Now;
		
		int year = today.Year;
		int month = today.Month;
		int date = today.Day;
		string returnVal = year.ToString()+month.ToString("00")+date.ToString("00");

		return returnVal;
	}
}
