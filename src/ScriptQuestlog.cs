/*
 * Keeps the state of every main and optional quest in ScriptMain's string store, one key per quest
 * made from a prefix plus the enum's numeric value. The entry holds "1" for active and "2" for
 * complete. The public overloads forward to private helpers for each quest kind. Adding and
 * completing award points through ScriptMenuGame, write the new state, then raise the on-screen
 * notice through UpdateQuestEffect. Without a ScriptMain instance, adds and completions are
 * skipped and every query returns false.
 */
using UnityEngine;

public class ScriptQuestlog : MonoBehaviour
{
    /// <summary>
    /// These numbers form the saved keys; for example, SEARCH_CONNELLS_MANSION is stored as
    /// QUESTMAIN_7, so renumbering a member makes it read another quest's saved state. TOTAL comes
    /// to 49 and bounds the loop in GetNumQuestsComplete, while NONE at -1 lies outside that range.
    /// </summary>
    public enum QUESTMAIN
    {
		// Tutorial
		FIND_LUPINE_TWINE_AMULET = 0,
		TALK_SCRUFFY_DETECTIVE = 1,
		DIG_UP_DIRT_ON_ALPHONSE = 2,
		GET_OUT_MUSEUM = 3,
		DEFEAT_GRIM = 4,
		HEAD_HOME = 5,
		RENT_IS_DUE = 6,
		SEARCH_CONNELLS_MANSION = 7,
		TALK_TO_WOMAN_AT_GATE = 8,
		SEARCH_EVIDENCE_JUDY = 9,
		SEARCH_PARK_EVIDENCE = 10,
		SEARCH_JUNKYARD_EVIDENCE = 11,
		SEARCH_CITY_HALL_EVIDENCE = 12,
		SEARCH_LIBRARY_EVIDENCE = 13,
		SEARCH_MUSEUM_EVIDENCE = 14,
		RETURN_PARK_EVIDENCE = 15,
		RETURN_JUNKYARD_EVIDENCE = 16,
		RETURN_CITY_HALL_EVIDENCE = 17,
		RETURN_LIBRARY_EVIDENCE = 18,
		RETURN_MUSEUM_EVIDENCE = 19,
		
		// First City Quests
		GET_INTO_JUNKYARD = 20,
		HEAD_TO_GRIMS_LAIR = 21,
		DEFEAT_GRIM_ON_HOME_TURF = 22,
		SEARCH_GRIM_LAIR = 23,
		FIND_MAYORS_OFFICE = 24,
		UNLOCK_MAYORS_OFFICE = 25,
		FIND_KEYCARDS = 26,
		DEFEAT_ALPHONSE = 27,
		ASK_COMPTON_RESTRICTED = 28,
		SEARCH_RESTRICTED_AREA = 29,
		GIVE_COMPTON_COFFEE = 30,
		FIND_COMPTON_COFFEE = 31,
		GIVE_EVIDENCE_TO_STRUMP = 32,
		
		// Mansion
		UNLOCK_MANSION_GATES = 33,
		UNLOCK_DRAGON_CHAMBER = 34,
		FIND_FOUR_STATUES = 35,
		RETURN_STATUES_DRAGON_CHAMBER = 36,
		ENTER_CONNELLS_MANSION = 37,
		EXPLORE_MANSION = 38,
		SEARCH_FOR_THRONE_ROOM = 39,
		DEFEAT_ALPHONSE_IN_THRONE_ROOM = 40,
		STOP_WOLF_ALPHONSE = 41,
		CURE_WOLF_ALPHONSE = 42,
		ASK_GYPSY_ABOUT_CURSE = 43,
		CONSULT_LIBRARY_PROF = 44,
		RECOVER_RAFF_MEMOIRS = 45,
		GET_MEMOIRS_GRIM = 46,
		BUY_WARDROBE_PAWN_SHOP = 47,
		LOOK_IN_WARDROBE = 48,
		
        TOTAL,
		NONE = -1,
    }

    /// <summary>
    /// Numbered implicitly from 0, so the order is itself part of the saved keys. Inserting a
    /// member in the middle shifts every later quest onto another quest's stored entry. TOTAL comes
    /// to 59.
    /// </summary>
    public enum QUESTOPTIONAL
    {
        // First City Quests
		FIND_MORE_LOOT_HARVEY,
		FIND_GYPSY_LOST_WATCH,
		RETURN_LOST_WATCH,
		HAVE_FORTUNE_READ,
		RETURN_GYPSY_BOOK,
		LATE_FEES,
		RETURN_LATE_BOOKS,
		FIND_GRIMS_BADGE,
		RETURN_MOTORBIKE_BADGE,
		GIVE_GIRL_A_STORYBOOK,
		RETURN_STORYBOOK,
		LITTLE_DOLL_LOST,
		RETURN_LOST_DOLL,
		FIND_EXTRA_EVIDENCE,
		RETURN_EXTRA_EVIDENCE_1,
		RETURN_EXTRA_EVIDENCE_2,
		RETURN_EXTRA_EVIDENCE_3,
		RETURN_EXTRA_EVIDENCE_4,
		RETURN_EXTRA_EVIDENCE_5,
		CHEER_MUSEUM_GUARD,
		RETURN_BADGE_GUARD,
		CENSUS_TAKER,
		RETURN_CENSUS_FORM,
		COWARDLY_CROWS,
		FINE_LEATHER_JACKETS,
		BIN_SCAB,
		RETURN_PURSE,
		ERRAND_BOY,
		APARTMENT_DEMOLITION,
		SCARE_MAYOR,
		LOST_GEMS,
		RETURN_GEMS_HARVEY,
		EARLY_EDITION,
		RETURN_EARLY_EDITION,
		GRANDMAS_GIFTS,
		ARRESTED_DEVELOPMENT,
		WAXING_LYRICAL,
		CHEERFUL_FLOWERS,
		DELIVER_DONUTS,
		CHAIN_GANG,
		GIVE_A_HANKIE,
		AN_APPLE_A_DAY,
		RUG_UP,
		SEE_HARVEY_AGAIN,
		VISIT_GRIM,
		SEARCH_ALPHONSES_OFFICE,
		RETURN_LIST_GRIM,
		HARVEYS_TREASURE_MAPS,
		RAID_MANSION,
		RETURN_STATUES_HARVEY,
		RUBYS_LIBRARY_BOOK,
		SUDDEN_ILLNESS,
		RETURN_CURE,
		GUARDS_LUCK,
		ASK_HARVEY_ABOUT_JOB,
		BREAK_INTO_TREASURY,
		FIND_TREASURY_TREASURE,
		SPRUCE_UP_APARTMENT,
		RETURN_TREASURY_TREASURE,
        TOTAL,
    }

    /// <summary>
    /// Separate prefixes keep the two quest kinds apart, since both enums reuse values from 0
    /// upward.
    /// </summary>
    private static string QUESTMAIN_PREFIX = "QUESTMAIN_";
    private static string QUESTOPTIONAL_PREFIX = "QUESTOPTIONAL_";
    /// <summary>
    /// Points passed to IncrementCompletion. A completed main quest always totals 4 + 16 = 20 and
    /// an optional one 2 + 8 = 10, whether or not it was added before it was completed.
    /// </summary>
    private static int MainQuestAddedPoints = 4;
    private static int OptionalQuestAddedPoints = 2;
    private static int MainQuestCompletionPoints = 16;
    private static int OptionalQuestCompletionPoints = 8;

    /// <summary>
    /// With no in-game menu instance, the quest still changes state but no notice appears.
    /// </summary>
    private static void UpdateQuestEffect(QUESTMAIN quest, bool complete)
    {
        if (ScriptMenuGame.instance)
        {
            if (complete)
            {
                ScriptMenuGame.instance.ShowNewQuestComplete(quest);
            }
            else
            {
                ScriptMenuGame.instance.ShowNewQuest(quest);
            }
            ScriptMenuGame.instance.UpdatedQuest();
        }
    }

    private static void UpdateQuestEffect(QUESTOPTIONAL quest, bool complete)
    {
        if (ScriptMenuGame.instance)
        {
            if (complete)
            {
                ScriptMenuGame.instance.ShowNewQuestComplete(quest);
            }
            else
            {
                ScriptMenuGame.instance.ShowNewQuest(quest);
            }
            ScriptMenuGame.instance.UpdatedQuest();
        }
    }

    // Pass in the quests from the scripts
    public static void AddQuest(QUESTMAIN questMain)
    {
        AddQuestMain(questMain);
    }
    public static void AddQuest(QUESTOPTIONAL questOptional)
    {
        AddQuestOptional(questOptional);
    }
    public static void CompleteQuest(QUESTMAIN questMain)
    {
        CompleteQuestMain(questMain);
    }
    public static void CompleteQuest(QUESTOPTIONAL questOptional)
    {
        CompleteQuestOptional(questOptional);
    }

    public static bool QuestAdded(QUESTMAIN questMain)
    {
        return QuestMainAdded(questMain);
    }
    public static bool QuestAdded(QUESTOPTIONAL questOptional)
    {
        return QuestOptionalAdded(questOptional);
    }
    public static bool QuestActive(QUESTMAIN questMain)
    {
        return QuestMainActive(questMain);
    }
    public static bool QuestActive(QUESTOPTIONAL questOptional)
    {
        return QuestOptionalActive(questOptional);
    }

    public static bool QuestComplete(QUESTMAIN questMain)
    {
        return QuestMainComplete(questMain);
    }
    public static bool QuestComplete(QUESTOPTIONAL questOptional)
    {
        return QuestOptionalComplete(questOptional);
    }

    /// <summary>
    /// Does nothing for a quest that is already active or complete. A repeat call neither awards
    /// points again nor moves a completed quest back to active.
    /// </summary>
    private static void AddQuestMain(QUESTMAIN questMain)
    {
        if (!QuestMainAdded(questMain))
        {
            if (ScriptMain.instance)
            {
                ScriptMenuGame.instance.IncrementCompletion(MainQuestAddedPoints);
                // Points are awarded before the state is written; the key here is, for example,
                // QUESTMAIN_20 for GET_INTO_JUNKYARD.
                ScriptMain.instance.Set(QUESTMAIN_PREFIX + (int)questMain, "1");
                UpdateQuestEffect(questMain, false);
            }
        }
    }

    /// <summary>
    /// A quest already stored as "2" is left untouched, so completing it twice awards nothing more.
    /// </summary>
    private static void CompleteQuestMain(QUESTMAIN questMain)
    {
        if (ScriptMain.instance)
        {
            if (!QuestMainComplete(questMain))
            {
                // A quest completed without being added first also gets the 4 add points here,
                // which keeps its total at 20.
                if (!QuestMainActive(questMain))
                {
                    ScriptMenuGame.instance.IncrementCompletion(MainQuestAddedPoints);
                }

                ScriptMenuGame.instance.IncrementCompletion(MainQuestCompletionPoints);
                ScriptMain.instance.Set(QUESTMAIN_PREFIX + (int)questMain, "2");

                UpdateQuestEffect(questMain, true);

                // show the new newspaper edition notification for these quests
                switch (questMain)
                {
                    case (ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE) :
                    case (ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE) :
                    case (ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE) :
                    case (ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE) :
                    case (ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE) :
					case (ScriptQuestlog.QUESTMAIN.FIND_LUPINE_TWINE_AMULET) :
					case (ScriptQuestlog.QUESTMAIN.UNLOCK_MANSION_GATES) :
					case (ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE_IN_THRONE_ROOM) :
						// LastEvidenceQuestOptional is written alongside LastNewspaperQuest and
						// tells which enum the stored number comes from. It is "0" for these main
						// quests and "1" when CompleteQuestOptional stores FIND_EXTRA_EVIDENCE
						// (13).
						ScriptMain.instance.Set("LastEvidenceQuestOptional", "0");
						ScriptMain.instance.Set("LastNewspaperQuest", ""+(int)questMain);
						break;
                }
            }
        }
    }

    /// <summary>
    /// True only for exactly "1"; a missing, empty or "2" entry all read as not active.
    /// </summary>
    private static bool QuestMainActive(QUESTMAIN questMain)
    {
        if (ScriptMain.instance)
        {
            string str = ScriptMain.instance.Get(QUESTMAIN_PREFIX + (int)questMain);
            return ((str != null)
                && (str.Length > 0)
                && (str == "1"));
        }
        return false;
    }

    /// <summary>
    /// Added means the quest was ever started, whether it is now active or complete.
    /// </summary>
    private static bool QuestMainAdded(QUESTMAIN questMain)
    {
        return QuestMainActive(questMain) || QuestMainComplete(questMain);
    }

    private static bool QuestMainComplete(QUESTMAIN questMain)
    {
        if (ScriptMain.instance)
        {
            string str = ScriptMain.instance.Get(QUESTMAIN_PREFIX + (int)questMain);
            return ((str != null)
                && (str.Length > 0)
                && (str == "2"));
        }
        return false;
    }

    private static void AddQuestOptional(QUESTOPTIONAL questOptional)
    {
        if (!QuestOptionalAdded(questOptional))
        {
            if (ScriptMain.instance)
            {
                ScriptMenuGame.instance.IncrementCompletion(OptionalQuestAddedPoints);
                ScriptMain.instance.Set(QUESTOPTIONAL_PREFIX + (int)questOptional, "1");
                UpdateQuestEffect(questOptional, false);
            }
        }
    }

    /// <summary>
    /// Follows the same steps as CompleteQuestMain with 2 and 8 points. It also rechecks the
    /// whole-story achievement after each optional completion.
    /// </summary>
    private static void CompleteQuestOptional(QUESTOPTIONAL questOptional)
    {
        if (ScriptMain.instance)
        {
            if (!QuestOptionalComplete(questOptional))
            {
                // They might do the quest without having the quest added it in their progress 
                if (!QuestOptionalActive(questOptional))
                {
                    ScriptMenuGame.instance.IncrementCompletion(OptionalQuestAddedPoints);
                }

                ScriptMenuGame.instance.IncrementCompletion(OptionalQuestCompletionPoints);
                ScriptMain.instance.Set(QUESTOPTIONAL_PREFIX + (int)questOptional, "2");

                UpdateQuestEffect(questOptional, true);
                
                // check if this is the last optional quest
                ManagerGame.instance.UpdateWholeStoryAchievement(false);
                
                // show the new newspaper edition notification
                if(questOptional == ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE)
                {
                    ScriptMain.instance.Set("LastEvidenceQuestOptional", "1");
                    ScriptMain.instance.Set("LastNewspaperQuest", ""+(int)questOptional);
                }
            }
        }
    }

    private static bool QuestOptionalActive(QUESTOPTIONAL questOptional)
    {
        if (ScriptMain.instance)
        {
            string str = ScriptMain.instance.Get(QUESTOPTIONAL_PREFIX + (int)questOptional);
            return ((str != null)
                && (str.Length > 0)
                && (str == "1"));
        }
        return false;
    }

    private static bool QuestOptionalAdded(QUESTOPTIONAL questOptional)
    {
        return QuestOptionalActive(questOptional) || QuestOptionalComplete(questOptional);
    }

    private static bool QuestOptionalComplete(QUESTOPTIONAL questOptional)
    {
        if (ScriptMain.instance)
        {
            string str = ScriptMain.instance.Get(QUESTOPTIONAL_PREFIX + (int)questOptional);
            return ((str != null)
                && (str.Length > 0)
                && (str == "2"));
        }
        return false;
    }

    /// <summary>
    /// Counts completed quests of both kinds by reading every stored key, so the result ranges from
    /// 0 to 108 (49 main plus 59 optional).
    /// </summary>
    public static int GetNumQuestsComplete()
    {
        int numQuestsComplete = 0;
        for (int i = 0; i < (int)QUESTMAIN.TOTAL; ++i)
        {
            if (QuestComplete((QUESTMAIN)i))
            {
                ++numQuestsComplete;
            }
        }
        for (int i = 0; i < (int)QUESTOPTIONAL.TOTAL; ++i)
        {
            if (QuestComplete((QUESTOPTIONAL)i))
            {
                ++numQuestsComplete;
            }
        }
        return numQuestsComplete;
    }
    
	/// <summary>
	/// Counts the five main RETURN_*_EVIDENCE quests. As a side effect it pushes the count to the
	/// SLEUTH stat on every call and unlocks SLEUTH at 5; for example, 3 returned sets the stat to
	/// 3 without unlocking.
	/// </summary>
	public static int GetNumJudyEvidenceQuestsComplete()
	{
		int numQuestsComplete = 0;
		
		numQuestsComplete += (QuestComplete(QUESTMAIN.RETURN_CITY_HALL_EVIDENCE)) ? 1 : 0;
		numQuestsComplete += (QuestComplete(QUESTMAIN.RETURN_JUNKYARD_EVIDENCE)) ? 1 : 0;
		numQuestsComplete += (QuestComplete(QUESTMAIN.RETURN_LIBRARY_EVIDENCE)) ? 1 : 0;
		numQuestsComplete += (QuestComplete(QUESTMAIN.RETURN_MUSEUM_EVIDENCE)) ? 1 : 0;
		numQuestsComplete += (QuestComplete(QUESTMAIN.RETURN_PARK_EVIDENCE)) ? 1 : 0;
		
		// only the main quests count for sleuth
		ScriptAchievement.SetAchievementStat(ScriptAchievement.ACHIEVEMENT.SLEUTH, numQuestsComplete);
		if (numQuestsComplete == 5)
		{
			ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.SLEUTH);
		}
		
		return numQuestsComplete;
	}

	/// <summary>
	/// Counts the same five quests while they are active and not yet complete; unlike the completed
	/// count, it changes no achievement.
	/// </summary>
	public static int GetNumJudyEvidenceQuestsActive()
	{
		int numQuestsActive = 0;
		
		numQuestsActive += (QuestActive(QUESTMAIN.RETURN_CITY_HALL_EVIDENCE)) ? 1 : 0;
		numQuestsActive += (QuestActive(QUESTMAIN.RETURN_JUNKYARD_EVIDENCE)) ? 1 : 0;
		numQuestsActive += (QuestActive(QUESTMAIN.RETURN_LIBRARY_EVIDENCE)) ? 1 : 0;
		numQuestsActive += (QuestActive(QUESTMAIN.RETURN_MUSEUM_EVIDENCE)) ? 1 : 0;
		numQuestsActive += (QuestActive(QUESTMAIN.RETURN_PARK_EVIDENCE)) ? 1 : 0;
		
		return numQuestsActive;
	}

	/// <summary>
	/// Same pattern as the main evidence count, but over the five optional extra-evidence returns,
	/// and it feeds SUPER_SLEUTH instead.
	/// </summary>
	public static int GetNumJudyExtraEvidenceQuestsComplete()
	{
		int numQuestsComplete = 0;
		
		numQuestsComplete += (QuestComplete(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_1)) ? 1 : 0;
		numQuestsComplete += (QuestComplete(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_2)) ? 1 : 0;
		numQuestsComplete += (QuestComplete(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_3)) ? 1 : 0;
		numQuestsComplete += (QuestComplete(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_4)) ? 1 : 0;
		numQuestsComplete += (QuestComplete(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_5)) ? 1 : 0;
		
		ScriptAchievement.SetAchievementStat(ScriptAchievement.ACHIEVEMENT.SUPER_SLEUTH, numQuestsComplete);
		if (numQuestsComplete == 5)
		{
			ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.SUPER_SLEUTH);
		}
		
		return numQuestsComplete;
	}

	/// <summary>
	/// Counts extra-evidence quests that were picked up but not yet returned; it has no achievement
	/// side effect.
	/// </summary>
	public static int GetNumJudyExtraEvidenceQuestsActive()
	{
		int numQuestsActive = 0;
		
		numQuestsActive += (QuestActive(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_1)) ? 1 : 0;
		numQuestsActive += (QuestActive(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_2)) ? 1 : 0;
		numQuestsActive += (QuestActive(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_3)) ? 1 : 0;
		numQuestsActive += (QuestActive(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_4)) ? 1 : 0;
		numQuestsActive += (QuestActive(QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_5)) ? 1 : 0;
		
		return numQuestsActive;
	}
}
