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
			string resources = Path.Combine(temp, "data", "Resources");
			Directory.CreateDirectory(resources);
			string table = Path.Combine(resources, "StringTable.txt");
			File.Copy(Path.Combine(Application.dataPath, "Resources", "StringTable.txt"), table);
			File.AppendAllLines(table, rows);
			Application.dataPath = Path.GetDirectoryName(resources);
		}
		return Restart(steamRunning);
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
		foreach (string sound in sounds) Add<ScriptAudio>(main.gameObject, sound, typeof(AudioSource), typeof(Animation));
		Xunit.Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.INTRO, 100));
		main.currentLevel = levelIndex;
		main.currentRoom = roomNum;
		main.ChangeState(ScriptMain.GAME_STATE.GAME);

		GameObject sheets = new GameObject("Sprites");
		sheets.tag = "AssetManagerTemp";
		foreach (string sprite in sprites)
		{
			Add<PackedSprite>(sheets, sprite);
			Add<PackedSprite>(sheets, "Upper_" + sprite);
		}
		probe = new GameObject("ColliderObject", typeof(ColliderObject), typeof(BoxCollider), typeof(Rigidbody)).GetComponent<ColliderObject>();
		probe.transform.position = new Vector3(0, -100, 0);
		probe.GetComponent<BoxCollider>().size = Vector3.one * 0.1f;
		ObjectContainer body = new GameObject("ColliderBody", typeof(BoxCollider)).AddComponent<ObjectContainer>();
		body.transform.position = new Vector3(0, -200, 0);

		GameObject ui = new GameObject("MenuGame");
		menu = ui.AddComponent<ScriptMenuGame>();
		menu.hintButton = Add<UIButton>(ui, "ButtonHint");
		menu.resetButton = Add<UIButton>(ui, "ButtonReset");
		menu.commentaryButton = Add<UIButton>(ui, "ButtonCommentary");
		menu.iconsContext = new GameObject("IconsContext");
		menu.iconsContext.transform.parent = ui.transform;
		foreach (string icon in new string[] { "Change", "Look", "PushPull", "Talk", "Interact", "Interact2", "Dig", "Dive", "TalkWolf" })
			Add<PackedSprite>(menu.iconsContext, "SpriteIcon" + icon);
		menu.iconsHealth = Add<Transform>(ui, "IconsHealth").gameObject;
		for (int i = 0; i < 3; i++) Add<PackedSprite>(menu.iconsHealth, "Heart");
		menu.infoDialog = Add<PackedSprite>(ui, "InfoDialog").gameObject;
		Add<SpriteText>(menu.infoDialog, "TextUIDynamic_Title");
		Add<SpriteText>(menu.infoDialog, "TextUIDynamic_Body");
		menu.panelManager = Add<UIPanelManager>(ui, "PanelManager");
		ScriptConversation talk = menu.scriptConversation = Add<ScriptConversation>(ui, "Conversation");
		talk.panelConversation = menu.panelConversation = Add<UIInteractivePanel>(ui, "PanelConversation");
		talk.panelManager = Add<UIPanelManager>(ui, "PanelManagerDialog");
		talk.panelDialog = Add<UIPanel>(ui, "PanelDialog");
		talk.textDialog = Add<SpriteTextExt>(ui, "TextDialog");
		talk.panelNameLeft = Add<UIInteractivePanel>(ui, "PanelNameLeft");
		talk.panelNameRight = Add<UIInteractivePanel>(ui, "PanelNameRight");
		talk.panelConversationChoices = new UIInteractivePanel[4];
		for (int i = 0; i < 4; i++) talk.panelConversationChoices[i] = Add<UIInteractivePanel>(ui, "ConversationChoice" + (i + 1));
		talk.iconContinue = Add<Transform>(ui, "IconContinue").gameObject;
		talk.fadeBackground = Add<PackedSprite>(ui, "FadeBackground");
		talk.portraitAnimations = new AnimationClip[0];

		level = new GameObject("Level");
		level.tag = "Manager";
		if (levelScript != null) level.AddComponent(levelScript);
		room = TestHost.Inactive(string.Format("{0}_{1:00}", ScriptMain.levelNames[levelIndex], roomNum), level.transform);
		GameObject go = TestHost.Inactive("ObjectPlayer", null);
		player = go.AddComponent<ObjectPlayer>();
		player.movement = TestHost.Inactive("Movement", go.transform).AddComponent<MovementTile>();
		player.colliderObject = probe;
		player.colliderObjectBody = body;
		player.form = form;
		go.SetActiveRecursively(true);
		level.AddComponent<ManagerGame>().player = player;
	}

	public static T Add<T>(GameObject parent, string name, params System.Type[] first) where T : Component
	{
		GameObject go = new GameObject(name, first);
		go.transform.parent = parent.transform;
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	// An object of the room (inactive until the manager clones the room) at a tile.
	public GameObject Put(string name, float x, float y)
	{
		GameObject go = TestHost.Inactive(name, room.transform);
		go.transform.position = new Vector3(x, y, 0);
		return go;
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
		T action = Action<T>(trigger.transform, types);
		trigger.actions = Append(trigger.actions, action);
		return action;
	}

	// An action that runs once the given one finishes.
	public T Next<T>(ActionBase first) where T : ActionBase
	{
		T action = Action<T>(first.transform, new ACTION_TYPE[] { ACTION_TYPE.NEXT_ACTION });
		first.nextActions = Append(first.nextActions, action);
		return action;
	}

	static T Action<T>(Transform parent, ACTION_TYPE[] types) where T : ActionBase
	{
		T action = TestHost.Inactive(typeof(T).Name, parent).AddComponent<T>();
		action.actionTypes = types;
		action.nextActions = new ActionBase[0];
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

	// Pushes a stick for one frame, then lets the step finish.
	public static void Walk(string axis, float value, int frames = 30)
	{
		Engine.SetAxis(axis, value);
		Engine.Step();
		Engine.SetAxis(axis, 0);
		Engine.Run(frames);
	}

	public static void Press(string button, int frames = 5)
	{
		Engine.Press(button);
		Engine.Run(frames);
	}

	public static void NoExceptions()
	{
		string[] thrown = Engine.Log.FindAll(line => line.StartsWith("Exception")).ToArray();
		Xunit.Assert.True(thrown.Length == 0, string.Join("\n", thrown));
	}
}
