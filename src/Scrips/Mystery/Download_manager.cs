/*
 * Joins year, month and day into one digit string, padding month and day to two digits. For
 * example, month 3 becomes "03", while day 12 stays "12".
 */
using UnityEngine;

public class Download_manager : MonoBehaviour
{


	private string make_date_str(int year, int month,int day){
		string year_str = year.ToString();
		string month_str = month.ToString();
		string day_str = day.ToString();
		
		if(month<10){
			month_str = "0" + month_str;
		}
		if(day<10){
			day_str = "0"+day_str;
		}
		return (year_str + month_str + day_str);
	}
}
