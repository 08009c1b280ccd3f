using UnityEngine;
using Xunit;

// The player on the level grid (pushing, water, form, mirror, window, dive), the triggers, health
// and the NPCs, as a level scene joins them (GridLevel in TestHost.cs builds the scene; each test
// fills its room).
[Collection("Engine")]
public class GridTests : System.IDisposable
{
	public void Dispose()
	{
		SteamLinkHook.initialised = false;
	}

	static Vector3 At(float x, float y)
	{
		return new Vector3(x, y, 0);
	}

	[Fact]
	public void WolfPushesACrateWithAction2HeldAndPullsItBack()
	{
		GridLevel g = new GridLevel(form: PLAYER_FORM.WOLF);
		g.Floor(-2, 0, 3, 0);
		g.Game<ObjectGame>("Crate", OBJECT_GAME_TYPE.CRATE, 1, 0);
		g.Enter();
		ObjectGame crate = GridLevel.Live<ObjectGame>("Crate");

		Engine.Hold("Fire2", true);
		TestHost.Walk("Horizontal", 1);
		Assert.Equal(At(1, 0), g.player.transform.position);
		Assert.Equal(At(2, 0), crate.transform.position);
		Assert.Equal("1", g.main.Get("FirstMovedObject"));

		TestHost.Walk("Horizontal", -1, 40);
		Engine.Hold("Fire2", false);
		Engine.Run(5);
		Assert.Equal(At(0, 0), g.player.transform.position);
		Assert.Equal(At(1, 0), crate.transform.position);
		Assert.Equal(PLAYER_STATE.STAND, g.player.currentState);
		TestHost.NoExceptions();
	}

	// The harmless mistake the code checks: a human holding Action2 into a crate only plays the
	// failed push and stays put, and so does the crate.
	[Fact]
	public void HumanPushingACrateFailsWithoutMovingIt()
	{
		GridLevel g = new GridLevel();
		g.Floor(0, 0, 3, 0);
		g.Game<ObjectGame>("Crate", OBJECT_GAME_TYPE.CRATE, 1, 0);
		g.Enter();

		Engine.Hold("Fire2", true);
		Engine.SetAxis("Horizontal", 1);
		Engine.Run(30);
		Assert.Equal(At(0, 0), g.player.transform.position);
		Assert.Equal(At(1, 0), GridLevel.Live<ObjectGame>("Crate").transform.position);
		Assert.Equal(DIRECTION.RIGHT, g.player.currentDirection);
		Assert.True(g.player.pushFailing);
		Assert.Null(g.main.Get("FirstMovedObject"));
		TestHost.NoExceptions();
	}

	[Theory]
	[InlineData(PLAYER_FORM.HUMAN)]
	[InlineData(PLAYER_FORM.WOLF)]
	public void OnlyTheHumanSwimsIntoWater(PLAYER_FORM form)
	{
		GridLevel g = new GridLevel(form: form, levelScript: typeof(SceneLevel_01_breakin));
		g.Tile(0, 0);
		g.Tile(1, 0, false, TILE_TYPE.WATER05);
		g.Enter();

		// The wolf turns at the water and level 01 plays its water tutorial once.
		bool human = form == PLAYER_FORM.HUMAN;
		TestHost.Walk("Horizontal", 1, 5);
		Assert.Equal(!human, g.menu.conversationRunning);
		Engine.Run(60);
		Assert.Equal(At(human ? 1 : 0, 0), g.player.transform.position);
		Assert.Equal(human, g.player.swimming);
		Assert.Equal(human ? ObjectPlayer.swimSpeed : ObjectPlayer.wolfSpeed, g.player.movement.speed);
		Assert.Equal(human ? null : "1", g.main.Get("01_WaterTutorialWolf"));
		TestHost.NoExceptions();
	}

	// Standing in moonlight, Action1 changes the form unless the amulet is gone or the moonlight
	// has been switched off; the change cancels a transform hint timer, and the action finishes
	// (its next action runs) when it ends.
	[Theory]
	[InlineData(false, false)]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void MoonlightChangesTheFormWhereAllowed(bool noAmulet, bool moonlightOff)
	{
		GridLevel g = new GridLevel();
		if (noAmulet) g.main.Set("NoAmulet", "1");
		g.Floor(0, 0, 1, 0);
		ObjectGameMoonlight moonlight = g.Game<ObjectGameMoonlight>("Moonlight", OBJECT_GAME_TYPE.MOONLIGHT_INSIDE, 1, 0);
		if (moonlightOff) g.Act<ActionToggleMoonlight>(g.LoadTrigger(), ACTION_TYPE.LOAD).moonlights = new ObjectGameMoonlight[] { moonlight };
		TriggerObjectPlayer trigger = g.PlayerTrigger("TriggerMoonlight", 1, 0);
		ActionTransform transform = g.Act<ActionTransform>(trigger, ACTION_TYPE.STAND_ACTION1);
		transform.objectGameMoonlight = moonlight;
		ActionSetVariable done = g.Next<ActionSetVariable>(transform);
		done.variable = "Transformed";
		done.value = "1";
		ActionTimer timer = g.Act<ActionTimer>(trigger, ACTION_TYPE.STAND_ACTION1);
		timer.timerType = ActionTimer.TIMER_TYPE.PLAYER_TRANSFORM;
		timer.secondsTimeout = 1;
		ActionSetVariable hint = g.Next<ActionSetVariable>(timer);
		hint.variable = "TransformHint";
		hint.value = "1";
		g.Enter();

		TestHost.Walk("Horizontal", 1);
		GridLevel.Press("Fire1", 100);
		bool refused = noAmulet || moonlightOff;
		Assert.Equal(moonlightOff ? ObjectGameMoonlight.STATE.INACTIVE : ObjectGameMoonlight.STATE.ON, GridLevel.Live<ObjectGameMoonlight>("Moonlight").currentState);
		PLAYER_FORM form = refused ? PLAYER_FORM.HUMAN : PLAYER_FORM.WOLF;
		Assert.Equal(form, g.player.GetForm());
		Assert.Equal(refused ? "HUMAN" : "WOLF", g.main.Get("PLAYER_FORM"));
		Assert.Equal(refused ? null : "1", g.main.Get("Transformed"));
		Assert.Equal(refused ? "1" : null, g.main.Get("TransformHint"));
		Assert.Equal(refused ? ObjectPlayer.humanSpeed : ObjectPlayer.wolfSpeed, g.player.movement.speed);
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());
		TestHost.NoExceptions();
	}

	// Through a split mirror from below: the wolf walks in, comes out above as the human (the
	// mirror remembers that form) and the mirror blocks again.
	[Fact]
	public void WolfWalksThroughASplitMirrorAndComesOutHuman()
	{
		GridLevel g = new GridLevel(form: PLAYER_FORM.WOLF);
		g.Floor(0, 0, 0, 2);
		ObjectGameSplitMirror mirror = g.Game<ObjectGameSplitMirror>("Mirror", OBJECT_GAME_TYPE.SPLIT_MIRROR, 0, 1);
		g.Act<ActionSplitMirror>(g.PlayerTrigger("TriggerMirror", 0, 1), ACTION_TYPE.FACE_ACTION1).mirror = mirror;
		g.Enter();
		mirror = GridLevel.Live<ObjectGameSplitMirror>("Mirror");

		TestHost.Walk("Vertical", 1, 5);
		Assert.Equal(At(0, 0), g.player.transform.position);
		GridLevel.Press("Fire1", 1);
		Assert.Equal(PLAYER_STATE.MIRROR_IN, g.player.currentState);
		Assert.False(mirror.blocking);
		Engine.Run(60);
		Assert.Equal(At(0, 2), g.player.transform.position);
		Assert.Equal(PLAYER_FORM.HUMAN, g.player.GetForm());
		Assert.Equal("1", g.main.Get("InSplitMirror"));
		Assert.Equal(ObjectGameSplitMirror.FORM.HUMAN, mirror.GetForm());
		Assert.True(mirror.blocking);
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());
		TestHost.NoExceptions();
	}

	// The human climbs through an open window to the tile beyond it, and dives from a water tile
	// to the surface point.
	[Fact]
	public void HumanClimbsThroughAWindowAndDivesToTheSurfacePoint()
	{
		GridLevel g = new GridLevel();
		g.Floor(0, 0, 0, 2);
		g.Tile(1, 2, false, TILE_TYPE.WATER05);
		g.Tile(4, 2, false, TILE_TYPE.WATER05);
		ObjectGameWindow window = g.Game<ObjectGameWindow>("Window", OBJECT_GAME_TYPE.WINDOW, 0, 1);
		window.blocking = true;
		g.Act<ActionWindow>(g.PlayerTrigger("TriggerWindow", 0, 1), ACTION_TYPE.FACE_ACTION1).window = window;
		ActionDive dive = g.Act<ActionDive>(g.PlayerTrigger("TriggerDive", 1, 2), ACTION_TYPE.STAND_ACTION1);
		dive.surfaceWaypoint = g.Put("SurfacePoint", 4, 2).AddComponent<Waypoint>();
		g.Enter();

		TestHost.Walk("Vertical", 1, 5);
		GridLevel.Press("Fire1", 1);
		Assert.Equal(PLAYER_STATE.WINDOW_IN, g.player.currentState);
		Engine.Run(10);
		Assert.Equal(At(0, 2), g.player.transform.position);
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());

		TestHost.Walk("Horizontal", 1, 60);
		Assert.True(g.player.swimming);
		GridLevel.Press("Fire1", 1);
		Assert.Equal(PLAYER_STATE.DIVE, g.player.currentState);
		Engine.Run(10);
		Assert.Equal(At(4, 2), g.player.transform.position);
		Assert.Equal(PLAYER_STATE.STAND, g.player.currentState);
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());
		TestHost.NoExceptions();
	}

	// Walking up to a trigger fires its PLAYER_FACE actions and shows their icon; Action1 then
	// fires the FACE_ACTION1 ones whose condition holds ("0" also matches an unset global), and
	// their next actions after them. Actions for standing on the tile stay silent.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TriggersFireTheActionsOfTheirTypeWhenTheConditionHolds(bool blocked)
	{
		GridLevel g = new GridLevel();
		if (blocked) g.main.Set("Blocked", "1");
		g.Floor(0, 0, 1, 0);
		g.Tile(2, 0, true);
		TriggerObjectPlayer trigger = g.PlayerTrigger("TriggerSign", 2, 0);
		string[] names = { "Faced", "Pressed", "Chained", "Stood" };
		ActionSetVariable[] sets = {
			g.Act<ActionSetVariable>(trigger, ACTION_TYPE.PLAYER_FACE),
			g.Act<ActionSetVariable>(trigger, ACTION_TYPE.FACE_ACTION1), null,
			g.Act<ActionSetVariable>(trigger, ACTION_TYPE.STAND_ACTION1, ACTION_TYPE.PLAYER_ENTER) };
		sets[2] = g.Next<ActionSetVariable>(sets[1]);
		for (int i = 0; i < sets.Length; i++)
		{
			sets[i].variable = names[i];
			sets[i].value = "1";
		}
		sets[1].conditionVariable = "Blocked";
		sets[1].conditionValue = "0";
		g.Act<ActionShowContextIcon>(trigger, ACTION_TYPE.FACE_ACTION1).context_icon = ScriptMenuGame.CONTEXT_ICONS.TALK;
		g.Enter();
		Assert.Null(GameObject.Find("SpriteIconTalk"));

		TestHost.Walk("Horizontal", 1);
		Assert.Equal("1", g.main.Get("Faced"));
		Assert.Null(g.main.Get("Pressed"));
		Assert.NotNull(GameObject.Find("SpriteIconTalk"));

		GridLevel.Press("Fire1");
		Assert.Equal(blocked ? null : "1", g.main.Get("Pressed"));
		Assert.Equal(blocked ? null : "1", g.main.Get("Chained"));
		Assert.Null(g.main.Get("Stood"));
		Assert.Contains("SetVariable Faced 1", Engine.Log);

		TestHost.Walk("Horizontal", -1);
		Assert.Null(GameObject.Find("SpriteIconTalk"));
		TestHost.NoExceptions();
	}

	// A scripted walk of the player (an ActionWalkTo on load) ends when the player arrives; then its
	// next action turns the guard.
	[Fact]
	public void ActionWalkToFinishesWhenThePlayersWalkEndsAndTheNextActionTurnsAnNpc()
	{
		GridLevel g = new GridLevel();
		g.Floor(0, 0, 3, 0);
		g.Put("Waypoint", 2, 0).AddComponent<Waypoint>();
		TriggerBase load = g.LoadTrigger();
		ObjectNPC guard = g.Npc<ObjectNPC>("Guard", 3, 0, "GuardSprite");
		ActionWalkTo walk = g.Act<ActionWalkTo>(load, ACTION_TYPE.LOAD);
		walk.walkToPoint = g.room.transform.Find("Waypoint").gameObject;
		ActionFaceDirection face = g.Next<ActionFaceDirection>(walk);
		face.playerFace = false;
		face.NPC = guard;
		face.direction = DIRECTION.LEFT;
		g.Enter();

		walk = GridLevel.Live<ActionWalkTo>("ActionWalkTo");
		Assert.True(Engine.RunUntil(() => !walk.ActionRunning(), 100));
		Assert.Equal(At(2, 0), g.player.transform.position);
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());
		Assert.Equal(DIRECTION.LEFT, GridLevel.Live<ObjectNPC>("Guard").currentDirection);
		Assert.False(g.main.NonInteractive());
		TestHost.NoExceptions();
	}

	// Room 01_15 during the fight: the level script locks the door and sets Grim's mindset; Grim
	// walks up to the player and winds up his crowbar. A reset while the player walks runs the
	// script's GrimReset, whose BossFightBegin stops the walk and puts Grim back at his waypoint.
	[Fact]
	public void TheBreakinFightResumesAndAResetStopsAWalkingPlayer()
	{
		GridLevel g = new GridLevel(0, 15, levelScript: typeof(SceneLevel_01_breakin));
		g.main.Set("BossBattle_01_15", "1");
		g.Floor(0, 0, 4, 1);
		g.Game<ObjectGameHandScannerDoor>("ObjectGameHandScannerDoor", OBJECT_GAME_TYPE.HAND_SCANNER_DOOR, 4, 2);
		g.Npc<ObjectNPCGrim>("ObjectNPCGrim", 3, 0, "GrimSprite", DIRECTION.DOWN);
		GameObject waypoint = g.Put("GrimWaypoint_Intro", 4, 1);
		waypoint.tag = "Waypoint";
		waypoint.AddComponent<Waypoint>();
		g.Enter();

		ObjectNPCGrim grim = GridLevel.Live<ObjectNPCGrim>("ObjectNPCGrim");
		Assert.Equal((int)ObjectGameHandScannerDoor.STATE.LOCKED, GridLevel.Live<ObjectGame>("ObjectGameHandScannerDoor").GetCurrentState());
		Assert.True(Engine.RunUntil(() => grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.WINDUP, 200));
		Assert.Equal(g.player.transform.position, grim.transform.position + MovementBase.GetDirectionOffset(grim.currentDirection));

		Engine.SetAxis("Vertical", 1);
		Engine.Step();
		Engine.SetAxis("Vertical", 0);
		Engine.Step();
		Assert.Equal(PLAYER_STATE.WALK, g.player.currentState);
		Engine.Press("ResetRoom");
		Engine.Run(2);
		Assert.True(ManagerGame.instance.IsResetting());
		Assert.Equal(PLAYER_STATE.STAND, g.player.currentState);
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());
		Assert.Equal(At(4, 1), GridLevel.Live<ObjectNPCGrim>("ObjectNPCGrim").transform.position);
		TestHost.NoExceptions();
	}

	// A fight (ActionBossFightBegin on load, with Grim's second-fight mindset) shows the hearts
	// of TotalHealth. Grim's swipe, started as the junkyard's scripts start it, hits the player in
	// line: a hit takes one heart, and the last one (at once while nothing raises TotalHealth
	// above 0) kills the player, which resets the room.
	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	public void GrimsSwipeTakesAHeartAndTheLastOneResetsTheRoom(int totalHealth)
	{
		GridLevel g = new GridLevel();
		g.menu.AddTotalHealth(totalHealth);
		g.Floor(0, 0, 2, 0);
		TriggerBase load = g.LoadTrigger();
		ObjectNPCGrim grim = g.Npc<ObjectNPCGrim>("ObjectNPCGrim", 1, 0, "GrimSprite", DIRECTION.LEFT);
		g.Act<ActionBossFightBegin>(load, ACTION_TYPE.LOAD);
		ActionSetMindset mindset = g.Act<ActionSetMindset>(load, ACTION_TYPE.LOAD);
		mindset.NPC = grim;
		mindset.mindset = (int)ObjectNPCGrim.MINDSET.BOSS_FIGHT2;
		TriggerOnReset reset = g.Put("TriggerReset", 0, 10).AddComponent<TriggerOnReset>();
		ActionSetVariable resetFired = g.Act<ActionSetVariable>(reset, ACTION_TYPE.RESET);
		resetFired.variable = "RoomReset";
		resetFired.value = "1";
		g.Enter();
		System.Func<int> hearts = () => System.Array.FindAll(g.menu.iconsHealth.GetComponentsInChildren<PackedSprite>(), h => h.gameObject.active).Length;
		Assert.Equal(totalHealth, hearts());

		GridLevel.Live<ObjectNPCGrim>("ObjectNPCGrim").ChangeState((int)ObjectNPCGrim.STATE.SWIPE_BEGIN);
		Engine.Step();
		Assert.Equal(totalHealth > 1 ? PLAYER_STATE.HIT : PLAYER_STATE.DIE, g.player.currentState);
		Assert.Equal(System.Math.Max(0, totalHealth - 1).ToString(), g.main.Get("CurrentHealth"));
		Assert.Equal(System.Math.Max(0, totalHealth - 1), hearts());
		Assert.Equal(ObjectPlayer.MODE.CUTSCENE, g.player.GetMode());

		Engine.Run(150);
		Assert.Equal(totalHealth > 1 ? null : "1", g.main.Get("RoomReset"));
		if (totalHealth > 1) Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, g.player.GetMode());
		TestHost.NoExceptions();
	}

	// Room 12_26 on the first entry: the mansion's script turns Alphonse into the wolf, walks the
	// player to the moonlight, drops Alphonse onto his first jump point (his own waypoint steers
	// the fall), shuts the door and starts the fight; each round he jumps up out of the room and
	// down onto the point that 12_26_AlphonseAngry picks.
	[Fact]
	public void AlphonseJumpsDownOntoThePointsOfTheMansionFight()
	{
		GridLevel g = new GridLevel(11, 26, levelScript: typeof(SceneLevel_12_mansion));
		TestHost.Sounds("sfx_werewolf_jump", "sfx_werewolf_land", "sfx_button_flash");
		g.menu.questlogButton = TestHost.Child<UIButton>("ButtonQuestlog", g.menu);
		g.menu.menuButton = TestHost.Child<UIButton>("ButtonMenu", g.menu);
		Transform sheets = GameObject.FindWithTag("AssetManagerTemp").transform;
		TestHost.Child<PackedSprite>("AlphonseSprite", sheets);
		TestHost.Child<PackedSprite>("AlphonseWolfSprite", sheets);
		g.Floor(0, 0, 4, 4);
		g.Game<ObjectGameHandScannerDoor>("ObjectGameHandScannerDoor", OBJECT_GAME_TYPE.HAND_SCANNER_DOOR, 2, 5);
		ObjectNPCAlphonse al = g.Npc<ObjectNPCAlphonse>("ObjectNPCAlphonse", 2, 4, "AlphonseSprite");
		TestHost.Inactive("JumpPoint", al.transform).AddComponent<Waypoint>();
		g.Npc<ObjectNPC>("ObjectNPCAlphonsePuppy", 4, 4, "GuardSprite");
		string[] points = { "WaypointAlphonse1", "WaypointAlphonse2", "WaypointAlphonse3", "WaypointAlphonse4", "WaypointAlphonse5", "WaypointLucasMoonlight", "WaypointLucasLeave" };
		for (int i = 0; i < points.Length; i++)
		{
			GameObject point = g.Put(points[i], i < 5 ? i : i - 4, i < 5 ? 2 : 0);
			point.tag = "Waypoint";
			point.AddComponent<Waypoint>();
		}
		g.Enter();

		al = GridLevel.Live<ObjectNPCAlphonse>("ObjectNPCAlphonse");
		Assert.True(Engine.RunUntil(() => g.main.Get("BossBattle_12_26") == "1", 400));
		Assert.Equal(At(0, 2), al.transform.position);
		Assert.Equal(At(1, 0), g.player.transform.position);
		Assert.Equal((int)ObjectGameHandScannerDoor.STATE.CLOSED, GridLevel.Live<ObjectGame>("ObjectGameHandScannerDoor").GetCurrentState());
		Assert.Equal("0", g.main.Get("MenuMapEnabled"));
		Assert.True(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE_IN_THRONE_ROOM));
		Assert.Equal(PLAYER_FORM.WOLF, al.GetForm());
		PackedSprite[] shown = System.Array.FindAll(al.GetComponentsInChildren<PackedSprite>(), s => !s.IsHidden());
		Assert.Equal(new[] { "AlphonseWolfSprite(Clone)" }, System.Array.ConvertAll(shown, s => s.name));
		Assert.Equal(0f, shown[0].transform.localPosition.y);

		g.main.Set("12_26_AlphonseAngry", "3");
		Assert.True(Engine.RunUntil(() => al.transform.position.Equals(At(3, 2)) && !al.IsJumping(), 800));
		Assert.Equal(0f, shown[0].transform.localPosition.y);
		Assert.Equal("1", g.main.Get("BossBattle_12_26"));
		TestHost.NoExceptions();
	}

	// Strump waits in his van (the room puts him there on load, hidden); facing him, Action1 gets
	// him out: his sprite shows, the van door opens, and once the animation is over he stands,
	// which finishes the action so that its next one runs.
	[Fact]
	public void StrumpGetsOutOfHisVanAndTheActionWaitsForIt()
	{
		GridLevel g = new GridLevel(6, 13);
		PackedSprite sheet = TestHost.Child<PackedSprite>("StrumpSprite", GameObject.FindWithTag("AssetManagerTemp").transform);
		sheet.animations = System.Array.ConvertAll(new[] { "StandS", "GetOutVan", "VanIdle", "VanDoorOpen", "VanDoorOpened", "VanDoorClosed" },
			name => new UVAnimation { name = name });
		g.Floor(0, 0, 1, 0);
		ObjectNPCStrump strump = g.Npc<ObjectNPCStrump>("ObjectNPC", 1, 0, "StrumpSprite");
		strump.gameObject.AddComponent<BoxCollider>();
		strump.blocking = true;
		ActionChangeState inVan = g.Act<ActionChangeState>(g.LoadTrigger(), ACTION_TYPE.LOAD);
		inVan.NPC = strump;
		inVan.newState = (int)ObjectNPCStrump.STATE.IN_VAN;
		inVan.waitStateFinished = false;
		ActionChangeState getOut = g.Act<ActionChangeState>(g.PlayerTrigger("TriggerStrump", 1, 0), ACTION_TYPE.FACE_ACTION1);
		getOut.NPC = strump;
		getOut.newState = (int)ObjectNPCStrump.STATE.GET_OUT_VAN;
		ActionSetVariable done = g.Next<ActionSetVariable>(getOut);
		done.variable = "StrumpOut";
		done.value = "1";
		g.Enter();

		strump = GridLevel.Live<ObjectNPCStrump>("ObjectNPC");
		PackedSprite[] sprites = strump.GetComponentsInChildren<PackedSprite>();
		System.Func<int, string> anim = i => sprites[i].GetCurAnim().name;
		Assert.Equal((int)ObjectNPCStrump.STATE.IN_VAN, strump.GetCurrentState());
		Assert.True(sprites[0].IsHidden());

		TestHost.Walk("Horizontal", 1);
		Assert.Equal(At(0, 0), g.player.transform.position);
		GridLevel.Press("Fire1");
		Assert.Equal((int)ObjectNPCStrump.STATE.STAND, strump.GetCurrentState());
		Assert.False(sprites[0].IsHidden());
		Assert.Equal("StandS", anim(0));
		Assert.Equal("VanDoorOpen", anim(1));
		Assert.Equal("1", g.main.Get("StrumpOut"));
		TestHost.NoExceptions();
	}
}
