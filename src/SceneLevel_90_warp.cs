using System.Collections;
using UnityEngine;

/// <summary>
/// Debug warp scene that rewrites save state up to a chosen story point and then moves the player
/// there. Each story block adds to the ones before it. The scene can also reset the platform's
/// stats and achievements.
/// </summary>
public class SceneLevel_90_warp : SceneLevel
{
	//==================================================

	////////////
	// CONFIG //
	////////////

	// Constructor
	public SceneLevel_90_warp()
	{
	}


	//============================================================
	// General
	//============================================================
	#region General

	//==================================================
	// Initialization
	//==================================================

	// Awake
	protected override void Awake()
	{
		// Awake parent
		base.Awake();

		// CHEAT MODE - Connell Breakin
		ExposeScript("AdvanceBreakin", AdvanceBreakin);
		// Handlers are registered by string name. The names must match exactly what the scene's
		// triggers call, or the warp will never run.
		ExposeScript("AdvanceCollectEvidence", AdvanceCollectEvidence);

		// Each Advance* entry runs Advance_01 up to its own step in order, so one entry warps
		// through every earlier story block.
		ExposeScript("AdvanceEvidence1", AdvanceEvidence1);
		ExposeScript("AdvanceMansion", AdvanceMansion);
		ExposeScript("AdvanceAlphonse", AdvanceAlphonse);
		ExposeScript("AdvancePostGame", AdvancePostGame);
		// This is the furthest warp. It runs all seven blocks and also grants the extras, comics
		// and profiles.
		ExposeScript("AdvanceLaunchCompletion", AdvanceLaunchCompletion);

		// This registration reaches beyond the local save. It resets stats and achievements on the
		// platform account.
		ExposeScript("ClearAllAchievements", ClearAllAchievements);
		// These give entries can be triggered on their own. Advance_07 also starts them directly.
		ExposeScript("GiveAllComics", GiveAllComics);
		ExposeScript("GiveAllProfiles", GiveAllProfiles);
		ExposeScript("GiveProThief", GiveProThief);
	}

	// Start
	protected override void Start()
	{
		// Start parent
		base.Start();
	}

	// Fixed Update
	protected override void FixedUpdate()
	{
		// Fixed Update parent
		base.FixedUpdate();
	}
	#endregion


	//============================================================
	// Scene State
	//============================================================
	#region Scene State

	//==================================================
	// Enter Scene
	//==================================================

	// On entering scene
	protected override IEnumerator OnEnterScene()
	{
		// If just beginning the game
		if (ManagerGame.instance.GetSceneName() == "90_01")
		{
			// Just begin in a proper way
			yield return StartCoroutine(EnterWarp());
		}

		// Else enter as normal
		yield return false;
	}

	// On resetting room
	protected override IEnumerator OnResetScene()
	{
		// If just beginning the game
		if (ManagerGame.instance.GetSceneName() == "90_01")
		{
			// Again, just begin in a proper way
			yield return StartCoroutine(EnterWarp());
		}

		// Else reset as normal
		yield return false;
	}

	// Enter the game normally
	IEnumerator EnterWarp()
	{
		// Active door button
		var handScannerDoor = GetObjectGame("ObjectGameHandScannerDoorEntrance");

		// Wait for transition
		yield return StartCoroutine(WaitTransition());

		// Activate the door
		handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED);
	}
	#endregion


	//============================================================
	// Cheat functions
	//============================================================
	#region Cheats

	//==================================================
	// Advancing scenes
	//==================================================

	// Advance one step
	void Advance_01()
	{
		// Complete games
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_01, "01_01");		// Flower Path
		// Rooms are marked complete one at a time, each keyed by level, room and scene name. Intro
		// rooms 04, 08, 13 and 14 are left for Advance_07.
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_02, "01_02");		// Out of Town
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_03, "01_03");		// Mate(o) Crossing
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_05, "01_05");		// Freight Train
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_06, "01_06");		// Rest Stop
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_07, "01_07");		// Gas Station
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_09, "01_09");		// Overgrown Industrial Estate
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_10, "01_10");		// Bend in the River
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_11, "01_11");		// Train accident
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_12, "01_12");		// Ruined Supporter Bench
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_15, "01_15");		// City Streets
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_16, "01_16");		// Museum Sprawl

		// Complete quests
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_LUPINE_TWINE_AMULET);		// FIND THE LUPINE...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.TALK_SCRUFFY_DETECTIVE);			// TALK TO SCRUFFY...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_GRIM);						// DEFEAT GRIM?
		// This quest stays open until Advance_02 closes it.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.GET_OUT_MUSEUM);						// GET OUT OF THE

		// Give items
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.LUPINE_TWINE_AMULET, false);
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.WALKIE_TALKIE, false);
		
		// Give achievements
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_09, 0, false);		// "COMIC_09_TITLE"						// 04_03_050		AMULET IS
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_10, 0, false);		// "COMIC_10_TITLE"						// 11_27_070		PHOTO ID
			
		// Give some achievements
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.SNEAKY_THIEF);			// SNEAKY THIEF

		// No amulet for this demo...
		Set("NoAmulet", "0");		// 04_03_050_BecauseWithoutMacguffin

		// Track it
		Set("BossBattle_01_15", "2");
		// Story flags are stored as strings. The boss entries use "2" and most others use "1", so
		// keep each value as written.
		Set("HintButtonEnabled", "1");
		Set("FirstTimeBattery", "1");
	}

	// Advance two steps
	void Advance_02()
	{
		// Complete games
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.HOME, (int)ManagerGame.ROOM.HOME_01, "02_01");		// The Old Wreck
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.HOME, (int)ManagerGame.ROOM.HOME_02, "02_02");		// Smashing Jamborhini
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.HOME, (int)ManagerGame.ROOM.HOME_03, "02_03");		// Main downtown
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.PARK, (int)ManagerGame.ROOM.PARK_01, "04_01");			// Connell's Fortress
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_01, "05_01");		// Connell in Town
		// The hub is only marked visited at this stage. Advance_07 later upgrades the same room to
		// complete.
		ScriptMain.instance.SetRoomVisited((int)ManagerGame.LEVEL.HUB, (int)ManagerGame.ROOM.HUB_01, "03_01");			// City Hub

		// Quests complete
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.HEAD_HOME);						// HEAD HOME
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RENT_IS_DUE);						// RENT IS DUE
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.TALK_TO_WOMAN_AT_GATE);			// TALK TO THE WOMAN AT THE GATE		RUBY'S CONVERSATION
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GET_OUT_MUSEUM);					// GET OUT OF THE MUSEUM
		// These four search quests are completed again at the start of Advance_03.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY);					// SEARCH FOR THE...
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_PARK_EVIDENCE);					// SEARCH CHILDREN 'ROUND THE PARK
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_JUNKYARD_EVIDENCE);				// SEARCH JUNKYARD
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_CITY_HALL_EVIDENCE);			// SEARCH THE CITY HALL

		// Give items
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.EVIDENCE_FOLDER, false);			// EVIDENCE FOLDER

		// Track it
		Set("02_FirstTalkToJudy", "1");
		Set("CityStreetsUnlocked", "1");
		// Setting this flag here means GiveAllProfiles later finds the evidence menu already
		// enabled and skips its popup.
		Set("MenuEvidenceEnabled", "1");
		Set("MenuMapEnabled", "1");
		Set("UsedMapToTravel", "1");
		Set("CommentOnMapUsage", "1");			// 05_01_600_CheckMap
		Set("CityHubStrumpPostJudyConversation", "1");
	}

	// Advance three
	void Advance_03()
	{
		// Junkyard
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_02, "05_02");		// Junkyard Entrance
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_03, "05_03");		// Junk Heap
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_04, "05_04");		// Metal yard
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_05, "05_05");		// Mob HQ
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_06, "05_06");		// Vertical Hangout
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_07, "05_07");		// Scrappy Lounge
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_08, "05_08");		// Crusty Shed
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_10, "05_10");		// District Slum
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_11, "05_11");		// Scab Yard
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_14, "05_14");		// Back Alley
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_15, "05_15");		// Connell Conference
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_17, "05_17");		// Litter Tunnel
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_18, "05_18");		// Scrap Garage

		// City Hall
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_01, "06_01");		// Tour Lobby
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_02, "06_02");		// Tour 1
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_03, "06_03");		// Tour 2
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_05, "06_05");		// Sweltering Attic
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_06, "06_06");		// Clockwork Lair
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_07, "06_07");		// Key card Office
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_09, "06_09");		// Mayor's Office
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_11, "06_11");		// Archive
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_12, "06_12");		// Battery Chamber

		// Library
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_01, "07_01");		// Librarian
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_02, "07_02");		// Gatehouse
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_03, "07_03");		// Reading Room
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_04, "07_04");		// Display Room
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_05, "07_05");		// Misc Shelf
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_06, "07_06");		// Classified Section
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_07, "07_07");		// Soul Cinema
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_08, "07_08");		// Mildew Walkway
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_12, "07_12");		// Reception
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_13, "07_13");		// Lounge Greenery
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_14, "07_14");		// Restricted Sheves
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_16, "07_16");		// Absent Library
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_17, "07_17");		// Museum Yard
		// The Endgame rooms are grouped with the library block. ENDGAME_11 is left for Advance_07.
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_01, "08_01");		// Amulet Chamber
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_02, "08_02");		// Mini Step (Also used for battle 08_10)
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_03, "08_03");		// Rockbed Hall
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_04, "08_04");		// Shadow Site
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_05, "08_05");		// Stairway Chamber
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_06, "08_06");		// Dead End
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_07, "08_07");		// Twisting Halls
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_08, "08_08");		// Connell Test
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_09, "08_09");		// Hot Tunnel
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_10, "08_10");		// Alphonse Awaits
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_12, "08_12");		// Equations
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_13, "08_13");		// Archway

		// Town
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_01, "09_01");		// Creepy Grotto
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_02, "09_02");		// Five Sinners Rocks
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_03, "09_03");		// Cliff Edge Pub
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_04, "09_04");		// Whistling Chasm
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_05, "09_05");		// Townsfork Junction
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_06, "09_06");		// The Park
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_07, "09_07");		// Town Centre
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_08, "09_08");		// Parkyard
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_09, "09_09");		// Catacombs
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_10, "09_10");		// Chapel Line
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_11, "09_11");		// Hole in the Wall
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_12, "09_12");		// Fighting Town
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_13, "09_13");		// Too Long
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_14, "09_14");		// Boot Brawls
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_15, "09_15");		// Park Network
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_16, "09_16");		// Railyard Station
		// The mansion rooms are completed here. MANSION_24 is left for Advance_07.
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_01, "10_01");		// Courtyard
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_02, "10_02");		// Exterior
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_03, "10_03");		// Main hall
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_04, "10_04");		// Dining Room
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_05, "10_05");		// Observatory
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_06, "10_06");		// Guest room
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_07, "10_07");		// Library
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_08, "10_08");		// Gallery
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_09, "10_09");		// Down the Cellar
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_10, "10_10");		// Bottling Butlery
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_11, "10_11");		// Woolly Mansion
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_12, "10_12");		// Cabinet Storage
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_13, "10_13");		// Guest Room 2
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_14, "10_14");		// Tied Attic
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_15, "10_15");		// European Hostage
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_16, "10_16");		// Ladderless Hallway
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_17, "10_17");		// Ventilation Brickwork
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_18, "10_18");		// Mausoelum
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_19, "10_19");		// Double-Up Attic
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_20, "10_20");		// Storage Dungeon
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_21, "10_21");		// Radio Attic
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_22, "10_22");		// East Wing Corridor 2
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_23, "10_23");		// Nemean Gallery
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_25, "10_25");		// Artwork Attic
		
		// Quests complete
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY);			// SEARCH FOR THE...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_PARK_EVIDENCE);			// SEARCH CHILDREN 'ROUND THE PARK
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_JUNKYARD_EVIDENCE);		// SEARCH JUNKYARD
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_CITY_HALL_EVIDENCE);		// SEARCH CITY HALL
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_LIBRARY_EVIDENCE);			// SEARCH LIBRARY
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_MUSEUM_EVIDENCE);			// SEARCH MUSEUM
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE);			// RETURN EVIDENCE TO
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE);		// RETURN EVIDENCE TO
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE);		// RETURN EVIDENCE TO
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE);			// RETURN EVIDENCE TO
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE);			// RETURN EVIDENCE TO
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GET_INTO_JUNKYARD);				// GET INTO THE...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.HEAD_TO_GRIMS_LAIR);				// HEAD TO GRIM'S...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_GRIM_ON_HOME_TURF);		// DEFEAT GRIM ON...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_GRIM_LAIR);				// SEARCH GRIM'S...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_MAYORS_OFFICE);				// FIND THE...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.UNLOCK_MAYORS_OFFICE);			// UNLOCK...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_KEYCARDS);					// FIND THE...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE);					// DEFEAT ALPHONSE...		-- ARTWORK ATTIC CUTSCENE
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.ASK_COMPTON_RESTRICTED);			// ASK PROFESSOR C
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_RESTRICTED_AREA);			// SEARCH THE...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GIVE_COMPTON_COFFEE);				// GIVE PROFESSOR ...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_COMPTON_COFFEE);				// FIND THE CUP OF JOE
		// These three quests are opened here, and Advance_04 completes them.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.GIVE_EVIDENCE_TO_STRUMP);				// GIVE EVIDENCE TO
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.CURE_WOLF_ALPHONSE);					// CURE ALPHONSE OF HIS CURSE!
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE);				// ASK GYPSY ABOUT THE CURSE

		// Give items
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.HIGH_TECH_AXE, false);			// HIGH TECH AXE
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.CHAINSAW, false);				// CHAINSAW
		// The full folder is added before the single evidence items are removed from the
		// inventory.
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.FULL_EVIDENCE_FOLDER, false);	// FULL EVIDENCE FOLDER

		// The items removed here were not granted by earlier blocks in this scene. They are
		// removed so that a save which already holds them ends up matching the story point.
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.EVIDENCE_FOLDER);				// EVIDENCE FOLDER
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BRAKE_SABOTAGE_APPROVAL);		// BRAKE SABOTAGE APPROVAL
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BULLYING_PHOTO);				// BULLYING PHOTO
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.LEGAL_DOCUMENT);				// LEGAL DOCUMENT
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.SINFUL_PHOTO);				// SINFUL PHOTO
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BANK_STATEMENT);				// BANK STATEMENT

		// Give achievements
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_12, 0, false);		// "COMIC_12_TITLE"						// 10_16_060		NO POINT SWIMMING
		
		// Give achievements
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.HONOURARY_MAYOR);		// HONORARY MAYOR
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.JUNKYARD_DOG);			// JUNKYARD DOG
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.SLEUTH);					// SLEUTH

		// Give evidence
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.BRAKE_SABOTAGE_APPROVAL, false);		// Granted! Sabotage the brakes
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.BULLYING_PHOTO, false);				// Photo of bully with innocent child
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.LEGAL_DOCUMENT, false);				// Centennial anniversary celebration
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.SINFUL_PHOTO, false);					// Photo highlighting area around gargoyle
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.BANK_STATEMENT, false);				// Grim's bank statement

		// Track it
		Set("01_06_ScaredBiker", "1");
		// Boss battle flags are set to "2" alongside the room completions above.
		Set("BossBattle_06_09", "2");
		Set("BossBattle_06_11", "2");
		Set("BossBattle_06_12", "2");
		// All seven smash flags are set together so no partial state is left behind.
		Set("GrimSmash1", "1");
		Set("GrimSmash2", "1");
		Set("GrimSmash3", "1");
		Set("GrimSmash4", "1");
		Set("GrimSmash5", "1");
		Set("GrimSmash6", "1");
		Set("GrimSmash7", "1");
		Set("TalkedStrumpPark", "1");
		Set("TriedMayorDoor", "1");
		Set("FirstTimeBruceAlphonse", "1");
		Set("BossBattle_08_10", "2");
		Set("LightFall_08_10", "1");
		// This is the one flag in this block set to "0" rather than "1".
		Set("08_10_DoorBlocked", "0");
		Set("BossDoor_08_10", "2");
		Set("TalkedComptonPreRestricted", "1");
		Set("RestrictedSectionDoorFirst", "1");
		Set("RestrictedSectionUnlocked", "1");
		Set("EnteredRestrictedSection", "1");
		Set("EnteredAmuletRoomWithChainsaw", "1");
	}

	// Advance Four
	void Advance_04()
	{
		// Connell's mansion
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GIVE_EVIDENCE_TO_STRUMP);		// GIVE EVIDENCE TO
		// This block only changes quests and inventory. It marks no rooms complete, since the
		// mansion raid rooms are covered in Advance_05.
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.UNLOCK_MANSION_GATES);		// UNLOCK MANSION G
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE);		// ASK GYPSY ABOUT THE CURSE
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.CONSULT_LIBRARY_PROF);		// CONSULT LIBRARY PROFESSORW
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RECOVER_RAFF_MEMOIRS);		// RECOVER RAFF'S MEMOIRS FROM...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GET_MEMOIRS_GRIM);			// RETRIEVE RAFF'S MEMOIRS FROM GRIM
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.BUY_WARDROBE_PAWN_SHOP);		// BUY WARDROBE FROM PAWN...
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.LOOK_IN_WARDROBE);			// LOOK IN WARDROBE
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.CURE_WOLF_ALPHONSE);			// CURE ALPHONSE OF THIS CURSE!
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_CONNELLS_MANSION);		// SEARCH CONNELL'S MANSION
		// These two quests stay open here and are completed in Advance_05 and Advance_06.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.ENTER_CONNELLS_MANSION);			// ENTER CONNELL'S MANSI
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.STOP_WOLF_ALPHONSE);				// STOP ALPHONSE FROM BEIN

		// Give items
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.RAFF_MEMOIRS);				// RAFF'S MEMOIRS
	}

	// Advance five
	void Advance_05()
	{
		// Mansion raid
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_01, "12_01");		// Clearing
		// Raid rooms 03, 08, 13, 18 to 20 and 25 onward are left for later blocks.
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_02, "12_02");		// Exterior
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_04, "12_04");		// Foyer
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_05, "12_05");		// Dining Hall
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_06, "12_06");		// Observatory
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_07, "12_07");		// Library
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_09, "12_09");		// Picture Gallery
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_10, "12_10");		// Sewer Cellar
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_11, "12_11");		// Wine Cellar
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_12, "12_12");		// Priv Tour Corridor
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_14, "12_14");		// Storage cupboard
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_15, "12_15");		// East Wing Corridor
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_16, "12_16");		// Annexe
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_17, "12_17");		// Private Tours Storage
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_21, "12_21");		// Roof
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_22, "12_22");		// West Wing Corridor
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_23, "12_23");		// Secret Chamber
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_24, "12_24");		// Private Tour Library

		// Quests complete
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.ENTER_CONNELLS_MANSION);		// ENTER CONNELL'S MANSION
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.UNLOCK_DRAGON_CHAMBER);		// UNLOCK DRAGON CHAMBER
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_FOUR_STATUES);			// FIND FOUR STATUES

		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_STATUES_DRAGON_CHAMBER);		// RETURN STATUES TO
		// This quest is opened here and completed in Advance_06.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_FOR_THRONE_ROOM);					// SEARCH FOR THE THR

		// Give comic
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_13, 0, false);		// "COMIC_13_TITLE"						// 06_12_050		SOUL ALIKE

		// Give some achievements
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.SHOWDOWN);			// SHOWDOWN

		// Track it
		Set("BossBattle_12_26", "2");
	}

	// Advance Six
	void Advance_06()
	{
		// Throne room
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_25, "12_25");		// Throne Room
		// These two rooms are marked complete again in Advance_07. Repeating the completion there
		// must stay harmless.
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_26, "12_26");		// Enter Thre
		
		// Quests complete
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.STOP_WOLF_ALPHONSE);			// STOP ALPHONSE FROM BEIN
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_FOR_THRONE_ROOM);		// SEARCH FOR THE THR
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE_IN_THRONE_ROOM);		// DEFEAT ALPHONSE IN T

		// Track it
		Set("DoEndGameCredits", "1");
		// This unlocks the post game, after which the warps continue to the home level.
		ScriptMain.instance.UnlockPostGame();
	}


	// Advance Seven
	void Advance_07()
	{
		// Every game complete
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_04, "01_04");		// Forest Chateau
		// Advance_07 completes every room that the earlier blocks left out, which together gives a
		// full-completion save.
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_08, "01_08");		// Iron Bridge
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_13, "01_13");		// Museum Lobby
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.INTRO, (int)ManagerGame.ROOM.INTRO_14, "01_14");		// Legacy Discovery Room

		// This completes the hub room that Advance_02 only marked as visited.
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.HUB, (int)ManagerGame.ROOM.HUB_01, "03_01");		// City Hub
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.HUB, (int)ManagerGame.ROOM.HUB_02, "03_02");		// Shortcut Stump
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.HUB, (int)ManagerGame.ROOM.HUB_03, "03_03");		// Secret Passage Shabby Shack
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.HUB, (int)ManagerGame.ROOM.HUB_04, "03_04");		// Under the Bridge

		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_09, "05_09");		// Ten Gogs - Connell Lookout
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_12, "05_12");		// Junkyard Power
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_13, "05_13");		// Highworld City
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.STREET, (int)ManagerGame.ROOM.STREET_16, "05_16");		// Diversion Alcove

		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_04, "06_04");		// Zoo Cupboard
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_08, "06_08");		// Generator Room
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MAYOR, (int)ManagerGame.ROOM.MAYOR_10, "06_10");		// Mayor's Personal Bonus Room

		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_09, "07_09");		// Utility Lane
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_10, "07_10");		// Hidden Garden
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_11, "07_11");		// Vault
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.RESTRICTED_LIBRARY, (int)ManagerGame.ROOM.RESTRICTED_LIBRARY_15, "07_15");		// Office

		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.ENDGAME, (int)ManagerGame.ROOM.ENDGAME_11, "08_11");		// Cool Block

		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_17, "09_17");		// Cold Grave
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.TOWN, (int)ManagerGame.ROOM.TOWN_18, "09_18");		// Power - Ingest

		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION, (int)ManagerGame.ROOM.MANSION_24, "10_24");		// Roof

		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_03, "12_03");		// East Wing
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_08, "12_08");		// West Wing
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_13, "12_13");		// Priv Tour Library
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_18, "12_18");		// Urns
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_19, "12_19");		// Chaos
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_20, "12_20");		// Cheer
		// The throne room entries repeat the completions from Advance_06.
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_25, "12_25");		// Throne Room
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_26, "12_26");		// Enter Thre
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_27, "12_27");		// Timed Escape
		// This room has no name note in the code, unlike the rooms around it.
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_28, "12_28");
		ScriptMain.instance.SetRoomComplete((int)ManagerGame.LEVEL.MANSION_RAID, (int)ManagerGame.ROOM.MANSION_RAID_29, "12_29");		// Last Escape

		// Optional quests use their own QUESTOPTIONAL set. Only this block touches them.
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_MORE_LOOT_HARVEY);		// Collect more loot for Harvey
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_GYPSY_LOST_WATCH);		// Search for the Gypsy's lost Watch
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_WATCH);			// Return lost watch
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.HAVE_FORTUNE_READ);			// Have fortune read
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_GYPSY_BOOK);			// Return Gypsy's book
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.LATE_FEES);					// Find 13 Books
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LATE_BOOKS);			// Return 13 Books
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE);			// Find Grim's badge
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_MOTORBIKE_BADGE);		// Return Grim's badge
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.GIVE_GIRL_A_STORYBOOK);		// Find instructional storybook
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_STORYBOOK);			// Return storybook
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.LITTLE_DOLL_LOST);			// Find doll
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_DOLL);			// Return doll
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE);			// Find 5
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_1);		// Return extra evidence 1
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_2);		// Return extra evidence 2
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_3);		// Return extra evidence 3
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_4);		// Return extra evidence 4
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_5);		// Return extra evidence 5
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.CHEER_MUSEUM_GUARD);			// Cheer up the museum guard
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_BADGE_GUARD);			// Search our store rooms
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER);				// Find census taker's form
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_CENSUS_FORM);			// Return census taker's form
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.COWARDLY_CROWS);				// Find access permission for Lucas
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS);		// Deliver bundle of leaflets
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.BIN_SCAB);					// Collect lost tracking papers
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_PURSE);				// Return Scab's purse
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.ERRAND_BOY);					// Collect bicycle parts for Harvey
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION);		// Roofing tiles
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SCARE_MAYOR);					// Collect Mayor's Evidence
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.LOST_GEMS);					// Find Harvey's lost red jewel
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_GEMS_HARVEY);			// Return red jewel
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.EARLY_EDITION);				// Get newspaper clippings
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EARLY_EDITION);		// Return clippings
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.GRANDMAS_GIFTS);				// Find Grandma's earrings
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.ARRESTED_DEVELOPMENT);		// Bring photos to Strump
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.WAXING_LYRICAL);				// Find songs
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.CHEERFUL_FLOWERS);			// Deliver flowers
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.DELIVER_DONUTS);				// Find misdelivered order
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.CHAIN_GANG);					// Bring chains to Judy
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.GIVE_A_HANKIE);				// Find feather duster
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.AN_APPLE_A_DAY);				// Return apple
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RUG_UP);						// Find screwdriver
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SEE_HARVEY_AGAIN);			// Bring photos to Harvey
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.VISIT_GRIM);					// Have a chat with Grim
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SEARCH_ALPHONSES_OFFICE);		// Find adventurer's list
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LIST_GRIM);			// Return list to Grim
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.HARVEYS_TREASURE_MAPS);		// Find treasure maps
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RAID_MANSION);				// Find IOU Letter
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_STATUES_HARVEY);		// Return stolen statues to Harvey
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RUBYS_LIBRARY_BOOK);			// Find lost library book
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SUDDEN_ILLNESS);				// Find cure for Grim
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_CURE);					// Return Grim's medicine
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK);					// Find Stacey's lucky pebble DONE
		// Buys the shop item through the shop logic rather than adding it straight to the
		// inventory.
		ScriptShopItems.BuyItem(ScriptShopItems.SHOP_ITEM.FRIDGE);		// Fridge (misc items)

		// Give extras
		StartCoroutine(GiveProThief());

		// And comics
		StartCoroutine(GiveAllComics());

		// And achivements
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.EXPLORER);					// EXPLORER
		// ESSENTIAL_UPGRADE is also set inside GiveProThief just above, so this achievement is set
		// twice on this path.
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.SUPER_SLEUTH);				// SUPER SLEUTH
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.OBSESSIVE_COLLECTOR);		// OBSESSIVE COLLECTOR
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.WHOLE_STORY);				// WHOLE STORY
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.ESSENTIAL_UPGRADE);			// ESSENTIAL UPGRADE

		// Give evidence
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.PIRATED_DISC, false);				// Scab! You're so bad
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.RECIEPT, false);						// Receipt for Scab's good times
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.HORRIFYING_PHOTO, false);			// Unprintable footage
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.SAFETY_CONCERN, false);				// Shoddy safety standards
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.ASSASSINS_GUILD_CARD, false);		// Uh-oh, Guild Card

		// Get profiles
		StartCoroutine(GiveAllProfiles());
	}


	//==================================================
	// Cheat coroutines
	//==================================================

	// Advance - Bruce's Breakin complete
	IEnumerator AdvanceBreakin()
	{
		// Wait until done mode
		ObjectPlayer player = ManagerGame.instance.player;
		// Each loop iteration waits one frame until the player's walk-to cutscene ends, so the
		// warp does not begin mid-walk.
		while (player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE) { yield return true; }

		// Go in cutscene mode
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		// Cutscene
		Advance_01();

		// Goto game
		ScriptMain.instance.SetCurrentLevel(0);
		// SetCurrentLevel takes a plain 0 here, while the other warps pass an enum value. The
		// current room that is set differs from the GotoNextLevel destination.
		ScriptMain.instance.SetCurrentRoom((int)ManagerGame.ROOM.INTRO_15);
		// GotoNextLevel is called last, after all state has been written, so the destination loads
		// with the advanced save.
		ManagerGame.instance.GotoNextLevel((int)ManagerGame.LEVEL.INTRO,(int)ManagerGame.ROOM.INTRO_03);

		// Return false
		yield return false;
	}

	// Advance - Collect Evidence Complete
	IEnumerator AdvanceCollectEvidence()
	{
		// Wait until done mode
		ObjectPlayer player = ManagerGame.instance.player;
		// This uses the same wait as AdvanceBreakin. The player is switched to cutscene mode only
		// after the walk-to mode ends.
		while (player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE) { yield return true; }

		// Go in cutscene mode
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		// Cutscene
		Advance_01();
		// Advance_01 must run before Advance_02 because Advance_02 completes a quest that
		// Advance_01 adds.
		Advance_02();

		// Goto game
		ScriptMain.instance.SetCurrentLevel((int)ManagerGame.LEVEL.INTRO);
		ScriptMain.instance.SetCurrentRoom((int)ManagerGame.ROOM.INTRO_01);
		// This method has no yield after the loop. The loop is the only place it yields, and when
		// the mode is already done it finishes within the first step.
		ManagerGame.instance.GotoNextLevel((int)ManagerGame.LEVEL.PARK,(int)ManagerGame.ROOM.PARK_01);
	}

	// Advance - Evidence 1 Complete
	IEnumerator AdvanceEvidence1()
	{
		// Wait until done mode
		ObjectPlayer player = ManagerGame.instance.player;
		while (player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE) { yield return true; }

		// Go in cutscene mode
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);
		
		// Cutscene
		Advance_01();
		Advance_02();
		// Advance_03 removes the folder from Advance_02 and closes its quests, so it depends on
		// the block before it.
		Advance_03();

		// Goto game
		ScriptMain.instance.SetCurrentLevel((int)ManagerGame.LEVEL.PARK);
		ScriptMain.instance.SetCurrentRoom((int)ManagerGame.ROOM.PARK_01);
		ManagerGame.instance.GotoNextLevel((int)ManagerGame.LEVEL.INTRO,(int)ManagerGame.ROOM.INTRO_01);
	}

	// Advance - Mansion Complete
	IEnumerator AdvanceMansion()
	{
		// Wait until done mode
		ObjectPlayer player = ManagerGame.instance.player;
		while (player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE) { yield return true; }

		// Go in cutscene mode
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		// Cutscene
		Advance_01();
		Advance_02();
		Advance_03();
		// Advance_04 completes quests that Advance_03 opened.
		Advance_04();

		// Goto game
		ScriptMain.instance.SetCurrentLevel((int)ManagerGame.LEVEL.INTRO);
		ScriptMain.instance.SetCurrentRoom((int)ManagerGame.ROOM.INTRO_02);
		// The destination is given as raw numbers instead of the enums used by the other warps.
		ManagerGame.instance.GotoNextLevel(11, 1);
	}

	// Advance - Alphonse Wolf Complete
	IEnumerator AdvanceAlphonse()
	{
		// Wait until done mode
		ObjectPlayer player = ManagerGame.instance.player;
		while (player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE) { yield return true; }

		// Go in cutscene mode
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		// Cutscene
		Advance_01();
		Advance_02();
		Advance_03();
		Advance_04();
		// Advance_05 completes ENTER_CONNELLS_MANSION, which Advance_04 added.
		Advance_05();
		
		// Goto game
		ScriptMain.instance.SetCurrentLevel((int)ManagerGame.LEVEL.INTRO);
		ScriptMain.instance.SetCurrentRoom((int)ManagerGame.ROOM.INTRO_02);
		// This uses the same raw level number as AdvanceMansion with a different room.
		ManagerGame.instance.GotoNextLevel(11, 5);
	}

	// Advance - Post game
	IEnumerator AdvancePostGame()
	{
		// Wait until done mode
		ObjectPlayer player = ManagerGame.instance.player;
		while (player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE) { yield return true; }

		// Go in cutscene mode
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		// Cutscene
		Advance_01();
		Advance_02();
		Advance_03();
		Advance_04();
		Advance_05();
		// Advance_06 unlocks the post game, and this warp then sends the player to the home level.
		Advance_06();

		// Goto game
		ScriptMain.instance.SetCurrentLevel((int)ManagerGame.LEVEL.INTRO);
		ScriptMain.instance.SetCurrentRoom((int)ManagerGame.ROOM.INTRO_01);
		ManagerGame.instance.GotoNextLevel((int)ManagerGame.LEVEL.HOME,(int)ManagerGame.ROOM.HOME_01);
	}

	// Advance - Last Launch completion
	IEnumerator AdvanceLaunchCompletion()
	{
		// Wait until done mode
		ObjectPlayer player = ManagerGame.instance.player;
		while (player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE) { yield return true; }

		// Go in cutscene mode
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		// Cutscene
		Advance_01();
		Advance_02();
		Advance_03();
		Advance_04();
		Advance_05();
		Advance_06();
		// Advance_07 starts the extra coroutines, so this path also grants the kit, every comic
		// and every profile.
		Advance_07();

		// Goto game
		ScriptMain.instance.SetCurrentLevel((int)ManagerGame.LEVEL.INTRO);
		ScriptMain.instance.SetCurrentRoom((int)ManagerGame.ROOM.INTRO_01);
		// This uses the same destination as AdvancePostGame.
		ManagerGame.instance.GotoNextLevel((int)ManagerGame.LEVEL.HOME,(int)ManagerGame.ROOM.HOME_01);
	}

	// Reset all Achievements
	IEnumerator ClearAllAchievements()
	{
		// Reset stats and achievements
		SteamLinkHook.SH.ResetStats(true);

		// Return false
		yield return false;
	}

	// Give all comic books
	IEnumerator GiveAllComics()
	{
		// COMIC_01_TITLE			: 01_01_707		BRUCE'S END PROJECT #1
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_01, 0, false);		// "COMIC_01_TITLE"
		// The second argument is the page index within the comic. These calls give pages 0 to 2 of
		// COMIC_01.
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_01, 1, false);		// "COMIC_02_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_01, 2, false);		// "COMIC_03_TITLE"

		// COMIC_02_TITLE			: 01_06_061		FUNNY BUNNY
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_02, 0, false);		// "COMIC_04_TITLE"
		// Each comic has its own page count. COMIC_02 has pages 0 and 1 here.
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_02, 1, false);		// "COMIC_05_TITLE"

		// COMIC_03_TITLE			: 01_10_122, 01_10_160, 5_05_190		BRUCE & THE PROJECT : THE BEESTS OF BURDEN
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_03, 0, false);		// "COMIC_06_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_03, 1, false);		// "COMIC_07_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_03, 2, false);		// "COMIC_08_TITLE"
		// COMIC_03 is given pages 0 to 4.
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_03, 3, false);		// "COMIC_09_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_03, 4, false);		// "COMIC_10_TITLE"

		// COMIC_04_TITLE			: 01_15_060, 01_15_160, 01_23_050, 12_09_030		ALPHONSE WOLF : CAR SALESMAN
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_04, 0, false);		// "COMIC_11_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_04, 1, false);		// "COMIC_12_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_04, 2, false);		// "COMIC_13_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_04, 3, false);		// "COMIC_14_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_04, 4, false);		// "COMIC_15_TITLE"

		// COMIC_05_TITLE			: 01_23_193, 04_04_081, 04_06_170, 06_04_171, 04_06_2171				ALPHONSE WOLF : CAR SALESMAN
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05, 0, false);		// "COMIC_16_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05, 1, false);		// "COMIC_17_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05, 2, false);		// "COMIC_18_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05, 3, false);		// "COMIC_19_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05, 4, false);		// "COMIC_20_TITLE"
		// COMIC_05 and COMIC_06 run up to page index 5, which is six pages each.
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05, 5, false);		// "COMIC_21_TITLE"

		// COMIC_06_TITLE			: 04_06_170, 05_14_050, 05_14_051, 2, 3, 4				ALPHONSE WOLF : CAR SALESMAN
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06, 0, false);		// "COMIC_22_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06, 1, false);		// "COMIC_23_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06, 2, false);		// "COMIC_24_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06, 3, false);		// "COMIC_25_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06, 4, false);		// "COMIC_26_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06, 5, false);		// "COMIC_27_TITLE"

		// COMIC_07_TITLE			: 05_01_190, 05_02_080, 5, 6, 12_04_100				ALPHONSE WOLF : CAR SALESMAN
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07, 0, false);		// "COMIC_28_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07, 1, false);		// "COMIC_29_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07, 2, false);		// "COMIC_30_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07, 3, false);		// "COMIC_31_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07, 4, false);		// "COMIC_32_TITLE"

		// COMIC_08_TITLE			: 05_02_090, 05_03_164, 171, 05_06_130, 12_13_130, 12_13_180		THE BEST TIME SCRAMBLE
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_08, 0, false);		// "COMIC_33_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_08, 1, false);		// "COMIC_34_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_08, 2, false);		// "COMIC_35_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_08, 3, false);		// "COMIC_36_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_08, 4, false);		// "COMIC_37_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_08, 5, false);		// "COMIC_38_TITLE"

		// COMIC_09_TITLE			: 04_03_050 AMULET IS
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_09, 0, false);		// "COMIC_09_TITLE"

		// COMIC_10_TITLE			: 11_27_070		PHOTO ID
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_10, 0, false);		// "COMIC_10_TITLE"

		// COMIC_11					: 06_12_070		BAT TALENT DETECTED
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_11, 0, false);		// "COMIC_10_TITLE"
		// COMIC_11 is given pages 0 to 4. The trailing notes on these lines repeat one title for
		// every page.
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_11, 1, false);		// "COMIC_10_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_11, 2, false);		// "COMIC_10_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_11, 3, false);		// "COMIC_10_TITLE"
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_11, 4, false);		// "COMIC_10_TITLE"

		// COMIC_12_TITLE			: 10_16_060		NO POINT SWIMMING
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_12, 0, false);		// "COMIC_10_TITLE"

		// COMIC_13_TITLE			: 06_12_050		SOUL ALIKE
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_13, 0, false);		// "COMIC_10_TITLE"

		// Return false
		yield return false;
	}

	// Get all profiles
	IEnumerator GiveAllProfiles()
	{
		// Open the evidence menu real quick
		if (Get("MenuEvidenceEnabled") != "1")
		{
			// The menu is enabled and the popup shown only when the flag is not already "1". After
			// Advance_02 has run, the popup is skipped.
			ScriptMain.instance.Set("MenuEvidenceEnabled", "1");
			// The popup is shown in the same step that enables the menu, and only on that first
			// enabling.
			ScriptMenuGame.instance.DisplayPopup("alert_evidence");
		}

		// Set all evidence (comments)
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.LUCAS_MACGUFFIN, false);		// Lucas MacGuffin
		// Profiles are recorded through the same evidence call as the items, with the notify flag
		// set to false.
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.WOLF_LUCAS, false);			// Wolf Lucas
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.CROWS_GANG, false);			// Crows Gang

		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.RUBY_MACGUFFIN, false);		// Ruby MacGuffin
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.JOHN_DOE, false);			// John Doe

		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.GRIM, false);				// Grim

		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.JANE_DOE, false);			// Jane Doe
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.BRUCE_CONNELL, false);		// Bruce Connell
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.ROGER_STRUMP, false);		// Roger Strump
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.JUDY_GRUNDY, false);			// Judy Grundy
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.TRACY_GRACIE_STACY, false);	// Tracy, Gracie & Stacy

		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.ALPHONSE_CONNELL, false);	// Alphonse Connell
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.WOLF_ALPHONSE, false);		// Wolf Alphonse
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.HARVEY_FILKS, false);		// Harvey Filks
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.GRANDMA_MACGUFFIN, false);	// Grandma MacGuffin
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.PROFESSOR_COMPTON, false);	// Professor Compton

		// This is the last profile set. The coroutine then ends in the same frame it started.
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.RENA_CURIOSO, false);		// Rena Curioso

		// Return false
		yield return false;
	}


	//==================================================
	// Misc cheats
	//==================================================

	// Give pro thief kit
	IEnumerator GiveProThief()
	{
		// Give stuff
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.PRO_THIEF_KIT);
		// Giving the kit also sets ESSENTIAL_UPGRADE, so this achievement is granted even when
		// GiveProThief runs on its own.
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.ESSENTIAL_UPGRADE);

		// Return false
		yield return false;
	}
	#endregion
}
