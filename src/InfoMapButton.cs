/*
 * Tracks which map areas the player has unlocked, using scene keys of the form "LL_RR" (a
 * two-digit level and room). InitInfoMapButton must run first: it fills two static tables that map
 * each key to a level name and to a map node name. UnlockMapLevel sets the "<name>_LevelUnlocked"
 * and "<name>_NodeUnlocked" variables to "1". The MapLevelUnlocked and MapNodeUnlocked queries
 * read those variables, and the overloads that report first-time status promote "1" to "2". Node
 * unlocks also drive the EXPLORER achievement counter.
 */
using UnityEngine;
using System.Collections;

public class InfoMapButton : MonoBehaviour {
	private const string LEVEL_UNLOCKED_POSTFIX = "_LevelUnlocked";
	private const string NODE_UNLOCKED_POSTIFIX = "_NodeUnlocked";
	/// <summary>
	/// Only node unlocks are counted toward EXPLORER. The counter stops at this value, and the
	/// achievement is set when the counter reaches it.
	/// </summary>
	private const int TOTAL_CORE_NODES = 22;
	private const int TOTAL_CORE_LEVELS = 9;
	/// <summary>
	/// Room count per level: level n gets keys from n_01 up to n_count in both tables.
	/// </summary>
	private const int MUSEUM_COUNT = 18;
	private const int CITYHUB_COUNT = 3;
	private const int APARTMENT_COUNT = 4;
	private const int PAWN_SHOP_COUNT = 1;
	private const int CITY_STREETS_COUNT = 18;
	private const int JUNKYARD_COUNT = 12;
	private const int PARK_COUNT = 17;
	private const int CITYHALL_COUNT = 13;
	private const int ARCHIVES_COUNT = 18;
	private const int LIBRARY_COUNT = 25;
	private const int FLASHBACK_COUNT = 21;
	private const int MANSION_COUNT = 29;
	private const int TREASURY_COUNT = 11;
	public int lastLevelNum = 0;
	public int levelNum = 1;
	public int roomNum = 1;
	public string buttonName = "map_breakin";
	public int lastRoomNum = -1;
	
	/// <summary>
	/// Both tables are filled with Hashtable.Add, so calling InitInfoMapButton a second time throws
	/// on the keys that are already present.
	/// </summary>
	private static Hashtable mapLevelUnlockTable = new Hashtable();
	private static Hashtable mapNodeUnlockTable = new Hashtable();
	/// <summary>
	/// When true, both MapUnlocked overloads return true without reading any variable.
	/// </summary>
	private static bool unlockAll = false;
	
	public static void InitInfoMapButton() {
		InitMapNodeTable();
		InitMapLevelTable();
	}
	
	private static void InitMapNodeTable() {
		// Levels 2, 3 and 4 all map to the CityHub node, so a room in any of them unlocks that
		// same node.
		AddMapNodes(1, MUSEUM_COUNT, "MuseumA");
		AddMapNodes(2, CITYHUB_COUNT, "CityHub");
		AddMapNodes(3, APARTMENT_COUNT, "CityHub");
		AddMapNodes(4, PAWN_SHOP_COUNT, "CityHub");
		AddMapNodes(5, CITY_STREETS_COUNT, "CityStreets");
		AddMapNodes(6, JUNKYARD_COUNT, "Junkyard");
		AddMapNodes(7, PARK_COUNT, "Park");
		AddMapNodes(8, CITYHALL_COUNT, "CityHall");
		AddMapNodes(9, ARCHIVES_COUNT, "Archives");
		AddMapNodes(10, LIBRARY_COUNT, "LibraryA");
		AddMapNodes(11, FLASHBACK_COUNT, "Flashback");
		AddMapNodes(12, MANSION_COUNT, "Mansion");
		AddMapNodes(13, TREASURY_COUNT, "Treasury");
		// These indexer writes run after the Add calls and replace the per-level node for single
		// rooms; for example, "01_05" maps to MuseumB instead of MuseumA, and "07_15" maps to
		// CityStreets instead of Park.
		mapNodeUnlockTable["01_05"] = "MuseumB";
		mapNodeUnlockTable["05_07"] = "CafeDistrict";
		mapNodeUnlockTable["06_12"] = "Grim";
		mapNodeUnlockTable["06_06"] = "Crows";
		mapNodeUnlockTable["07_04"] = "Playground";
		mapNodeUnlockTable["07_07"] = "RaffStatue";
		mapNodeUnlockTable["08_10"] = "MayorsOffice";
		mapNodeUnlockTable["09_07"] = "ArchivesB";
		mapNodeUnlockTable["10_13"] = "Compton";
		mapNodeUnlockTable["10_11"] = "LibraryB";
		mapNodeUnlockTable["10_16"] = "LibraryB";
		mapNodeUnlockTable["10_21"] = "LibraryB";
		mapNodeUnlockTable["10_25"] = "LibraryB";
		mapNodeUnlockTable["12_05"] = "DragonChamber";
		mapNodeUnlockTable["12_24"] = "AlphonsesOffice";
		mapNodeUnlockTable["12_15"] = "AlphonsesBedroom";
		mapNodeUnlockTable["07_15"] = "CityStreets";
		mapNodeUnlockTable["07_09"] = "CityStreets";
		mapNodeUnlockTable["07_05"] = "CityStreets";
		mapNodeUnlockTable["07_10"] = "CityStreets";
	}
	
	private static void AddMapNodes(int levelNum, int numRooms, string mapNodeName) {
		for(int i = 1; i <= numRooms; i++) {
			// {0:00} pads to two digits, so level 5 room 7 gives the key "05_07".
			mapNodeUnlockTable.Add(string.Format("{0:00}_{1:00}", levelNum, i), mapNodeName);
		}
	}
	
	private static void InitMapLevelTable() {
		AddMapLevels(1, MUSEUM_COUNT, "Museum");
		AddMapLevels(2, CITYHUB_COUNT, "CityHub");
		AddMapLevels(3, APARTMENT_COUNT, "CityHub");
		AddMapLevels(4, PAWN_SHOP_COUNT, "CityHub");
		AddMapLevels(5, CITY_STREETS_COUNT, "CityStreets");
		AddMapLevels(6, JUNKYARD_COUNT, "Junkyard");
		AddMapLevels(7, PARK_COUNT, "Park");
		AddMapLevels(8, CITYHALL_COUNT, "CityHall");
		AddMapLevels(9, ARCHIVES_COUNT, "Archives");
		AddMapLevels(10, LIBRARY_COUNT, "Library");
		AddMapLevels(11, FLASHBACK_COUNT, "Flashback");
		AddMapLevels(12, MANSION_COUNT, "Mansion");
		AddMapLevels(13, TREASURY_COUNT, "Treasury");
	}
	
	private static void AddMapLevels(int levelNum, int numRooms, string mapLevelName) {
		for(int i = 1; i <= numRooms; i++) {
			mapLevelUnlockTable.Add(string.Format("{0:00}_{1:00}", levelNum, i), mapLevelName);
		}
	}
	
	/// <summary>
	/// Runs the level pass and then the node pass on the same scene key; neither pass assigns
	/// sceneName, so the ref leaves it unchanged.
	/// </summary>
	public static void UnlockMapLevel(ref string sceneName) {
		UnlockMapLevel(true, ref sceneName);
		UnlockMapLevel(false, ref sceneName);
	}
	
	private static void UnlockMapLevel(bool level, ref string sceneName) {
		// test if level exists in the table
		if(level && mapLevelUnlockTable.Contains(sceneName) ||
			!level && mapNodeUnlockTable.Contains(sceneName)) {
			
			// combine level value into output string for settings
			string postfix = level ? LEVEL_UNLOCKED_POSTFIX : NODE_UNLOCKED_POSTIFIX;
			// The stored value is a level name or node name, for example "Museum" for "01_03"; the
			// postfix is appended to it to form the variable name.
			string outputString = (level ? 
				mapLevelUnlockTable[sceneName] as string : 
				mapNodeUnlockTable[sceneName] as string) ;
			
			// combine level and postfix strings
			string outputVar = outputString + postfix;
			
			string val = ScriptMain.instance.Get(outputVar);
			
			// if the variable is not set
			if(val == null || val.Length < 1 || val == "0") {
				
				// unlock this level by setting the postfix string to 1
				ScriptMain.instance.Set(outputVar, "1");
				
				if(level)
				{
					// The new-map notice appears only while MenuMapEnabled is "1"; the level is
					// still recorded as unlocked either way.
					string menuEnabled = ScriptMain.instance.Get("MenuMapEnabled");
					
					if(menuEnabled != null && menuEnabled.Length > 0 && menuEnabled == "1")
					{
						ScriptMenuGame.instance.ShowNewMap();
					}
				}
				else {
					// Flashback and Treasury nodes are marked unlocked but are not counted toward
					// the explorer total.
					if(outputString != "Flashback" && outputString != "Treasury") {
						string numUnlocked = ScriptMain.instance.Get("NumUnlockedNodes");
						int curNodes = 0;
						
						if(numUnlocked != null && numUnlocked.Length > 0)
						{
							curNodes = System.Int16.Parse(numUnlocked);
						}
						
						// Example: a stored "21" becomes 22, which equals TOTAL_CORE_NODES and
						// sets the achievement. A stored "22" skips this block and is written back
						// unchanged.
						if(curNodes < TOTAL_CORE_NODES) {
							curNodes++;
							ScriptAchievement.SetAchievementStat(ScriptAchievement.ACHIEVEMENT.EXPLORER, curNodes);
							
							if(curNodes == TOTAL_CORE_NODES)
							{
								ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.EXPLORER);
							}
						}
						
						ScriptMain.instance.Set("NumUnlockedNodes", "" + curNodes);
					}
				}
			}
		}
	}
	
	public static bool MapLevelUnlocked(string mapName, ref bool first) {
		return MapUnlocked(true, ref mapName, ref first);
	}

	public static bool MapLevelUnlocked(string mapName) {
		return MapUnlocked(true, ref mapName);
	}

	public static bool MapNodeUnlocked(string mapNodeName, ref bool first) {
		return MapUnlocked(false, ref mapNodeName, ref first);
	}
	
	public static bool MapNodeUnlocked(string mapNodeName) {
		return MapUnlocked(false, ref mapNodeName);
	}
	
	// test whether the scene "mapName" has been unlocked by the player
	private static bool MapUnlocked(bool level, ref string mapName, ref bool first) {
		// Example: a stored "1" (unlocked but not yet reported) is rewritten to "2" and first
		// becomes true. Later calls find "2" and report first = false, so first is true for only
		// one query.
		string postfix = level ? LEVEL_UNLOCKED_POSTFIX : NODE_UNLOCKED_POSTIFIX;
		
		// if we want to unlock all scenes, skip the value checking
		if(unlockAll) {
			first = false;
			return true;
		}
		
		string val = ScriptMain.instance.Get(mapName + postfix);
		
		if(val != null && val.Length > 0 && val == "1") {
			ScriptMain.instance.Set(mapName + postfix, "2");
			first = true;
			return true;
		} else if(val != null && val.Length > 0 && val == "2") {
			first = false;
			return true;
		}
		
		first = false;
		return false;
	}
	
	/// <summary>
	/// Accepts either "1" or "2" and never writes, so it does not use up the first-time report of
	/// the overload above.
	/// </summary>
	private static bool MapUnlocked(bool level, ref string mapName) {
		string postfix = level ? LEVEL_UNLOCKED_POSTFIX : NODE_UNLOCKED_POSTIFIX;
		
		// if we want to unlock all scenes, skip the value checking
		if(unlockAll) {
			return true;
		}
		
		string val = ScriptMain.instance.Get(mapName + postfix);
		
		if(val != null && val.Length > 0 && (val == "1" || val == "2")) {
			return true;
		}
		
		return false;
	}
	
	
	// get the map node from mapNodeUnlockTable, must be provided with a valid scene name
	public static string GetMarkerPosition(string sceneName) {
		// Returns null for a key that has no node, including every key before InitInfoMapButton
		// has filled the table.
		if(mapNodeUnlockTable.Contains(sceneName)) {
			return mapNodeUnlockTable[sceneName] as string;
		}
		
		return null;
	}
}
