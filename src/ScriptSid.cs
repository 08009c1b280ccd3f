/*
 * Tracks which of six SID music tracks the player holds by storing "1" or "0" in
 * ScriptMain.instance under "SID_" plus the enum ordinal. It maps each track to a music name by
 * the same ordinal, and HasSid is true only for "1".
 */
using UnityEngine;

public class ScriptSid : MonoBehaviour {

	private static string SidPrefix = "SID_";

	public enum SID {
		SID_CITY_STREETS,
		SID_CITY_HALL,
		SID_MAIN_THEME,
		SID_APARTMENT,
		SID_BREAK_IN,
		SID_MUSEUM_ARCHIVES
	}

	/// <summary>
	/// Parallel to SID: entry i names ordinal i, so both lists must keep the same order and length.
	/// </summary>
	public static string[] sidMusicNames = {
		"sid_citystreets",
		"sid_cityhall",
		"sid_mainmenu",
		"sid_apartment",
		"sid_break_in",
		"sid_museum"
	};

	public static void AddSid( SID sid ) {
		if( ScriptMain.instance ) {
			ScriptMain.instance.Set ( SidPrefix + (int)sid, "1" );
		}
	}

	public static void RemoveSid( SID sid ) {
		if( ScriptMain.instance ) {
			ScriptMain.instance.Set ( SidPrefix + (int)sid, "0" );
		}
	}

	public static bool HasSid( SID sid ) {
		if( ScriptMain.instance ) {
			string s = ScriptMain.instance.Get( SidPrefix + (int)sid );
			return s != null && s.Length > 0 && s == "1";
		}
		return false;
	}

	public static string GetMusicName( SID sid ) {
		return sidMusicNames[ (int)sid ];
	}
}
