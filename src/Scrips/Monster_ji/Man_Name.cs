/*
 * Holds 45 first names; getName draws one with UnityEngine.Random.Range, whose int form excludes
 * the maximum, so the index runs from 0 to 44 and each name is equally likely.
 */
using UnityEngine;
using System.Collections;

public class Man_Name
{
	public string[] names = {
		"Marcus", "Lucius", "Gaius", "Titus", "Quintus",
		"Decimus", "Flavius", "Cassius", "Brutus", "Maximus",
		"Crixus", "Spartacus", "Varro", "Felix", "Drusus",
		"Julian", "Aurelius", "Septimus", "Octavian", "Severus",
		"Tiberius", "Cato", "Agrippa", "Nero", "Rufus",
		"Gallus", "Balbus", "Corvus", "Albus", "Magnus",
		"Arthur", "Roland", "Percival", "Gawain", "Tristan",
		"Lancelot", "Edmund", "Godfrey", "Baldwin", "Cedric",
		"Hector", "Ajax", "Leon", "Victor", "Oswin"
	};

	public Man_Name(){
	}

	public string getName(){
		return names[Random.Range(0, names.Length)];
	}
}
