using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// The host's part shared by the tests: a fresh engine with a temporary save folder, and the first
// scene as the start makes it.
public static class TestHost
{
	// rows: lines of the string table that the test writes for the scene it builds, beside the
	// shipped rows (the game's text is not in the repo), in a data folder of the test's own.
	public static ScriptMain NewGame(bool steamRunning = false, params string[] rows)
	{
		string temp = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(temp);
		Application.persistentDataPath = temp;
		Application.dataPath = null;
		if (rows.Length > 0)
		{
			List<string> table = new List<string>(File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "StringTable.txt")));
			table.AddRange(rows);
			WriteTable("StringTable", table.ToArray());
		}
		return Restart(steamRunning);
	}

	// A string table (StringTable, or a level's GameStringTable) with the given rows, in the data
	// folder of the test's own under its save folder, where Resources.Load finds it from then on.
	public static void WriteTable(string name, params string[] rows)
	{
		string resources = Path.Combine(Application.persistentDataPath, "data", "Resources");
		Directory.CreateDirectory(resources);
		File.WriteAllLines(Path.Combine(resources, name + ".txt"), rows);
		Application.dataPath = Path.GetDirectoryName(resources);
	}

	// The program started again on the same save folder and data.
	public static ScriptMain Restart(bool steamRunning = false)
	{
		Engine.Reset();
		FreshStatics();
		SteamLinkHook.initialised = steamRunning;
		return GameStart.MakeFirstScene();
	}

	// Each test is a fresh start of the program: the game's static fields go back to the values
	// they had when the tests were loaded (InfoMapButton's tables, for one, may be filled only once
	// per run).
	static readonly List<KeyValuePair<FieldInfo, object>> firstValues = new List<KeyValuePair<FieldInfo, object>>();

	[ModuleInitializer]
	internal static void TakeFirstValues()
	{
		BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (System.Type type in typeof(ScriptMain).Assembly.GetTypes())
			if (!type.ContainsGenericParameters)
				foreach (FieldInfo field in type.GetFields(flags))
					if (!field.IsLiteral && !field.IsInitOnly)
						firstValues.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
	}

	static object Copy(object value)
	{
		System.ICloneable cloneable = value as System.ICloneable;
		return cloneable != null && !(value is string) ? cloneable.Clone() : value;
	}

	static void FreshStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> first in firstValues) first.Key.SetValue(null, Copy(first.Value));
	}

	// An object that a scene would hold inactive until the game turns it on.
	public static GameObject Inactive(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		if (parent) go.transform.parent = parent;
		return go;
	}

	// An object of a scene under its parent, and the same with its component.
	public static GameObject Child(string name, Component parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static T Child<T>(string name, Component parent) where T : Component
	{
		return Child(name, parent).AddComponent<T>();
	}

	// The sounds and music tracks a path plays: children of the ScriptMain root, each with an
	// AudioSource, an Animation and a ScriptAudio, as the first scene holds them.
	public static ScriptAudio[] Sounds(params string[] names)
	{
		return Audio(false, names);
	}

	public static ScriptAudio[] Music(params string[] names)
	{
		return Audio(true, names);
	}

	static ScriptAudio[] Audio(bool music, string[] names)
	{
		ScriptAudio[] audio = new ScriptAudio[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject go = Inactive(names[i], ScriptMain.instance.transform);
			go.AddComponent<AudioSource>();
			go.AddComponent<Animation>();
			audio[i] = go.AddComponent<ScriptAudio>();
			audio[i].isMusic = music;
			go.active = true;
		}
		return audio;
	}

	// An input event as EZ GUI delivers it to the control: a tap unless another is named.
	public static void Tap(AutoSpriteControlBase button, POINTER_INFO.INPUT_EVENT evt = POINTER_INFO.INPUT_EVENT.TAP)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		ptr.targetObj = button;
		button.OnInput(ref ptr);
	}

	// The game's code threw nothing (the engine logs an exception and goes on).
	public static void NoExceptions()
	{
		string[] thrown = Engine.Log.FindAll(line => line.StartsWith("Exception")).ToArray();
		Xunit.Assert.True(thrown.Length == 0, string.Join("\n", thrown));
	}

	// Pushes a stick for one frame, then lets the step finish.
	public static void Walk(string axis, float value, int frames = 30)
	{
		Engine.SetAxis(axis, value);
		Engine.Step();
		Engine.SetAxis(axis, 0);
		Engine.Run(frames);
	}

	// Pieces of a level scene: its manager object (tagged Manager) with one inactive child per
	// room "LL_RR", the sprite sheets (tagged AssetManagerTemp) with a PackedSprite per name, the
	// probe that movables clone for their colliders (a box of the given size, out of the way below
	// the level), and the player with its movement, inactive until the caller has set the rest.
	public static GameObject Level(params string[] rooms)
	{
		GameObject level = new GameObject("Level");
		level.tag = "Manager";
		foreach (string room in rooms) Inactive(room, level.transform);
		return level;
	}

	public static GameObject Sprites(params string[] names)
	{
		GameObject sheets = new GameObject("Sprites");
		sheets.tag = "AssetManagerTemp";
		foreach (string name in names) Child<PackedSprite>(name, sheets.transform);
		return sheets;
	}

	public static ColliderObject Probe(float size = 0.1f)
	{
		GameObject probe = new GameObject("ColliderObject", typeof(ColliderObject), typeof(BoxCollider), typeof(Rigidbody));
		probe.transform.position = new Vector3(0, -100, 0);
		probe.GetComponent<BoxCollider>().size = Vector3.one * size;
		return probe.GetComponent<ColliderObject>();
	}

	public static ObjectPlayer Player(ColliderObject probe, Transform parent = null)
	{
		GameObject go = Inactive("ObjectPlayer", parent);
		ObjectPlayer player = go.AddComponent<ObjectPlayer>();
		player.movement = Inactive("Movement", go.transform).AddComponent<MovementTile>();
		player.colliderObject = probe;
		return player;
	}

	// An object of a room (inactive until the manager clones the room) at a tile, and an action,
	// reacting to the given types, with no next actions yet.
	public static GameObject Put(GameObject room, string name, float x, float y)
	{
		GameObject go = Inactive(name, room.transform);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	public static T Action<T>(Transform parent, params ACTION_TYPE[] types) where T : ActionBase
	{
		T action = Inactive(typeof(T).Name, parent).AddComponent<T>();
		action.actionTypes = types;
		action.nextActions = new ActionBase[0];
		return action;
	}
}

// A level scene for the jobs on the grid, built once the game has gone from its intro into the
// GAME state as a new game does: the root's sounds, the sprite sheets, the probe and body that
// movables clone, the in-game menu (buttons, context icons, hearts, info dialog, conversation
// panels), the manager tagged "Manager" with the level script and one inactive room, and the
// player outside the room. A test fills the room, then Enter() lets the manager clone it.
public class GridLevel
{
	static readonly string[] sounds = { "sfx_battery_activate", "sfx_battery_idle", "sfx_break_junk", "sfx_bridge_lower",
		"sfx_bridge_raise", "sfx_dialogue_enter", "sfx_dialogue_exit", "sfx_dig", "sfx_dive_down", "sfx_dive_surface",
		"sfx_door_close", "sfx_door_open", "sfx_door_scan", "sfx_door_scan_negative", "sfx_door_scan_positive",
		"sfx_door_unlock", "sfx_give_take_swish", "sfx_howl", "sfx_laser_activate", "sfx_laser_idle", "sfx_mechanical_unlock",
		"sfx_metal_door_close", "sfx_metal_door_open", "sfx_move_object", "sfx_safe_dial", "sfx_safe_open", "sfx_safe_success",
		"sfx_scanner_door_activate", "sfx_scanner_door_deactivate", "sfx_sliding_door_close", "sfx_sliding_door_open",
		"sfx_success_jingle", "sfx_switch_toggle", "sfx_transform_human", "sfx_transform_wolf", "sfx_transform_wolf_special",
		"sfx_water_in", "sfx_water_swim", "sfx_window_whoosh", "sfx_wolf_headshake", "sfx_wolf_swipe", "break_in", "sid_break_in",
		"boss" };
	static readonly string[] sprites = { "LucasSprite", "WolfSprite", "LucasNoAmuletSprite", "GrimSprite", "GuardSprite", "ObjectSpriteBattery",
		"ObjectSpriteBatterySlot", "ObjectSpriteHandScannerDoor", "ObjectSpriteMoonlightInside", "ObjectSpriteDoor",
		"ObjectSpriteLockPickDoor", "ObjectSpriteBridge", "ObjectSpriteControlPanel", "ObjectSpriteCrate",
		"ObjectSpritePressureSwitch", "ObjectSpriteLaserBars", "ObjectSpriteWindow", "ObjectSpriteSafe", "ObjectSpriteJunk",
		"ObjectSpriteDirtMound", "ObjectSpriteDivePoint", "ObjectSpriteSplitMirror", "ObjectSpriteInventory" };

	public ScriptMain main;
	public ScriptMenuGame menu;
	public GameObject level, room;
	public ObjectPlayer player;
	ColliderObject probe;

	// rows: string table rows the scene's texts need (see TestHost.NewGame).
	public GridLevel(int levelIndex = 0, int roomNum = 1, PLAYER_FORM form = PLAYER_FORM.HUMAN, System.Type levelScript = null, params string[] rows)
	{
		main = TestHost.NewGame(true, rows);
		TestHost.Sounds(sounds);
		Xunit.Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.INTRO, 100));
		main.currentLevel = levelIndex;
		main.currentRoom = roomNum;
		main.ChangeState(ScriptMain.GAME_STATE.GAME);

		Transform sheets = TestHost.Sprites().transform;
		foreach (string sprite in sprites)
		{
			TestHost.Child<PackedSprite>(sprite, sheets);
			TestHost.Child<PackedSprite>("Upper_" + sprite, sheets);
		}
		probe = TestHost.Probe();
		ObjectContainer body = new GameObject("ColliderBody", typeof(BoxCollider)).AddComponent<ObjectContainer>();
		body.transform.position = new Vector3(0, -200, 0);

		Transform ui = new GameObject("MenuGame").transform;
		menu = ui.gameObject.AddComponent<ScriptMenuGame>();
		menu.hintButton = TestHost.Child<UIButton>("ButtonHint", ui);
		menu.resetButton = TestHost.Child<UIButton>("ButtonReset", ui);
		menu.commentaryButton = TestHost.Child<UIButton>("ButtonCommentary", ui);
		menu.iconsContext = TestHost.Child("IconsContext", ui);
		foreach (string icon in new string[] { "Change", "Look", "PushPull", "Talk", "Interact", "Interact2", "Dig", "Dive", "TalkWolf" })
			TestHost.Child<PackedSprite>("SpriteIcon" + icon, menu.iconsContext.transform);
		menu.iconsHealth = TestHost.Child("IconsHealth", ui);
		for (int i = 0; i < 3; i++) TestHost.Child<PackedSprite>("Heart", menu.iconsHealth.transform);
		menu.infoDialog = TestHost.Child<PackedSprite>("InfoDialog", ui).gameObject;
		TestHost.Child<SpriteText>("TextUIDynamic_Title", menu.infoDialog.transform);
		TestHost.Child<SpriteText>("TextUIDynamic_Body", menu.infoDialog.transform);
		menu.panelManager = TestHost.Child<UIPanelManager>("PanelManager", ui);
		ScriptConversation talk = menu.scriptConversation = TestHost.Child<ScriptConversation>("Conversation", ui);
		talk.panelConversation = menu.panelConversation = TestHost.Child<UIInteractivePanel>("PanelConversation", ui);
		talk.panelManager = TestHost.Child<UIPanelManager>("PanelManagerDialog", ui);
		talk.panelDialog = TestHost.Child<UIPanel>("PanelDialog", ui);
		talk.textDialog = TestHost.Child<SpriteTextExt>("TextDialog", ui);
		talk.panelNameLeft = TestHost.Child<UIInteractivePanel>("PanelNameLeft", ui);
		talk.panelNameRight = TestHost.Child<UIInteractivePanel>("PanelNameRight", ui);
		talk.panelConversationChoices = new UIInteractivePanel[4];
		for (int i = 0; i < 4; i++) talk.panelConversationChoices[i] = TestHost.Child<UIInteractivePanel>("ConversationChoice" + (i + 1), ui);
		talk.iconContinue = TestHost.Child("IconContinue", ui);
		talk.fadeBackground = TestHost.Child<PackedSprite>("FadeBackground", ui);
		talk.portraitAnimations = new AnimationClip[0];

		string roomName = string.Format("{0}_{1:00}", ScriptMain.levelNames[levelIndex], roomNum);
		level = TestHost.Level(roomName);
		if (levelScript != null) level.AddComponent(levelScript);
		room = level.transform.Find(roomName).gameObject;
		player = TestHost.Player(probe);
		player.colliderObjectBody = body;
		player.form = form;
		player.gameObject.SetActiveRecursively(true);
		level.AddComponent<ManagerGame>().player = player;
	}

	// An object of the room (inactive until the manager clones the room) at a tile.
	public GameObject Put(string name, float x, float y)
	{
		return TestHost.Put(room, name, x, y);
	}

	public ObjectTile Tile(float x, float y, bool blocking = false, TILE_TYPE type = TILE_TYPE.FLOOR)
	{
		GameObject go = Put("Tile", x, y);
		go.tag = "ObjectTile";
		go.AddComponent<BoxCollider>();
		ObjectTile tile = go.AddComponent<ObjectTile>();
		tile.blocking = blocking;
		tile.tileType = type;
		return tile;
	}

	public void Floor(int x0, int y0, int x1, int y1)
	{
		for (int x = x0; x <= x1; x++)
			for (int y = y0; y <= y1; y++) Tile(x, y);
	}

	public T Game<T>(string name, OBJECT_GAME_TYPE type, float x, float y) where T : ObjectGame
	{
		GameObject go = Put(name, x, y);
		go.tag = "ObjectGame";
		go.AddComponent<BoxCollider>();
		T game = go.AddComponent<T>();
		game.objectGameType = type;
		game.colliderObject = probe;
		return game;
	}

	// An NPC with the facing its movement starts with (an inspector value of the scene).
	public T Npc<T>(string name, float x, float y, string sprite, DIRECTION facing = DIRECTION.NONE) where T : ObjectNPC
	{
		GameObject go = Put(name, x, y);
		go.tag = "ObjectNPC";
		T npc = go.AddComponent<T>();
		npc.movement = TestHost.Inactive("Movement", go.transform).AddComponent<MovementTile>();
		npc.colliderObject = probe;
		npc.spriteName = sprite;
		npc.movement.direction = facing;
		return npc;
	}

	// A trigger on a tile that the player's probes fire (a small box, so that one probe leaves it
	// before the next one comes in), and one that fires when the room loads.
	public TriggerObjectPlayer PlayerTrigger(string name, float x, float y)
	{
		GameObject go = Put(name, x, y);
		go.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
		return go.AddComponent<TriggerObjectPlayer>();
	}

	public TriggerBase LoadTrigger()
	{
		return Put("TriggerLoad", 0, 10).AddComponent<TriggerOnLoad>();
	}

	// An action of the trigger, reacting to the given types.
	public T Act<T>(TriggerBase trigger, params ACTION_TYPE[] types) where T : ActionBase
	{
		T action = TestHost.Action<T>(trigger.transform, types);
		trigger.actions = Append(trigger.actions, action);
		return action;
	}

	// An action that runs once the given one finishes.
	public T Next<T>(ActionBase first) where T : ActionBase
	{
		T action = TestHost.Action<T>(first.transform, ACTION_TYPE.NEXT_ACTION);
		first.nextActions = Append(first.nextActions, action);
		return action;
	}

	static ActionBase[] Append(ActionBase[] list, ActionBase action)
	{
		ActionBase[] longer = new ActionBase[list.Length + 1];
		list.CopyTo(longer, 0);
		longer[list.Length] = action;
		return longer;
	}

	// Runs until the room is in and the player's probes are awake.
	public void Enter()
	{
		Xunit.Assert.True(Engine.RunUntil(() => ManagerGame.instance.GetMode() == ManagerGame.MODE.INTERACTIVE, 100));
		Engine.Run(20);
	}

	// The clone of a room object, found by its name once the room is in.
	public static T Live<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static void Press(string button, int frames = 5)
	{
		Engine.Press(button);
		Engine.Run(frames);
	}
}
