/*
 * Holds 48 monster names and no picker. Indices 0 to 24 are the zombies and 25 to 47 the
 * skeletons, so adding a zombie name shifts every skeleton's index.
 */
using UnityEngine;
using System.Collections;

public class Monster_Name
{
	// 25 zombies first, then 23 skeletons (Detail_CreaterManager.make_monsters)
	public string[] names = {
		"Rotten Hand", "Grave Crawler", "Pale Walker", "Moaning Jack", "Ghoul Tom",
		"Dead Eye", "Flesh Eater", "Bog Corpse", "Rot Tooth", "Mud Zombie",
		"Gut Ripper", "Blight Walker", "Plague Bearer", "Sour Skin", "Crypt Lurker",
		"Maggot King", "Tomb Sleeper", "Gray Ghoul", "Night Crawler", "Hollow Face",
		"Limp Legs", "Black Tongue", "Swamp Thing", "Carrion Kid", "Old Rotter",
		"Bone Rattler", "Dry Bones", "Skull Crusher", "Grim Jaw", "Rib Cage",
		"Bone Guard", "Marrow Less", "White Skull", "Death Archer", "Crypt Keeper",
		"Shin Breaker", "Hollow Knight", "Dust Walker", "Clatter Jaw", "Bone Lord",
		"Grave Soldier", "Ash Skull", "Cold Bones", "Night Bone", "Tomb Warden",
		"Bleached Skull", "Ancient Bones", "Skeleton King"
	};

	public Monster_Name(){
	}
}
