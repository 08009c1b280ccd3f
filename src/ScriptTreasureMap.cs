/*
 * Records ownership of ten treasure maps as "1" or "0" in ScriptMain.instance, keyed by
 * "TREASURE_MAP_" plus the zero-based ordinal, so TREASURE_MAP_03 is stored under
 * "TREASURE_MAP_2". Every call does nothing or returns false when ScriptMain.instance is absent.
 */
using UnityEngine;

public class ScriptTreasureMap : MonoBehaviour {
	private static string TreasureMapPrefix = "TREASURE_MAP_";
	
	public enum TREASURE_MAP {
		TREASURE_MAP_01,
		TREASURE_MAP_02,
		TREASURE_MAP_03,
		TREASURE_MAP_04,
		TREASURE_MAP_05,
		TREASURE_MAP_06,
		TREASURE_MAP_07,
		TREASURE_MAP_08,
		TREASURE_MAP_09,
		TREASURE_MAP_10
	}

	
	public static void AddTreasureMap( TREASURE_MAP map ) {
		if( ScriptMain.instance ) {
			ScriptMain.instance.Set ( TreasureMapPrefix + (int)map, "1" );
		}
	}
	
	public static void RemoveTreasureMap( TREASURE_MAP map ) {
		if( ScriptMain.instance ) {
			ScriptMain.instance.Set ( TreasureMapPrefix + (int)map, "0" );
		}
	}
	
	public static bool HasTreasureMap( TREASURE_MAP map ) {
		if( ScriptMain.instance ) {
			string s = ScriptMain.instance.Get( TreasureMapPrefix + (int)map );
			return s != null && s.Length > 0 && s == "1";
		}
		return false;
	}
}
