/*
 * Holds enemy tag and name strings, with helpers that sort a tag into categories by comparing it
 * exactly against those strings. The quest handlers call isFly, and the archer's quests use it to
 * tell flying enemies from ground ones.
 */
using UnityEngine;

public class EnemyStatic {
	public const string SLIME = "e_slime";
	public const string SLIME4 = "e_slime4";
	public const string COUATL = "e_couatl";
	public const string GHOST = "e_ghost";
	public const string GRAVE = "e_grave";
	public const string NIGHTMARE = "e_nightmare";
	public const string PHANTOM = "e_phantom";
	public const string POT = "e_pot";
	public const string SPIKEWALL = "e_spikewall";
	public const string SPOOKY= "e_spooky";
	public const string TENTON = "e_tenton";
	public const string ZOMBIE = "e_zombie";
	
	public const string BOSS1 = "minotaur";
	public const string BOSS2 = "imp";
	public const string BOSS3 = "royalslime";
	public const string BOSS4 = "perloria";
	/// <summary>
	/// These entries are static fields rather than constants, so other code can reassign them.
	/// </summary>
	public static string PELORIA_SPORES = "peloria_spores";
	public const string BOSS5 = "worm";
	public static string BABY_WORM = "baby_worm";
	public const string BOSS6 = "harpy";
	public const string BOSS7 = "rider";
	public const string BOSS8 = "dragon";
	public static string SKULL_SHOT = "skull_shot";

	/// <summary>
	/// True only for the five listed tags; any other tag, null included, counts as not flying.
	/// </summary>
	public static bool isFly(string tag){
		return (tag == COUATL || tag == GHOST || tag == PHANTOM || tag == POT || tag == SPOOKY);
	}

	/// <summary>
	/// True only for TENTON and SPIKEWALL.
	/// </summary>
	public static bool isUndestroable(string tag){
		return (tag == TENTON || tag == SPIKEWALL);
	}

	/// <summary>
	/// True only for the seven listed tags.
	/// </summary>
	public static bool isTamable(string tag){
		return (tag == COUATL  || tag == GHOST || tag == SPOOKY || tag == SLIME || tag == SLIME4 || tag == NIGHTMARE || tag == ZOMBIE);
	}
}
