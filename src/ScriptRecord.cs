/*
 * Tracks which music records the player owns, as "RECORD_<n>" entries in ScriptMain's string
 * store, and maps each record to its music track name. Without a ScriptMain instance, adding and
 * removing do nothing and HasRecord returns false.
 */
using UnityEngine;

public class ScriptRecord : MonoBehaviour
{
    /// <summary>
    /// The numeric value is both the saved key and the index into recordMusicNames, so members must
    /// keep the same order as that array; both have 23 entries.
    /// </summary>
    public enum RECORD
    {
        RECORD_APARTMENT,
        RECORD_BOSS_THEME,
        RECORD_BREAK_IN,
        RECORD_BUSTED,
        RECORD_FEYRE_CASTLE,
        RECORD_CITY_HALL,
        RECORD_CITY_SQUARE,
        RECORD_CITY_STREETS,
        RECORD_JUNKYARD,
        RECORD_LIBRARY,
        RECORD_RESTRICTED_SECTION,
        RECORD_TITLE_THEME,
        RECORD_CONNELS_MANSION,
        RECORD_MAP,
        RECORD_MUSEUM_ARCHIVES,
        RECORD_PAUSE_MENU,
        RECORD_PAWN_SHOP,
        RECORD_ALTERNATE_BOSS_BATTLE,
        RECORD_ALTERNATE_CASTLE,
        RECORD_ALTERNATE_CITY_HALL,
        RECORD_ALTERNATE_MUSEUM,
        RECORD_TREASURY,
        RECORD_MUZAK,
    }

    private static string RecordPrefix = "RECORD_";

    // matches the music names
    public static string[] recordMusicNames =
    {
        "apartment",
        "boss",
        "break_in",
        "break_infaster",
        "castleflashback",
        "cityhall",
        "citysquare",
        "citystreets",
        "junkyard",
        "library",
        "librarydarker",
        "mainmenu",
        "mansion",
        "map",
        "museumarchives",
        "pausemenu",
        "pawnshop",
        "alt_boss",
        "alt_castleflashback",
        "alt_cityhall",
        "alt_museum",
        "treasury",
        "muzak",
    };

    public static void AddRecord(RECORD record)
    {
        if (ScriptMain.instance)
        {
            ScriptMain.instance.Set(RecordPrefix + (int)record, "1");
        }
    }

    /// <summary>
    /// Writes "0" instead of deleting the key; HasRecord treats "0" and a missing key alike as not
    /// owned.
    /// </summary>
    public static void RemoveRecord(RECORD record)
    {
        if (ScriptMain.instance)
        {
            ScriptMain.instance.Set(RecordPrefix + (int)record, "0");
        }
    }

    public static bool HasRecord(RECORD record)
    {
        if (ScriptMain.instance)
        {
            {
                string str = ScriptMain.instance.Get(RecordPrefix + (int)record);
                return ((str != null)
                    && (str.Length > 0)
                    && (str == "1"));
            }
        }
        return false;
    }

    public static string GetMusicName(RECORD record)
    {
        // Indexes the array directly by value; for example, RECORD_BUSTED (3) gives
        // break_infaster. A value outside 0 to 22 throws IndexOutOfRangeException.
        return recordMusicNames[(int)record];
    }
}
