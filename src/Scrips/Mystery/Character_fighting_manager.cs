/*
 * Holds a character's strength and hit points as public integers.
 */
using UnityEngine;

public class Character_fighting_manager : MonoBehaviour
{
	public int strength;
	public int hp;

}
