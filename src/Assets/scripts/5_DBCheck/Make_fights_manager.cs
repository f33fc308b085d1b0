/*
 * Generates fight data for each day from a start date to an end date, inclusive, reading the dates
 * from six inputs. It calls make_oneDay on the same GameObject, one day per frame, and shows each
 * date as it runs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class Make_fights_manager : MonoBehaviour {
	public UIInput input_start_year;
	public UIInput input_start_month;
	public UIInput input_start_day;

	public UIInput input_end_year;
	public UIInput input_end_month;
	public UIInput input_end_day;

	public UILabel label_operating_date;

	IEnumerator onClick_makeGames(){
		int start_year = Convert.ToInt32(input_start_year.value.Trim());
		int start_month = Convert.ToInt32(input_start_month.value.Trim());
		int start_day = Convert.ToInt32(input_start_day.value.Trim());
		
		int end_year = Convert.ToInt32(input_end_year.value.Trim());
		int end_month = Convert.ToInt32(input_end_month.value.Trim());
		int end_day = Convert.ToInt32(input_end_day.value.Trim());

		// A non-numeric field makes Convert.ToInt32 throw, and an impossible date makes the
		// DateTime constructor throw, so no day is processed.
		DateTime startDate = new DateTime(start_year, start_month, start_day);
		DateTime endDate = new DateTime(end_year, end_month, end_day);

		while(true){
			
			int year = startDate.Year;
			int month = startDate.Month;
			int day = startDate.Day;

			string tempDate = year.ToString()+"."+month.ToString()+"."+day.ToString();
			label_operating_date.text = tempDate;

			GetComponent<makeOneDay_fights>().make_oneDay(year, month, day);
			
			startDate = startDate.AddDays(1);

			// gaps is measured after advancing. For example, with an end one day after the start,
			// both days run and the loop then stops at -1. A start later than the end still runs
			// once.
			int gaps = (int) (endDate - startDate).TotalDays;

			if(gaps < 0){
				break;
			}

			Resources.UnloadUnusedAssets();
			System.GC.Collect();

			yield return null;
		}
	}
}
