/*
 * Tracks achievements in two layers: each one has an "unlocked" flag and an "awarded" flag, both
 * kept as "1"/"0" strings in ScriptMain's key store, and awards are mirrored to Steam through
 * SteamLinkHook.SH when it exists. The enum's integer value indexes the three parallel arrays and
 * builds the storage keys. SetAchievement and SetAchievementStat both consult HasAchievement
 * first. As a side effect, HasAchievement copies an award from whichever side has it to the side
 * that lacks it.
 */
using UnityEngine;

public class ScriptAchievement : MonoBehaviour
{
	/// <summary>
	/// Each value's integer position is the index into STEAM_ACHIEVEMENTS, STEAM_ACHIEVEMENT_STATS
	/// and ACHIEVEMENT_TOTALS and the number inside saved keys, so reordering or inserting entries
	/// changes both saved data and array lookups.
	/// </summary>
	public enum ACHIEVEMENT {
		SNEAKY_THIEF,		// 0
		FIXATED,			// 1
		EXPLORER,			// 2 Explore 22 locations.
		POSTAL_HASSLER,		// 3 Send 10 parcels.
		HONOURARY_MAYOR,	// 4
		JUNKYARD_DOG,		// 5
		SLEUTH,				// 6
		SHOWDOWN,			// 7
		SUPER_SLEUTH,		// 8
		OBSESSIVE_COLLECTOR,// 9 Find all 47 comic pieces.
		SHOP_TILL_DROP,			// 10
		ESSENTIAL_UPGRADE,  // 11
		BEAGLE_BOY,			// 12
		WHOLE_STORY,		// 13
		WITH_TIMES,			// 14
		RETRO_ACTIVE,		// 15
		LINK_TO_PAST,		// 16
		TREASURE_HUNT,		// 17
		TOTAL
	};
	
	/// <summary>
	/// Steam API names in enum order; TOTAL has no entry, so there are 18 names.
	/// </summary>
	public static string[] STEAM_ACHIEVEMENTS = {
		"SNEAKY_THIEF",
		"FIXATED",
		"EXPLORER",
		"POSTAL_HASSLER",
		"HONOURARY_MAYOR",
		"JUNKYARD_DOG",
		"SLEUTH",
		"SHOWDOWN",
		"SUPER_SLEUTH",
		"OBSESSIVE_COLLECTOR",
		"SHOP_TILL_DROP",
		"ESSENTIAL_UPGRADE",
		"BEAGLE_BOY",
		"WHOLE_STORY",
		"WITH_TIMES",
		"RETRO_ACTIVE",
		"LINK_TO_PAST",
		"TREASURE_HUNT"
	};
	
	/// <summary>
	/// Steam stat names in enum order; an empty string marks an achievement that has no progress
	/// counter.
	/// </summary>
	public static string[] STEAM_ACHIEVEMENT_STATS = {
		"",
		"FIXATED_COUNTER",
		"EXPLORER_COUNTER",
		"POSTAL_COUNTER",
		"",
		"",
		"SLEUTH_COUNTER",
		"",
		"SUPERSLEUTH_COUNTER",
		"COLLECTOR_COUNTER",
		"SHOP_COUNTER",
		"",
		"",
		"WHOLESTORY_COUNTER",
		"",
		"",
		"",
		"TREASUREHUNT_COUNTER"
	};
	
	/// <summary>
	/// Target counts in enum order, e.g. index 9 (OBSESSIVE_COLLECTOR) expects 47 and 0 marks
	/// achievements without a counter.
	/// </summary>
	public static int[] ACHIEVEMENT_TOTALS = {
		0,		// 0
		20,		// 1
		22,		// 2
		10,		// 3
		0,		// 4
		0,		// 5
		5,		// 6
		0,		// 7
		5,		// 8
		47,		// 9
		55,		// 10
		0,		// 11
		0,		// 12
		21,		// 13
		0,		// 14
		0,		// 15
		0,		// 16
		0		// 17
	};
	
	/// <summary>
	/// Keys come out as e.g. "ACHIEVEMENT_2" for EXPLORER's award and "ACHIEVEMENT_2_UNLOCKED" for
	/// its unlock flag.
	/// </summary>
	private static string ACHIEVEMENT_PREFIX = "ACHIEVEMENT_";
	
	/// <summary>
	/// Unlocks every achievement except LINK_TO_PAST and TREASURE_HUNT, with BEAGLE_BOY depending
	/// on the release number.
	/// </summary>
	public static void InitAchievements() {
		UnlockAchievement(ACHIEVEMENT.SNEAKY_THIEF);
		UnlockAchievement(ACHIEVEMENT.FIXATED);
		UnlockAchievement(ACHIEVEMENT.EXPLORER);
		UnlockAchievement(ACHIEVEMENT.POSTAL_HASSLER);
		UnlockAchievement(ACHIEVEMENT.HONOURARY_MAYOR);
		UnlockAchievement(ACHIEVEMENT.JUNKYARD_DOG);
		UnlockAchievement(ACHIEVEMENT.SLEUTH);
		UnlockAchievement(ACHIEVEMENT.SHOWDOWN);
		UnlockAchievement(ACHIEVEMENT.SUPER_SLEUTH);
		UnlockAchievement(ACHIEVEMENT.OBSESSIVE_COLLECTOR);
		UnlockAchievement(ACHIEVEMENT.SHOP_TILL_DROP);
		UnlockAchievement(ACHIEVEMENT.ESSENTIAL_UPGRADE);
		UnlockAchievement(ACHIEVEMENT.WHOLE_STORY);
		UnlockAchievement(ACHIEVEMENT.WITH_TIMES);
		UnlockAchievement(ACHIEVEMENT.RETRO_ACTIVE);
		
		if ((int) ScriptMain.ReleaseNumber() >= 1)
			UnlockAchievement(ACHIEVEMENT.BEAGLE_BOY); 
	}
	
	private static void UpdateAchievementEffect() {
		if (ScriptMenuGame.instance)
			ScriptMenuGame.instance.UpdatedAchievement();
	}
			  
	/// <summary>
	/// Writes only the "_UNLOCKED" key and never touches Steam, so unlocking is separate from
	/// awarding.
	/// </summary>
	public static void UnlockAchievement(ACHIEVEMENT achievement) {
		if (ScriptMain.instance)
			ScriptMain.instance.Set(ACHIEVEMENT_PREFIX + achievement.GetHashCode() + "_UNLOCKED", "1");
	}
	
	public static bool AchievementUnlocked(ACHIEVEMENT achievement) {
		if (ScriptMain.instance) {
			string unlocked = ScriptMain.instance.Get(ACHIEVEMENT_PREFIX + achievement.GetHashCode() + "_UNLOCKED");
			return (unlocked != null && unlocked.Length > 0 && unlocked == "1");
		}
		return false;
	}
	
	public static void SetAchievement(ACHIEVEMENT achievement) {
		// The HasAchievement check makes the award, the menu effect and the Steam call happen at
		// most once per achievement.
		if (ScriptMain.instance && !HasAchievement(achievement)) {
			UpdateAchievementEffect();
			ScriptMain.instance.Set(ACHIEVEMENT_PREFIX + achievement.GetHashCode(), "1");
			
			if (SteamLinkHook.SH != null)
				SteamLinkHook.SH.SetAchievement(STEAM_ACHIEVEMENTS[achievement.GetHashCode()]);
		}
	}
	
	public static void SetAchievementStat(ACHIEVEMENT achievement, int value) {
		if (ScriptMain.instance && !HasAchievement(achievement) && SteamLinkHook.SH != null) {
			int currentValue = SteamLinkHook.SH.GetStat(STEAM_ACHIEVEMENT_STATS[achievement.GetHashCode()]);
			// A value below the stored Steam stat is ignored, so progress can only rise.
			if (value >= currentValue)
				SteamLinkHook.SH.SetStat(STEAM_ACHIEVEMENT_STATS[achievement.GetHashCode()], value);
		}
	}
	
	/// <summary>
	/// Reads both sources: a Steam-only award is written to the local key, and a local-only award
	/// is pushed to Steam; the result is true if either side has it.
	/// </summary>
	public static bool HasAchievement(ACHIEVEMENT achievement) {
		if (ScriptMain.instance) {
			string hasIt = ScriptMain.instance.Get(ACHIEVEMENT_PREFIX + achievement.GetHashCode());
			bool hasAchievement = (hasIt != null && hasIt.Length > 0 && hasIt == "1");
			
			bool fromSteam = false;
			if (SteamLinkHook.SH != null)
				fromSteam = SteamLinkHook.SH.HasAchievement(STEAM_ACHIEVEMENTS[achievement.GetHashCode()]);
			
			if (fromSteam && !hasAchievement)
				ScriptMain.instance.Set(ACHIEVEMENT_PREFIX + achievement.GetHashCode(), "1");
			
			if (hasAchievement && !fromSteam && SteamLinkHook.SH != null)
				SteamLinkHook.SH.SetAchievement(STEAM_ACHIEVEMENTS[achievement.GetHashCode()]);
			
			return hasAchievement || fromSteam;
		}
		return false;
	}
	
	public static void ClearAllAchievements() {
		// n is 18, so the loop resets every award key and Steam achievement but leaves the
		// "_UNLOCKED" keys as they are.
		int n = ACHIEVEMENT.TOTAL.GetHashCode();
		for (int i = 0; i < n; i++) {
			ScriptMain.instance.Set(ACHIEVEMENT_PREFIX + i, "0");
			if (SteamLinkHook.SH != null)
				SteamLinkHook.SH.ClearAchievement(STEAM_ACHIEVEMENTS[i]);
		}
	}
}
