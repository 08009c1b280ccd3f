using UnityEngine;
using Xunit;

// A level scene as the game joins it: the manager tagged "Manager" with room 01_01 under it, the
// sprite sheets, the probe that movables clone, and the player outside the room.
[Collection("Engine")]
public class LevelPiecesTests : System.IDisposable
{
	ScriptMain main;
	GameObject level, room, probe;
	ObjectPlayer player;

	public LevelPiecesTests()
	{
		main = TestHost.NewGame(true);
		GameObject sheets = new GameObject("Sprites");
		sheets.tag = "AssetManagerTemp";
		foreach (string name in new string[] { "LucasSprite", "WolfSprite", "GuardSprite" })
			new GameObject(name, typeof(PackedSprite)).transform.parent = sheets.transform;
		probe = new GameObject("ColliderObject", typeof(ColliderObject), typeof(BoxCollider), typeof(Rigidbody));
		probe.transform.position = new Vector3(0, -100, 0);
		probe.GetComponent<BoxCollider>().size = Vector3.one * 0.1f;
		// The game menu of the level's UI, idle here: the player reads its conversation flag.
		new GameObject("MenuGame").AddComponent<ScriptMenuGame>().enabled = false;
		level = new GameObject("Level");
		level.tag = "Manager";
		room = TestHost.Inactive("01_01", level.transform);
		player = Movable<ObjectPlayer>("ObjectPlayer", null, 0, 0);
		level.AddComponent<ManagerGame>().player = player;
	}

	public void Dispose()
	{
		SteamLinkHook.initialised = false;
	}

	T Movable<T>(string name, Transform parent, float x, float y) where T : ObjectMovable
	{
		GameObject go = TestHost.Inactive(name, parent);
		T movable = go.AddComponent<T>();
		movable.movement = TestHost.Inactive("Movement", go.transform).AddComponent<MovementTile>();
		movable.colliderObject = probe.GetComponent<ColliderObject>();
		go.transform.position = new Vector3(x, y, 0);
		if (parent == null) go.SetActiveRecursively(true);
		return movable;
	}

	GameObject InRoom(string name, float x, float y)
	{
		GameObject go = TestHost.Inactive(name, room.transform);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	void Tile(float x, float y, bool blocking)
	{
		GameObject go = InRoom("Tile", x, y);
		go.tag = "ObjectTile";
		go.AddComponent<BoxCollider>();
		go.AddComponent<ObjectTile>().blocking = blocking;
	}

	T Action<T>(GameObject parent, ACTION_TYPE type) where T : ActionBase
	{
		GameObject go = TestHost.Inactive(typeof(T).Name, parent.transform);
		T action = go.AddComponent<T>();
		action.actionTypes = new ACTION_TYPE[] { type };
		action.nextActions = new ActionBase[0];
		return action;
	}

	// Runs until the room is in and the player's probes are awake.
	void EnterRoom()
	{
		Assert.True(Engine.RunUntil(() => ManagerGame.instance.GetMode() == ManagerGame.MODE.INTERACTIVE, 50));
		Engine.Run(20);
	}

	void Step(float horizontal)
	{
		Engine.SetAxis("Horizontal", horizontal);
		Engine.Step();
		Engine.SetAxis("Horizontal", 0);
		Engine.Run(30);
	}

	[Fact]
	public void PlayerWalksOneTileAndOnlyTurnsAtABlockingTile()
	{
		Tile(-1, 0, true);
		Tile(0, 0, false);
		Tile(1, 0, false);
		EnterRoom();

		Step(-1);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.Equal(DIRECTION.LEFT, player.currentDirection);

		Step(1);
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
		GameObject go = InRoom("TriggerFlag", 1, 0);
		go.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
		TriggerObjectPlayer trigger = go.AddComponent<TriggerObjectPlayer>();
		trigger.isEnabled = enabled;
		ActionSetVariable set = Action<ActionSetVariable>(go, ACTION_TYPE.PLAYER_ENTER);
		set.variable = "01_TriggerFlag";
		set.value = "1";
		trigger.actions = new ActionBase[] { set };
		EnterRoom();

		Step(1);
		Assert.Equal(new Vector3(1, 0, 0), player.transform.position);
		Assert.Equal(enabled ? "1" : null, main.Get("01_TriggerFlag"));
	}

	[Fact]
	public void NpcWalksToAWaypointAndStops()
	{
		ObjectNPC npc = Movable<ObjectNPC>("Guard", room.transform, 0, 2);
		npc.spriteName = "GuardSprite";
		GameObject waypoint = InRoom("Waypoint", 2, 2);
		waypoint.AddComponent<Waypoint>();
		GameObject go = InRoom("TriggerLoad", 0, 4);
		ActionWalkTo walk = Action<ActionWalkTo>(go, ACTION_TYPE.LOAD);
		walk.playerWalkTo = false;
		walk.NPC = npc;
		walk.walkToPoint = waypoint;
		go.AddComponent<TriggerOnLoad>().actions = new ActionBase[] { walk };
		EnterRoom();

		npc = (ObjectNPC)Object.FindObjectOfType(typeof(ObjectNPC));
		walk = (ActionWalkTo)Object.FindObjectOfType(typeof(ActionWalkTo));
		Assert.True(Engine.RunUntil(() => !walk.ActionRunning(), 200));
		Engine.Step();
		Assert.Equal(new Vector3(2, 2, 0), npc.transform.position);
		Assert.False(npc.WalkingToPoint());
		Assert.Equal(ObjectNPC.MODE.INTERACTIVE, npc.GetMode());
		Assert.Equal((int)ObjectNPC.STATE.STAND, npc.GetCurrentState());
	}
}
