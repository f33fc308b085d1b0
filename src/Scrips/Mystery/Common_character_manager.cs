/*
 * Per-character data: RegisterRoster fills status, strength and names from the roster, leaving the
 * scale factors at 1 and temp_luck at zero.
 */
using UnityEngine;
using System.Collections;

public class Common_character_manager : MonoBehaviour
{
	public enum STATUS{
		MILITIA,
		WARRIOR,
		MONSTER,
		KNIGHT,
		MONK,
		HUMAN,
	}
	public STATUS status;

	public string names;
	public int strength;	// level = strength - 35
	public float scaleY = 1;
	public float scaleZ = 1;

	public byte temp_luck;
}
