using UnityEngine;
using Xunit;

// Each family of Action* classes on the object it works, as a level scene joins them: the player
// (at 0,0) walks or turns to the object, presses Fire1 (Action1) and the trigger's actions run.
[Collection("Engine")]
public class ActionFamilyTests : System.IDisposable
{
	GridLevel g;

	public void Dispose()
	{
		SteamLinkHook.initialised = false;
	}

	static Vector3 At(float x, float y)
	{
		return new Vector3(x, y, 0);
	}

	// An object below the player with a trigger on its tile; the player turns to it.
	T Below<T>(OBJECT_GAME_TYPE type, out TriggerObjectPlayer trigger) where T : ObjectGame
	{
		T game = g.Game<T>(type.ToString(), type, 0, -1);
		game.blocking = true;
		trigger = g.PlayerTrigger("Trigger" + type, 0, -1);
		return game;
	}

	void FaceDownAndPress()
	{
		g.Enter();
		TestHost.Walk("Vertical", -1, 5);
		Assert.Equal(At(0, 0), g.player.transform.position);
		Engine.Press("Fire1");
		Engine.Step();
	}

	// Entering a tile adds a quest; every entry counts, and the second completes it.
	[Fact]
	public void QuestActionsAddAndCompleteAQuestAfterACountedNumberOfEntries()
	{
		g = new GridLevel();
		g.Floor(0, 0, 1, 0);
		ActionAddQuest add = g.Act<ActionAddQuest>(g.PlayerTrigger("TriggerQuest", 1, 0), ACTION_TYPE.PLAYER_ENTER);
		add.questMain = ScriptQuestlog.QUESTMAIN.HEAD_HOME;
		ActionCounter counter = g.Next<ActionCounter>(add);
		counter.triggerCount = 2;
		g.Next<ActionCompleteQuest>(counter).questMain = ScriptQuestlog.QUESTMAIN.HEAD_HOME;
		g.Enter();

		TestHost.Walk("Horizontal", 1);
		Assert.True(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.HEAD_HOME));
		TestHost.Walk("Horizontal", -1);
		TestHost.Walk("Horizontal", 1);
		Assert.True(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.HEAD_HOME));
		TestHost.NoExceptions();
	}

	// A human at a closed one-way door: a locked door takes the long interaction and unlocks, an
	// unlocked one the short one; either opens after it. With no room for the door to swing, the
	// player bumps it and the first-time hint plays after the bump.
	[Theory]
	[InlineData(true, false, PLAYER_STATE.INTERACT_BEGIN)]
	[InlineData(false, false, PLAYER_STATE.INTERACT_SHORT_BEGIN)]
	[InlineData(false, true, PLAYER_STATE.INTERACT_FAIL_BEGIN)]
	public void OneWayDoorOpensAfterThePlayersInteractionOrHintsWhenBlocked(bool locked, bool blocked, PLAYER_STATE first)
	{
		g = new GridLevel();
		g.Floor(0, 0, 1, 0);
		g.Tile(1, -2);
		g.Tile(0, -2, blocked);
		TriggerObjectPlayer trigger;
		ObjectGameOneWayDoor door = Below<ObjectGameOneWayDoor>(locked ? OBJECT_GAME_TYPE.ONE_WAY_DOOR_LOCKED : OBJECT_GAME_TYPE.ONE_WAY_DOOR, out trigger);
		g.Act<ActionOneWayDoor>(trigger, ACTION_TYPE.FACE_ACTION1).oneWayDoor = door;
		FaceDownAndPress();
		door = GridLevel.Live<ObjectGameOneWayDoor>(door.name);

		Assert.Equal(first, g.player.currentState);
		Engine.Run(blocked ? 5 : 100);
		Assert.Equal(blocked ? ObjectGameOneWayDoor.STATE.CLOSED : ObjectGameOneWayDoor.STATE.OPEN, door.currentState);
		Assert.False(door.IsLocked());
		Assert.Equal(blocked ? "1" : null, g.main.Get("FirstTimeUsedDoorHumanClosed"));
		Assert.Equal(blocked, g.menu.conversationRunning);
		TestHost.NoExceptions();
	}

	// A closed hand scanner door opens after a human's scan, and also on the hint script that
	// unlocks the room's doors.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HandScannerDoorOpensOnAScanOrOnTheUnlockHint(bool hint)
	{
		g = new GridLevel();
		g.Tile(0, 0);
		TriggerObjectPlayer trigger;
		ObjectGameHandScannerDoor door = Below<ObjectGameHandScannerDoor>(OBJECT_GAME_TYPE.HAND_SCANNER_DOOR, out trigger);
		door.keys = new ScriptInventory.INVENTORY[0];
		g.Act<ActionHandScannerDoor>(trigger, ACTION_TYPE.FACE_ACTION1).handScannerDoor = door;
		g.Enter();
		door = GridLevel.Live<ObjectGameHandScannerDoor>(door.name);
		Assert.Equal(ObjectGameHandScannerDoor.STATE.CLOSED, door.currentState);

		if (hint)
		{
			g.main.StartCoroutine(g.main.RunConversationScript(null, "conv_hint_solve_yes_quipA"));
		}
		else
		{
			TestHost.Walk("Vertical", -1, 5);
			GridLevel.Press("Fire1", 1);
			Assert.Equal(PLAYER_STATE.SCAN_BEGIN, g.player.currentState);
		}
		Engine.Run(20);
		Assert.Equal(ObjectGameHandScannerDoor.STATE.OPENED, door.currentState);
		Assert.False(door.blocking);
		Assert.Equal(PLAYER_STATE.STAND, g.player.currentState);
		TestHost.NoExceptions();
	}

	// A human with the thief kit picks the lock (the long interaction) and the door opens, which
	// saves the scene's unlock, completes the room and grants the upgrade; without the kit the
	// player only bumps it.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LockPickDoorOpensOnlyWithTheThiefKit(bool kit)
	{
		g = new GridLevel();
		g.Tile(0, 0);
		if (kit) g.main.Set("INVENTORY_" + (int)ScriptInventory.INVENTORY.PRO_THIEF_KIT, "1");
		TriggerObjectPlayer trigger;
		ObjectGameLockPickDoor door = Below<ObjectGameLockPickDoor>(OBJECT_GAME_TYPE.LOCK_PICK_DOOR, out trigger);
		g.Act<ActionLockPickDoor>(trigger, ACTION_TYPE.FACE_ACTION1).lockPickDoor = door;
		FaceDownAndPress();
		door = GridLevel.Live<ObjectGameLockPickDoor>(door.name);

		Assert.Equal(kit ? PLAYER_STATE.INTERACT_BEGIN : PLAYER_STATE.INTERACT_FAIL_BEGIN, g.player.currentState);
		Engine.Run(100);
		Assert.Equal(kit ? ObjectGameLockPickDoor.STATE.OPEN : ObjectGameLockPickDoor.STATE.LOCKED, door.currentState);
		Assert.Equal(!kit, door.blocking);
		Assert.Equal(kit ? "1" : null, g.main.Get("01_01_LOCKPICKDOOR_UNLOCKED"));
		Assert.Equal(kit ? "1" : null, g.main.Get("RoomComplete_0_1"));
		Assert.Equal(kit, ScriptAchievement.HasAchievement(ScriptAchievement.ACHIEVEMENT.ESSENTIAL_UPGRADE));
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());
		TestHost.NoExceptions();
	}

	// A human facing a safe's front cracks it: the dial, the lever (the safe opens and counts as
	// cracked), then the reach that loots it and adds its treasure.
	[Fact]
	public void SafeIsCrackedOpenedAndLooted()
	{
		g = new GridLevel();
		g.Tile(0, 0);
		TriggerObjectPlayer trigger;
		ObjectGameSafe safe = Below<ObjectGameSafe>(OBJECT_GAME_TYPE.SAFE, out trigger);
		safe.direction = DIRECTION.UP;
		safe.lootItem = "Safe_01_01";
		g.Act<ActionSafe>(trigger, ACTION_TYPE.FACE_ACTION1).safe = safe;
		FaceDownAndPress();
		safe = GridLevel.Live<ObjectGameSafe>(safe.name);

		Assert.Equal(PLAYER_STATE.INTERACT_BEGIN, g.player.currentState);
		Assert.True(Engine.RunUntil(() => g.player.currentState == PLAYER_STATE.INTERACT_MID, 30));
		Assert.Equal(ObjectGameSafe.STATE.CLOSED, safe.currentState);
		Assert.True(Engine.RunUntil(() => safe.currentState == ObjectGameSafe.STATE.OPEN, 100));
		Assert.Equal("1", g.main.Get("SafesCracked"));
		Assert.False(safe.IsLooted());
		Engine.Run(10);
		Assert.True(safe.IsLooted());
		Assert.Equal("1", g.main.Get("Safe_01_01_LOOTED"));
		Assert.Equal("20", g.main.Get("TreasureCount"));
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());
		TestHost.NoExceptions();
	}

	// The wolf's swipe at a junk pile tears it down (the tile opens) and breaks the objects of an
	// ActionBreakObject, which saves that they are broken.
	[Fact]
	public void WolfSwipeTearsDownAJunkPileAndBreaksObjects()
	{
		g = new GridLevel(form: PLAYER_FORM.WOLF);
		g.Floor(0, -1, 0, 0);
		TriggerObjectPlayer trigger;
		ObjectGameJunkPile pile = Below<ObjectGameJunkPile>(OBJECT_GAME_TYPE.JUNK_PILE, out trigger);
		g.Act<ActionJunkPile>(trigger, ACTION_TYPE.FACE_ACTION1).junkPile = pile;
		ActionBreakObject breaking = g.Act<ActionBreakObject>(trigger, ACTION_TYPE.FACE_ACTION1);
		breaking.breakObjects = new GameObject[] { g.Put("Vase", 1, -1) };
		breaking.breakObjectName = "Vase_01";
		breaking.emitters = new ParticleEmitter[0];
		FaceDownAndPress();
		pile = GridLevel.Live<ObjectGameJunkPile>(pile.name);
		GameObject vase = GameObject.Find("Vase");

		Assert.Equal(PLAYER_STATE.SWIPE_BEGIN, g.player.currentState);
		Engine.Run(5);
		Assert.Equal(ObjectGameJunkPile.STATE.DESTROYED, pile.currentState);
		Assert.False(pile.gameObject.active);
		Assert.Equal(At(0, -20), vase.transform.position);
		Assert.Equal("1", g.main.Get("BREAK_OBJECT_Vase_01"));
		TestHost.Walk("Vertical", -1);
		Assert.Equal(At(0, -1), g.player.transform.position);
		TestHost.NoExceptions();
	}

	// The wolf digs a mound up: the hidden item comes out on the mound's tile and the mound goes.
	// Picking the item up (the level script's PlayerGetInventory) turns it off for good.
	[Fact]
	public void DiggingAMoundRevealsItsItemAndPickingItUpTurnsItOff()
	{
		g = new GridLevel(form: PLAYER_FORM.WOLF, levelScript: typeof(SceneLevel));
		g.Floor(0, 0, 1, 0);
		ObjectGameDirtMound mound = g.Game<ObjectGameDirtMound>("DirtMound", OBJECT_GAME_TYPE.DIRT_MOUND, 1, 0);
		ObjectGameInventory item = g.Game<ObjectGameInventory>("Keycard", OBJECT_GAME_TYPE.INVENTORY, 3, 3);
		mound.hideObject = item;
		g.Act<ActionDirtMound>(g.PlayerTrigger("TriggerMound", 1, 0), ACTION_TYPE.STAND_ACTION1).dirtMound = mound;
		g.Enter();
		mound = GridLevel.Live<ObjectGameDirtMound>("DirtMound");
		item = GridLevel.Live<ObjectGameInventory>("Keycard");
		Assert.Equal(At(0, -20), item.transform.position);

		TestHost.Walk("Horizontal", 1);
		GridLevel.Press("Fire1", 1);
		Assert.Equal(PLAYER_STATE.DIG, g.player.currentState);
		Engine.Run(5);
		Assert.Equal(At(1, 0), item.transform.position);
		Assert.Equal(ObjectGameDirtMound.STATE.OFF, mound.currentState);
		Assert.Equal(At(0, -20), mound.transform.position);
		Assert.Equal("ON", g.main.Get("INVENTORY_ITEM_STATEKeycard1"));

		g.level.GetComponent<SceneLevel>().StartCoroutine(g.level.GetComponent<SceneLevel>().PlayerGetInventory(item));
		Assert.Equal(PLAYER_STATE.INTERACT_SHORT_BEGIN, g.player.currentState);
		Engine.Run(5);
		Assert.Equal(ObjectGameInventory.STATE.OFF, item.currentState);
		Assert.Equal("OFF", g.main.Get("INVENTORY_ITEM_STATEKeycard1"));
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());
		TestHost.NoExceptions();
	}

	// Stepping on an up pressure switch presses it and toggles its bridges; stepping off toggles
	// them back. The next switch does the same for laser bars, which stop blocking when off.
	[Fact]
	public void PressureSwitchesToggleBridgesAndLaserBarsWhileTheyAreStoodOn()
	{
		g = new GridLevel();
		g.Floor(0, 0, 2, 0);
		ObjectGamePressureSwitch[] switches = new ObjectGamePressureSwitch[2];
		for (int i = 0; i < 2; i++) switches[i] = g.Game<ObjectGamePressureSwitch>("Switch" + i, OBJECT_GAME_TYPE.PRESSURE_SWITCH, i + 1, 0);
		ObjectGameBridge bridge = g.Game<ObjectGameBridge>("Bridge", OBJECT_GAME_TYPE.BRIDGE, 1, 2);
		ObjectGameLaserBar laser = g.Game<ObjectGameLaserBar>("Laser", OBJECT_GAME_TYPE.LASER_BAR, 2, 2);
		laser.piece = ObjectGameLaserBar.PIECE.LASERBAR03;
		ActionToggleBridges bridges = g.Act<ActionToggleBridges>(g.PlayerTrigger("Trigger0", 1, 0), ACTION_TYPE.PLAYER_ENTER, ACTION_TYPE.PLAYER_EXIT);
		bridges.pressureSwitch = switches[0];
		bridges.bridges = new ObjectGameBridge[] { bridge };
		ActionToggleLaserBars lasers = g.Act<ActionToggleLaserBars>(g.PlayerTrigger("Trigger1", 2, 0), ACTION_TYPE.PLAYER_ENTER, ACTION_TYPE.PLAYER_EXIT);
		lasers.pressureSwitch = switches[1];
		lasers.laserBars = new ObjectGameLaserBar[] { laser };
		g.Enter();
		for (int i = 0; i < 2; i++) switches[i] = GridLevel.Live<ObjectGamePressureSwitch>("Switch" + i);
		bridge = GridLevel.Live<ObjectGameBridge>("Bridge");
		laser = GridLevel.Live<ObjectGameLaserBar>("Laser");
		Assert.True(laser.blocking);

		TestHost.Walk("Horizontal", 1);
		Assert.Equal(ObjectGamePressureSwitch.STATE.DOWN, switches[0].currentState);
		Assert.Equal(ObjectGameBridge.STATE.OFF, bridge.currentState);
		Assert.False(bridge.gameObject.active);

		TestHost.Walk("Horizontal", 1);
		Assert.Equal(ObjectGamePressureSwitch.STATE.UP, switches[0].currentState);
		Assert.Equal(ObjectGameBridge.STATE.ON, bridge.currentState);
		Assert.True(bridge.gameObject.active);
		Assert.Equal(ObjectGamePressureSwitch.STATE.DOWN, switches[1].currentState);
		Assert.Equal(ObjectGameLaserBar.STATE.OFF, laser.currentState);
		Assert.False(laser.blocking);
		TestHost.NoExceptions();
	}

	// Action1 at an active control panel: the human plays the control animation, then the panel
	// and its bridges flip, and the chained actions flip laser bars, split mirrors and the panels
	// the panel controls. A wolf only shakes its head and gets the one-time hint.
	[Theory]
	[InlineData(PLAYER_FORM.HUMAN)]
	[InlineData(PLAYER_FORM.WOLF)]
	public void ControlPanelFlipsWhatItControlsAfterTheHumansControlAnimation(PLAYER_FORM form)
	{
		g = new GridLevel(form: form);
		g.Tile(0, 0);
		TriggerObjectPlayer trigger;
		ObjectGameControlPanel panel = Below<ObjectGameControlPanel>(OBJECT_GAME_TYPE.CONTROL_PANEL, out trigger);
		panel.currentState = ObjectGameControlPanel.STATE.ACTIVE;
		ObjectGameControlPanel other = g.Game<ObjectGameControlPanel>("OtherPanel", OBJECT_GAME_TYPE.CONTROL_PANEL, 3, 0);
		other.currentState = ObjectGameControlPanel.STATE.ACTIVE;
		ActionToggleBridges bridges = g.Act<ActionToggleBridges>(trigger, ACTION_TYPE.FACE_ACTION1);
		bridges.controlPanel = panel;
		bridges.bridges = new ObjectGameBridge[] { g.Game<ObjectGameBridge>("Bridge", OBJECT_GAME_TYPE.BRIDGE, 1, 2) };
		bridges.wolfConversation = "conv_wolf_controlpanel";
		g.Next<ActionToggleLaserBars>(bridges).laserBars = new ObjectGameLaserBar[] { g.Game<ObjectGameLaserBar>("Laser", OBJECT_GAME_TYPE.LASER_BAR, 2, 2) };
		g.Next<ActionToggleSplitMirror>(bridges).splitMirrors = new ObjectGameSplitMirror[] { g.Game<ObjectGameSplitMirror>("Mirror", OBJECT_GAME_TYPE.SPLIT_MIRROR, 3, 2) };
		ActionToggleControlPanels panels = g.Next<ActionToggleControlPanels>(bridges);
		panels.type = ActionToggleControlPanels.TYPE.ACTIVE_INACTIVE;
		panels.controlPanelChildren = new ObjectGameControlPanel[] { other };
		FaceDownAndPress();
		panel = GridLevel.Live<ObjectGameControlPanel>(panel.name);
		ObjectGameBridge bridge = GridLevel.Live<ObjectGameBridge>("Bridge");
		ObjectGameLaserBar laser = GridLevel.Live<ObjectGameLaserBar>("Laser");
		ObjectGameSplitMirror mirror = GridLevel.Live<ObjectGameSplitMirror>("Mirror");
		other = GridLevel.Live<ObjectGameControlPanel>("OtherPanel");

		bool human = form == PLAYER_FORM.HUMAN;
		Assert.Equal(human ? PLAYER_STATE.INTERACT_CONTROL_BEGIN : PLAYER_STATE.HEADSHAKE, g.player.currentState);
		Assert.False(panel.panelOn);
		Engine.Run(5);
		Assert.Equal(human, panel.panelOn);
		Assert.Equal(human ? ObjectGameBridge.STATE.OFF : ObjectGameBridge.STATE.ON, bridge.currentState);
		Assert.Equal(human ? ObjectGameLaserBar.STATE.OFF : ObjectGameLaserBar.STATE.ON, laser.currentState);
		Assert.Equal(human ? ObjectGameSplitMirror.STATE.DISAPPEARED : ObjectGameSplitMirror.STATE.APPEARED, mirror.currentState);
		Assert.Equal(human ? ObjectGameControlPanel.STATE.INACTIVE : ObjectGameControlPanel.STATE.ACTIVE, other.currentState);
		Assert.Equal(human ? null : "1", g.main.Get("FirstTimeWolfControlPanel"));
		Assert.Equal(!human, g.menu.conversationRunning);
		TestHost.NoExceptions();
	}

	// The wolf pushes a battery into its slot: the battery charges and stops moving, and the slot
	// powers its hand scanner door, which was dead without it.
	[Fact]
	public void ABatteryPushedIntoItsSlotChargesAndPowersTheDoor()
	{
		g = new GridLevel(form: PLAYER_FORM.WOLF);
		g.Floor(0, 0, 3, 0);
		g.Game<ObjectGameBattery>("Battery", OBJECT_GAME_TYPE.BATTERY, 1, 0);
		ObjectGameBatterySlot slot = g.Game<ObjectGameBatterySlot>("Slot", OBJECT_GAME_TYPE.BATTERY_SLOT, 2, 0);
		ObjectGameHandScannerDoor door = g.Game<ObjectGameHandScannerDoor>("Door", OBJECT_GAME_TYPE.HAND_SCANNER_DOOR, 2, 2);
		door.keys = new ScriptInventory.INVENTORY[0];
		slot.handScannerDoor = door;
		GameObject go = g.Put("TriggerSlot", 2, 0);
		go.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
		TriggerObjectGame trigger = go.AddComponent<TriggerObjectGame>();
		trigger.objectGameTypes = new OBJECT_GAME_TYPE[] { OBJECT_GAME_TYPE.BATTERY };
		g.Act<ActionBatterySlotEnter>(trigger, ACTION_TYPE.OBJECT_GAME_ENTER).batterySlot = slot;
		g.Enter();
		ObjectGameBattery battery = GridLevel.Live<ObjectGameBattery>("Battery");
		slot = GridLevel.Live<ObjectGameBatterySlot>("Slot");
		door = GridLevel.Live<ObjectGameHandScannerDoor>("Door");
		Assert.Equal(ObjectGameHandScannerDoor.STATE.INACTIVE, door.currentState);
		// Switching the trigger off and on with its tile empty fires nothing.
		trigger = GridLevel.Live<TriggerObjectGame>("TriggerSlot");
		trigger.SetEnabled(false);
		trigger.SetEnabled(true);

		Engine.Hold("Fire2", true);
		TestHost.Walk("Horizontal", 1);
		Engine.Hold("Fire2", false);
		Engine.Run(5);
		Assert.Equal(At(2, 0), battery.transform.position);
		Assert.Equal(ObjectGameBattery.STATE.CHARGED, battery.currentState);
		Assert.False(battery.pushable);
		Assert.Equal(ObjectGameBatterySlot.STATE.BATTERY, slot.currentState);
		Assert.Equal(ObjectGameHandScannerDoor.STATE.CLOSED, door.currentState);
		Assert.True(door.GetPowerdByBattery());
		TestHost.NoExceptions();
	}

	// Leaving the museum the first time (room 02_03), the level script talks, hands over the
	// quests and starts the room's "leave room" tutorial timer, which keeps the default NONE type
	// that only a script call passes. When it runs out its next action shows the info dialog,
	// which goes once the player moves.
	[Fact]
	public void TheLeaveRoomTimerShowsItsInfoDialogUntilThePlayerMoves()
	{
		g = new GridLevel(1, 3, PLAYER_FORM.HUMAN, typeof(SceneLevel_02_citysquare), "info_leave_title\tLeave", "info_leave_body\tWalk to the exit.");
		g.Floor(0, 0, 1, 0);
		ActionTimer timer = g.Put("TutorialActionLeaveRoomTimer", 0, 10).AddComponent<ActionTimer>();
		timer.nextActions = new ActionBase[0];
		timer.secondsTimeout = 1;
		ActionDisplayInfoDialog dialog = g.Next<ActionDisplayInfoDialog>(timer);
		dialog.dialogTitle = "info_leave_title";
		dialog.dialogBody = "info_leave_body";
		dialog.dismissMethods = new ActionDisplayInfoDialog.DISMISS_METHOD[] { ActionDisplayInfoDialog.DISMISS_METHOD.PLAYER_MOVEMENT };
		g.Enter();
		timer = GridLevel.Live<ActionTimer>("TutorialActionLeaveRoomTimer");
		dialog = GridLevel.Live<ActionDisplayInfoDialog>("ActionDisplayInfoDialog");
		SpriteText title = GameObject.Find("TextUIDynamic_Title").GetComponent<SpriteText>();

		Assert.True(Engine.RunUntil(() => timer.ActionRunning(), 100));
		Assert.True(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.GET_OUT_MUSEUM));
		Assert.True(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.HEAD_HOME));
		Engine.Run(45);
		Assert.True(timer.ActionRunning());
		Assert.NotEqual("Leave", title.Text);
		Assert.True(Engine.RunUntil(() => dialog.ActionRunning(), 10));
		Engine.Step();
		Assert.Equal("Leave", title.Text);
		Assert.Equal("Walk to the exit.", GameObject.Find("TextUIDynamic_Body").GetComponent<SpriteText>().Text);

		Engine.Run(60);
		Assert.True(dialog.ActionRunning());
		TestHost.Walk("Horizontal", 1, 5);
		Assert.False(dialog.ActionRunning());
		TestHost.NoExceptions();
	}

	// Entering the jukebox tile switches the music; Action1 there toggles the SID versions of the
	// level music (with the control animation) and back.
	[Fact]
	public void MusicAndSidToggles()
	{
		g = new GridLevel();
		g.Floor(0, 0, 1, 0);
		TriggerObjectPlayer trigger = g.PlayerTrigger("TriggerJukebox", 1, 0);
		g.Act<ActionSwitchMusic>(trigger, ACTION_TYPE.PLAYER_ENTER).music = "boss";
		g.Act<ActionToggleSID>(trigger, ACTION_TYPE.STAND_ACTION1);
		g.Enter();
		Assert.Equal("break_in", g.main.managerAudio.GetCurrentMusic());

		TestHost.Walk("Horizontal", 1);
		Assert.Equal("boss", g.main.managerAudio.GetCurrentMusic());
		GridLevel.Press("Fire1", 1);
		Assert.Equal(PLAYER_STATE.INTERACT_CONTROL_BEGIN, g.player.currentState);
		Assert.Equal("1", g.main.Get("UseSidMusic"));
		Assert.Equal("sid_break_in", g.main.managerAudio.GetCurrentMusic());
		Assert.True(ScriptAchievement.HasAchievement(ScriptAchievement.ACHIEVEMENT.WITH_TIMES));
		Engine.Run(10);
		GridLevel.Press("Fire1", 1);
		Assert.Equal("0", g.main.Get("UseSidMusic"));
		Assert.Equal("break_in", g.main.managerAudio.GetCurrentMusic());
		TestHost.NoExceptions();
	}
}
