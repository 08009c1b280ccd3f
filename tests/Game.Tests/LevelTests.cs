/*
 * Drives the game from the intro through the menu's Play into a level, builds each level scene by
 * hand once the game has asked for it, then fires room actions through a player trigger and checks
 * globals, level and room bookkeeping, saving and the level scripts. Play comes first in every
 * test: it sets the level and room and leaves the GAME state waiting for the scene. Level<T> then
 * supplies the manager, level script, probe and player. Fire acts on whichever TriggerObjectPlayer
 * it finds, so the tests keep one such trigger in play at a time.
 */
using UnityEngine;
using Xunit;

// The level jobs as the game joins them: from the menu's Play button into the GAME state, the
// level scene that ScriptMain loads (the manager tagged Manager with the level's SceneLevel_XX
// script and its rooms, the player, the loading scene's in-game menu), then the level scripts run
// by the rooms' actions.
[Collection("Engine")]
public class LevelTests : System.IDisposable
{
	ScriptMain main;
	/// <summary>
	/// Both are replaced by each Level&lt;T&gt; call, so after a level change they refer to the new
	/// level's player and probe.
	/// </summary>
	ObjectPlayer player;
	ColliderObject probe;

	public LevelTests()
	{
		main = TestHost.NewGame(true);
		// An active profile is needed for SaveGame to have a slot to write.
		SaveGameMaster.CreateProfile("Profile 1");
		SaveGameMaster.SetActiveProfile("Profile 1");
		TestHost.Sounds("sfx_dialogue_enter", "sfx_dialogue_exit");
	}

	public void Dispose()
	{
		SteamLinkHook.initialised = false;
	}

	// Intro, then the menu's Play button with the profile's level and room: the menu scene goes and
	// the loading scene (the in-game menu, with its conversation panels) and the level load.
	void Play(int level, int room)
	{
		Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.INTRO));
		Engine.Run(2);
		// Confirm ends the intro two frames in; the MENU state must follow within 10 steps.
		Engine.Press("Confirm");
		Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.MENU, 10));
		GameObject menu = new GameObject("MainMenu");
		menu.tag = "Manager";
		ScriptMenuMain menuMain = menu.AddComponent<ScriptMenuMain>();
		// Disabled so the menu's own Update does not run; the test calls ButtonPlay itself.
		menuMain.enabled = false;
		menuMain.panelManager = menu.AddComponent<UIPanelManager>();
		// ButtonPlay starts from these: Play(8, 1) asks for levelNames[8], the museum, at room 1.
		main.currentLevel = level;
		main.currentRoom = room;

		menuMain.ButtonPlay();
		Assert.True(Engine.RunUntil(() => Loaded(ScriptMain.levelNames[level]), 10));
		Assert.Equal(ScriptMain.GAME_STATE.GAME, main.gameState);
		// The loading scene must be requested before the level scene.
		Assert.True(Engine.Log.IndexOf("LoadLevelAdditiveAsync: Loading_4") < Engine.Log.IndexOf("LoadLevelAdditiveAsync: " + ScriptMain.levelNames[level]));
		// A destroyed Unity object compares equal to null, so this checks the menu scene was torn
		// down.
		Assert.True(menu == null);
		InGameMenu();
	}

	static bool Loaded(string scene)
	{
		// True once the load was requested; the test still builds the scene's contents itself.
		return Engine.Log.Contains("LoadLevelAdditiveAsync: " + scene);
	}

	void InGameMenu()
	{
		Transform ui = new GameObject("Loading").transform;
		ui.tag = "ManagerUI";
		ScriptMenuGame menuGame = ui.gameObject.AddComponent<ScriptMenuGame>();
		menuGame.enabled = false;
		menuGame.panelManager = ui.gameObject.AddComponent<UIPanelManager>();
		menuGame.panelConversation = TestHost.Child<UIPanel>("PanelConversation", ui);
		ScriptConversation conversation = TestHost.Child<ScriptConversation>("Conversation", ui);
		// The conversation shares the menu's panel manager and conversation panel; with an empty
		// choices array, no answer panels exist.
		conversation.panelManager = menuGame.panelManager;
		conversation.panelConversation = menuGame.panelConversation;
		conversation.panelDialog = TestHost.Child<UIPanel>("PanelDialog", ui);
		conversation.panelConversationChoices = new UIInteractivePanel[0];
		conversation.panelNameLeft = TestHost.Child<UIInteractivePanel>("NameLeft", ui);
		conversation.panelNameRight = TestHost.Child<UIInteractivePanel>("NameRight", ui);
		conversation.textDialog = TestHost.Child<SpriteTextExt>("TextDialog", ui);
		conversation.iconContinue = TestHost.Child("IconContinue", ui);
		conversation.fadeBackground = TestHost.Child<PackedSprite>("Fade", ui);
		menuGame.scriptConversation = conversation;
	}

	// The level scene: the sprite sheets, and the manager tagged Manager with the level script,
	// one inactive child per room and the player (all of it goes on a level change).
	GameObject Level<T>(params string[] rooms) where T : SceneLevel
	{
		TestHost.Sprites("LucasSprite", "WolfSprite", "ObjectSpriteInventory", "ObjectSpriteHandScannerDoor", "Upper_ObjectSpriteHandScannerDoor");
		GameObject level = TestHost.Level(rooms);
		probe = TestHost.Probe();
		// Parented to the level, so the probe goes with it on a level change and the next Level<T>
		// makes a fresh one.
		probe.transform.parent = level.transform;
		player = TestHost.Player(probe, level.transform);
		player.gameObject.SetActiveRecursively(true);
		level.AddComponent<T>();
		level.AddComponent<ManagerGame>();
		return level;
	}

	static void WaitInteractive()
	{
		// On timeout the whole engine log becomes the failure message.
		Assert.True(Engine.RunUntil(() => ManagerGame.instance && ManagerGame.instance.IsInitialised() && !ManagerGame.instance.IsTransitioning(), 50), string.Join("\n", Engine.Log));
	}

	// An action of the room's, fired by a player trigger beside it.
	static T Action<T>(GameObject level, string room, ACTION_TYPE type) where T : ActionBase
	{
		Transform parent = level.transform.Find(room);
		T action = TestHost.Action<T>(parent, type);
		// The trigger is made inactive like the room's other objects, and holds only this action.
		TestHost.Inactive("Trigger", parent).AddComponent<TriggerObjectPlayer>().actions = new ActionBase[] { action };
		return action;
	}

	// What the room's trigger does when the player steps on it: the clone's action fires.
	void Fire<T>(ACTION_TYPE type) where T : ActionBase
	{
		// FindObjectOfType returns one TriggerObjectPlayer; Trigger and then TriggerPost run with
		// the player as the object for each action of type T on it, and others are skipped.
		TriggerBase trigger = (TriggerBase)Object.FindObjectOfType(typeof(TriggerObjectPlayer));
		foreach (ActionBase action in trigger.actions)
			if (action is T) { action.Trigger(trigger, player.gameObject, type); action.TriggerPost(trigger, player.gameObject, type); }
	}

	[Fact]
	public void PlayEntersTheProfilesLevelAndARoomTransitionMovesToTheNextRoom()
	{
		Play(8, 1);
		GameObject level = Level<SceneLevel_09_museum>("09_01", "09_02");
		Action<ActionRoomTransition>(level, "09_01", ACTION_TYPE.PLAYER_ENTER).nextRoom = 2;
		WaitInteractive();

		Assert.Equal("09_01", ManagerGame.instance.GetSceneName());
		// Visit keys are the level index and room number: RoomVisited_8_1 for room 1 of level 8.
		Assert.Equal("1", main.Get("RoomVisited_8_1"));
		Assert.False(main.levelTransitioning);
		// One EnterScene Global per room entered: one now, two after the transition.
		Assert.Single(Engine.Log.FindAll(l => l == "EnterScene Global"));

		Fire<ActionRoomTransition>(ACTION_TYPE.PLAYER_ENTER);
		Assert.Equal(ObjectPlayer.MODE.CUTSCENE, player.GetMode());
		// The transition puts the player in CUTSCENE and keeps the manager transitioning until
		// room 2 is in.
		Assert.True(ManagerGame.instance.IsTransitioning());
		WaitInteractive();

		Assert.Equal("09_02", ManagerGame.instance.GetSceneName());
		Assert.Equal(2, main.GetCurrentRoom());
		Assert.Equal(1, main.GetLastRoom());
		Assert.Equal("1", main.Get("RoomVisited_8_2"));
		Assert.Equal(4, main.GetCurrentCompletionAmount());
		// Room 09_01's objects, the transition action among them, are gone once room 2 is in.
		Assert.Null(Object.FindObjectOfType(typeof(ActionRoomTransition)));
		Assert.Equal(2, Engine.Log.FindAll(l => l == "EnterScene Global").Count);
		TestHost.NoExceptions();
	}

	[Fact]
	public void ARoomTransitionWithoutANextRoomDoesNothing()
	{
		Play(8, 1);
		GameObject level = Level<SceneLevel_09_museum>("09_01", "09_02");
		// nextRoom keeps its default here.
		Action<ActionRoomTransition>(level, "09_01", ACTION_TYPE.PLAYER_ENTER);
		WaitInteractive();
		ObjectPlayer.MODE mode = player.GetMode();

		Fire<ActionRoomTransition>(ACTION_TYPE.PLAYER_ENTER);
		Engine.Run(5);

		Assert.False(ManagerGame.instance.IsTransitioning());
		Assert.Equal("09_01", ManagerGame.instance.GetSceneName());
		Assert.Equal(mode, player.GetMode());
		Assert.False(((ActionBase)Object.FindObjectOfType(typeof(ActionRoomTransition))).ActionRunning());
	}

	[Fact]
	public void ALevelTransitionBlocksSavingWhileTheNextLevelLoads()
	{
		Play(8, 1);
		GameObject level = Level<SceneLevel_09_museum>("09_01");
		ActionLevelTransition exit = Action<ActionLevelTransition>(level, "09_01", ACTION_TYPE.PLAYER_ENTER);
		// As traced below, nextLevel 10 and room 3 land on level index 9, scene 10, room 3, with 8
		// as last level and -1 as last room.
		exit.nextLevel = 10;
		exit.nextRoom = 3;
		WaitInteractive();

		Fire<ActionLevelTransition>(ACTION_TYPE.PLAYER_ENTER);
		Assert.True(main.levelTransitioning);
		Assert.True(Engine.RunUntil(() => Loaded("10"), 20));
		Assert.True(level == null);
		// While NonInteractive is true, SaveGame writes nothing to slot 0; one step later it is
		// false and the save lands.
		Assert.True(main.NonInteractive());
		main.SaveGame();
		Assert.False(SaveGameMaster.SaveGameExists("Profile 1", 0));
		Assert.Equal(9, main.GetCurrentLevel());
		Assert.Equal(3, main.GetCurrentRoom());
		Assert.Equal(8, main.GetLastLevel());
		Assert.Equal(-1, main.GetLastRoom());

		Engine.Step();
		Assert.False(main.NonInteractive());
		main.SaveGame();
		Assert.True(SaveGameMaster.SaveGameExists("Profile 1", 0));

		// Entering room 10_03 clears levelTransitioning and marks RoomVisited_9_3.
		Level<SceneLevel_10_library>("10_03");
		WaitInteractive();
		Assert.Equal("10_03", ManagerGame.instance.GetSceneName());
		Assert.False(main.levelTransitioning);
		Assert.Equal("1", main.Get("RoomVisited_9_3"));
		TestHost.NoExceptions();
	}

	[Fact]
	public void TheMuseumsGetEvidenceGrantsItsRewardsAfterTheConversation()
	{
		Play(8, 1);
		GameObject level = Level<SceneLevel_09_museum>("09_01");
		Action<ActionRunSceneScript>(level, "09_01", ACTION_TYPE.STAND_ACTION1).scriptName = "GetEvidence";
		GameObject evidence = TestHost.Inactive("EvidenceMuseum", level.transform.Find("09_01"));
		evidence.tag = "ObjectGame";
		ObjectGameInventory item = evidence.AddComponent<ObjectGameInventory>();
		item.objectGameType = OBJECT_GAME_TYPE.INVENTORY;
		item.uniqueName = "EvidenceMuseum";
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_MUSEUM_EVIDENCE);
		TestHost.Sounds("sfx_give_take_swish");
		WaitInteractive();

		Fire<ActionRunSceneScript>(ACTION_TYPE.STAND_ACTION1);
		ActionBase action = (ActionBase)Object.FindObjectOfType(typeof(ActionRunSceneScript));
		Assert.True(action.ActionRunning());
		Assert.True(Engine.RunUntil(() => ScriptMenuGame.instance.conversationRunning, 50));
		// Mid-conversation only the quest key is set; the inventory reward waits for the
		// conversation to end.
		Assert.Equal("1", main.Get("QUESTMAIN_14"));
		Assert.Null(main.Get("INVENTORY_45"));
		Assert.True(Engine.RunUntil(() => !action.ActionRunning(), 100));

		Assert.False(ScriptMenuGame.instance.conversationRunning);
		Assert.Equal("2", main.Get("QUESTMAIN_14"));
		Assert.Equal("1", main.Get("QUESTMAIN_19"));
		Assert.Equal("1", main.Get("INVENTORY_45"));
		Assert.Equal("1", main.Get("EVIDENCE_5"));
		// The evidence object's own state key is set to OFF.
		Assert.Equal("OFF", main.Get("INVENTORY_ITEM_STATEEvidenceMuseum"));
	}

	[Fact]
	public void AnUnknownSceneScriptLogsItsError()
	{
		Play(8, 1);
		GameObject level = Level<SceneLevel_09_museum>("09_01");
		// A name no scene script has, so RunSceneScript logs the error below.
		Action<ActionRunSceneScript>(level, "09_01", ACTION_TYPE.STAND_ACTION1).scriptName = "GetEvidense";
		WaitInteractive();

		Fire<ActionRunSceneScript>(ACTION_TYPE.STAND_ACTION1);

		Assert.Contains("ActionRunSceneScript tried to run non-existant script GetEvidense in ScriptMain.RunSceneScript", Engine.Log);
	}

	// A thing of the room's that the level script finds by tag and name.
	static T Tagged<T>(GameObject level, string room, string tag, string name) where T : Component
	{
		// Made inactive like the other room objects, with the tag and name the level script
		// searches for.
		GameObject go = TestHost.Inactive(name, level.transform.Find(room));
		go.tag = tag;
		return go.AddComponent<T>();
	}

	[Fact]
	public void TheApartmentsRunCreditsOpensThePostGameAndLoadsTheCreditsLevelWithSavingOn()
	{
		Play(2, 2);
		GameObject level = Level<SceneLevel_03_apartment>("03_02");
		Action<ActionRunSceneScript>(level, "03_02", ACTION_TYPE.STAND_ACTION1).scriptName = "RunCredits";
		WaitInteractive();

		Fire<ActionRunSceneScript>(ACTION_TYPE.STAND_ACTION1);
		// These globals and the TV unlock are in place at once; the load of scene 10 follows
		// within 20 steps.
		Assert.Equal("1", main.Get("PostGame"));
		Assert.Equal("1", main.Get("DoEndGameCredits"));
		Assert.True(ScriptShopItems.ItemUnlocked(ScriptShopItems.SHOP_ITEM.TV));
		Assert.True(Engine.RunUntil(() => Loaded("10"), 20));

		// The credits level is index 9, room 50, with 11 as last level, and saving is open again
		// once it loads.
		Assert.Equal(9, main.GetCurrentLevel());
		Assert.Equal(50, main.GetCurrentRoom());
		Assert.Equal(11, main.GetLastLevel());
		Assert.False(main.NonInteractive());
		main.SaveGame();
		Assert.True(SaveGameMaster.SaveGameExists("Profile 1", 0));
		TestHost.NoExceptions();
	}

	// Every level's GotoWarpLevel, here from the museum, then the warp room with its entrance door,
	// which the warp turns on once the room is in.
	void WarpLevel(string script)
	{
		Play(8, 1);
		GameObject museum = Level<SceneLevel_09_museum>("09_01");
		Action<ActionRunSceneScript>(museum, "09_01", ACTION_TYPE.STAND_ACTION1).scriptName = "GotoWarpLevel";
		WaitInteractive();
		Fire<ActionRunSceneScript>(ACTION_TYPE.STAND_ACTION1);
		// GotoWarpLevel requests scene 90 and sets the current level to 13.
		Assert.True(Engine.RunUntil(() => Loaded("90"), 20));
		Assert.Equal(13, main.GetCurrentLevel());

		GameObject level = Level<SceneLevel_90_warp>("90_01");
		Action<ActionRunSceneScript>(level, "90_01", ACTION_TYPE.STAND_ACTION1).scriptName = script;
		// The entrance door, tagged ObjectGame with its lock variable; once the room is in, it
		// must reach CLOSED within 10 steps.
		ObjectGameHandScannerDoor door = Tagged<ObjectGameHandScannerDoor>(level, "90_01", "ObjectGame", "ObjectGameHandScannerDoorEntrance");
		door.objectGameType = OBJECT_GAME_TYPE.HAND_SCANNER_DOOR;
		door.lockVariable = "90_EntranceUnlocked";
		TestHost.Sounds("sfx_scanner_door_activate");
		WaitInteractive();
		Assert.Equal("90_01", ManagerGame.instance.GetSceneName());
		door = (ObjectGameHandScannerDoor)Object.FindObjectOfType(typeof(ObjectGameHandScannerDoor));
		Assert.True(Engine.RunUntil(() => door.GetCurrentState() == (int)ObjectGameHandScannerDoor.STATE.CLOSED, 10));
	}

	[Fact]
	public void TheWarpsPostGameAdvanceCompletesTheStoryAndLandsInTheApartment()
	{
		WarpLevel("AdvancePostGame");

		Fire<ActionRunSceneScript>(ACTION_TYPE.STAND_ACTION1);
		Assert.Equal("1", main.Get("RoomComplete_0_1"));
		Assert.Equal("1", main.Get("RoomComplete_11_26"));
		Assert.Equal("1", main.Get("RoomVisited_2_1"));
		Assert.Null(main.Get("RoomComplete_2_1"));
		Assert.True(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE_IN_THRONE_ROOM));
		Assert.True(ScriptInventory.HasInventory(ScriptInventory.INVENTORY.LUPINE_TWINE_AMULET));
		Assert.True(ScriptComic.HasComicPiece(ScriptComic.COMIC.COMIC_13, 0));
		Assert.Equal("1", main.Get("PostGame"));
		Assert.Equal("1", main.Get("DoEndGameCredits"));
		// GotoNextLevel((int)LEVEL.HOME, 1): index 2, the apartment, whose room 03_01 ends the credits.
		Assert.True(Engine.RunUntil(() => Loaded("03"), 20));
		Assert.Equal(2, main.GetCurrentLevel());
		Assert.Equal(1, main.GetCurrentRoom());

		TestHost.NoExceptions();
	}

	[Fact]
	public void EnteringTheApartmentDuringTheEndCreditsFinishesThem()
	{
		// Set before Play, so room 03_01 finds the end credits under way as it is entered.
		main.Set("DoEndGameCredits", "1");
		Play(2, 1);
		GameObject level = Level<SceneLevel_03_apartment>("03_01");
		foreach (string name in new[] { "ObjectNPCRuby", "ObjectNPCRubyDoll" })
		{
			// The two NPCs, tagged ObjectNPC under these names, each with its own movement and the
			// shared probe.
			ObjectNPC npc = Tagged<ObjectNPC>(level, "03_01", "ObjectNPC", name);
			npc.movement = TestHost.Inactive("Movement", npc.transform).AddComponent<MovementTile>();
			npc.colliderObject = probe;
			npc.spriteName = "LucasSprite";
		}
		WaitInteractive();
		// Entering starts a conversation within 20 steps, with the manager in CUTSCENE and the
		// game non-interactive.
		Assert.True(Engine.RunUntil(() => ScriptMenuGame.instance.conversationRunning, 20));
		Assert.Equal(ManagerGame.MODE.CUTSCENE, ManagerGame.instance.GetMode());
		Assert.True(main.NonInteractive());
		// Once the credits set DoEndGameCredits to "0", FirstTimeWatchedCredits is 1 and control
		// returns.
		Assert.True(Engine.RunUntil(() => main.Get("DoEndGameCredits") == "0", 100));

		Assert.Equal("1", main.Get("FirstTimeWatchedCredits"));
		Assert.Equal(ManagerGame.MODE.INTERACTIVE, ManagerGame.instance.GetMode());
		Assert.False(main.NonInteractive());
		TestHost.NoExceptions();
	}

	[Fact]
	public void ClearAllAchievementsWithSteamNotRunningResetsTheStats()
	{
		WarpLevel("ClearAllAchievements");
		// The achievement is set while the hook is initialised; the flag is cleared before the
		// script runs.
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.SNEAKY_THIEF);
		Assert.True(SteamLinkHook.SH.HasAchievement("SNEAKY_THIEF"));
		SteamLinkHook.initialised = false;

		Fire<ActionRunSceneScript>(ACTION_TYPE.STAND_ACTION1);
		Engine.Step();

		// One step later the achievement is gone and the action has finished.
		Assert.False(SteamLinkHook.SH.HasAchievement("SNEAKY_THIEF"));
		Assert.False(((ActionBase)Object.FindObjectOfType(typeof(ActionRunSceneScript))).ActionRunning());
		TestHost.NoExceptions();
	}
}
