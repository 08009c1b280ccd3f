/*
 * Builds a one-room level scene by hand, lays tiles and room objects into room 01_01, then runs
 * the engine until the manager reports INTERACTIVE and checks where the player or an NPC ends up.
 * The constructor sets up the shared pieces before any test adds its own, and each test must add
 * its objects before EnterRoom, since the room is only brought in then. Objects a test touches
 * after entering are looked up again by type rather than taken from the references built
 * beforehand.
 */
using UnityEngine;
using Xunit;

// A level scene as the game joins it: the manager tagged "Manager" with room 01_01 under it, the
// sprite sheets, the probe that movables clone, and the player outside the room.
[Collection("Engine")]
public class LevelPiecesTests : System.IDisposable
{
	ScriptMain main;
	GameObject room;
	ColliderObject probe;
	ObjectPlayer player;

	public LevelPiecesTests()
	{
		main = TestHost.NewGame(true);
		TestHost.Sprites("LucasSprite", "WolfSprite", "GuardSprite");
		probe = TestHost.Probe();
		// The game menu of the level's UI, idle here: the player reads its conversation flag.
		new GameObject("MenuGame").AddComponent<ScriptMenuGame>().enabled = false;
		GameObject level = TestHost.Level("01_01");
		room = level.transform.Find("01_01").gameObject;
		player = TestHost.Player(probe);
		player.gameObject.SetActiveRecursively(true);
		level.AddComponent<ManagerGame>().player = player;
	}

	public void Dispose()
	{
		// The flag is static, so clearing it keeps one test's setting out of the next test in the
		// shared Engine collection.
		SteamLinkHook.initialised = false;
	}

	void Tile(float x, float y, bool blocking)
	{
		// TestHost.Put places a named object in the room at x and y; a walk of one tile moves the
		// player one unit.
		GameObject go = TestHost.Put(room, "Tile", x, y);
		go.tag = "ObjectTile";
		go.AddComponent<BoxCollider>();
		go.AddComponent<ObjectTile>().blocking = blocking;
	}

	// Runs until the room is in and the player's probes are awake.
	void EnterRoom()
	{
		// Fails the test unless the manager reaches INTERACTIVE within 50 engine steps.
		Assert.True(Engine.RunUntil(() => ManagerGame.instance.GetMode() == ManagerGame.MODE.INTERACTIVE, 50));
		Engine.Run(20);
	}

	[Fact]
	public void PlayerWalksOneTileAndOnlyTurnsAtABlockingTile()
	{
		Tile(-1, 0, true);
		Tile(0, 0, false);
		Tile(1, 0, false);
		EnterRoom();

		// The tile at x = -1 blocks, so the press only turns the player: he stays at the origin,
		// now facing LEFT.
		TestHost.Walk("Horizontal", -1);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.Equal(DIRECTION.LEFT, player.currentDirection);

		TestHost.Walk("Horizontal", 1);
		Assert.Equal(new Vector3(1, 0, 0), player.transform.position);
		Assert.Equal(DIRECTION.RIGHT, player.currentDirection);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PlayerStepsOnATriggerThatSetsAGlobalOnlyWhenEnabled(bool enabled)
	{
		Tile(0, 0, false);
		Tile(1, 0, false);
		GameObject go = TestHost.Put(room, "TriggerFlag", 1, 0);
		// Shrunk to a tenth of a tile, so it covers only the centre of tile (1, 0).
		go.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
		TriggerObjectPlayer trigger = go.AddComponent<TriggerObjectPlayer>();
		trigger.isEnabled = enabled;
		ActionSetVariable set = TestHost.Action<ActionSetVariable>(go.transform, ACTION_TYPE.PLAYER_ENTER);
		set.variable = "01_TriggerFlag";
		set.value = "1";
		trigger.actions = new ActionBase[] { set };
		EnterRoom();

		TestHost.Walk("Horizontal", 1);
		Assert.Equal(new Vector3(1, 0, 0), player.transform.position);
		// A disabled trigger never runs its action, so the global stays null instead of reading
		// "1".
		Assert.Equal(enabled ? "1" : null, main.Get("01_TriggerFlag"));
		if (!enabled) return;

		// Walking off while it is disabled ends the player's stay, so it fires on his return.
		main.Set("01_TriggerFlag", "0");
		// With the global reset to "0", the last assertion passes only if the trigger fires again;
		// the trigger in play is looked up by type, not taken from the reference made before
		// EnterRoom.
		trigger = (TriggerObjectPlayer)Object.FindObjectOfType(typeof(TriggerObjectPlayer));
		trigger.SetEnabled(false);
		TestHost.Walk("Horizontal", -1);
		trigger.SetEnabled(true);
		TestHost.Walk("Horizontal", 1);
		Assert.Equal("1", main.Get("01_TriggerFlag"));
	}

	[Fact]
	public void NpcWalksToAWaypointAndStops()
	{
		ObjectNPC npc = TestHost.Inactive("Guard", room.transform).AddComponent<ObjectNPC>();
		npc.movement = TestHost.Inactive("Movement", npc.transform).AddComponent<MovementTile>();
		npc.colliderObject = probe;
		npc.transform.position = new Vector3(0, 2, 0);
		npc.spriteName = "GuardSprite";
		GameObject waypoint = TestHost.Put(room, "Waypoint", 2, 2);
		waypoint.AddComponent<Waypoint>();
		GameObject go = TestHost.Put(room, "TriggerLoad", 0, 4);
		ActionWalkTo walk = TestHost.Action<ActionWalkTo>(go.transform, ACTION_TYPE.LOAD);
		walk.playerWalkTo = false;
		walk.NPC = npc;
		walk.walkToPoint = waypoint;
		go.AddComponent<TriggerOnLoad>().actions = new ActionBase[] { walk };
		EnterRoom();

		npc = (ObjectNPC)Object.FindObjectOfType(typeof(ObjectNPC));
		walk = (ActionWalkTo)Object.FindObjectOfType(typeof(ActionWalkTo));
		// Waits up to 200 steps for the walk action to finish; one more step lets the NPC settle
		// before its position, mode and state are read.
		Assert.True(Engine.RunUntil(() => !walk.ActionRunning(), 200));
		Engine.Step();
		Assert.Equal(new Vector3(2, 2, 0), npc.transform.position);
		Assert.False(npc.WalkingToPoint());
		Assert.Equal(ObjectNPC.MODE.INTERACTIVE, npc.GetMode());
		Assert.Equal((int)ObjectNPC.STATE.STAND, npc.GetCurrentState());
	}
}
