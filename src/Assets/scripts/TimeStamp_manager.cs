/*
 * Converts between DateTime values and whole seconds counted from the Unix epoch origin, with no
 * time-zone conversion in either direction.
 */
using UnityEngine;

public class TimeStamp_manager
{
	void Start () 
	{
		
	}
	
	public System.DateTime stamp_to_dateTime(int stamp)
	{
		System.DateTime origin = new System.DateTime(1970 , 1 , 1 , 0 , 0 , 0);
		System.DateTime dtDateTime = origin.AddSeconds(stamp);
		return dtDateTime ;
	}

	public int dateTime_to_stamp(System.DateTime dateTime)
	{
		System.DateTime origin = new System.DateTime(1970 , 1 , 1 , 0 , 0 , 0);
		System.TimeSpan diff = dateTime - origin;
		// The int cast truncates fractional seconds, so 2.9 s becomes 2.
		return (int)(diff.TotalSeconds);
	}
}
