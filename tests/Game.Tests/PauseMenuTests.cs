/*
 * Drives the in-game pause menu and quest log through the real game scripts, frame by frame, with
 * a fake engine that logs each scene request instead of loading it. The constructor starts the
 * game, waits for the intro, and switches to play. Loads then waits for each request in the log
 * and builds that scene's objects by hand, in the order the game asks for them. Each fact presses
 * keys or taps buttons and checks the game's state, texts, music and cameras. Scenes are built
 * inactive and switched on at once, so every component's fields are set before its Awake runs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The pause menu and the quest log as the game joins them: ScriptMain enters the game, the loading
// scene brings the in-game menu (the HUD buttons, the pause menu's panel with its sub-windows on a
// manager of their own, the quest log's panel), the level scene one room with the player. Each
// sub-screen's scene is built when the game asks the engine for it; texts come from the level's
// string table, where each row reads "[id]".
[Collection("Engine")]
public class PauseMenuTests : System.IDisposable
{
	/// <summary>
	/// String ids written into GameStringTable. Each id is shown as itself in brackets, so the
	/// assertions can name the row a script chose.
	/// </summary>
	static readonly string[] texts = {
		"options", "buttons", "option_disabled", "evidence", "comics", "quest_log", "inventory",
		"main_quest_title", "optional_quest_title", "quest_complete_title", "achievement_unearned_title_01",
		"achievement_earned_title_03", "achievement_earned_body_03", "achievement_unearned_title_16",
		"achievement_unearned_title_13", "map_museum", "map_cityhub", "evidence_title_04", "evidence_body_04",
		"evidence_title_08", "artbook_title_05", "artbook_title_10", "quest_title_03", "quest_title_06",
		"quest_body_06", "optional_quest_title_02", "quest_complete_title_01", "inventory_title_02",
		"inventory_title_04", "inventory_body_02" };
	/// <summary>
	/// Music ids registered with the audio stub. The facts check break_in as the level's track,
	/// pausemenu while paused and map on the Map screen.
	/// </summary>
	static readonly string[] music = { "break_in", "pausemenu", "map" };
	/// <summary>
	/// Sound ids registered so the menus' button, bag, journal and page sounds resolve.
	/// </summary>
	static readonly string[] sounds = {
		"sfx_button_click", "sfx_button_flash", "sfx_bag_in", "sfx_bag_out",
		"sfx_screen_in", "sfx_screen_out", "sfx_journal_open", "sfx_journal_close", "sfx_page_flip_forward",
		"sfx_page_flip_back", "sfx_paper_join", "sfx_select_item_up", "sfx_select_item_down", "sfx_area_unlock" };

	/// <summary>
	/// Set in the constructor and by the two scene builders, then shared by every fact for reaching
	/// the game's state.
	/// </summary>
	ScriptMain main;
	ScriptMenuGame menu;
	ScriptMenuGameMain pause;
	ScriptMenuGameOptions options;
	ManagerGame manager;
	int seen;	// log lines already matched by Loads

	/// <summary>
	/// Each fact gets a fresh game that is already in room 01_01 and idle. The wait at the end
	/// means no fact starts while ManagerGame is still initialising or in a room transition.
	/// </summary>
	public PauseMenuTests()
	{
		main = TestHost.NewGame(true);
		// For example, "options" becomes the row "options\t[options]", which is why the pause
		// status later reads "[options]".
		TestHost.WriteTable("GameStringTable", System.Array.ConvertAll(texts, id => id + "\t[" + id + "]"));
		TestHost.Music(music);
		TestHost.Sounds(sounds);
		// The switch to GAME is made only after the intro state is reached within the limit given
		// to RunUntil; otherwise the constructor fails.
		Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.INTRO, 10));
		main.ChangeState(ScriptMain.GAME_STATE.GAME);
		// The order matters, because Loads consumes log entries in sequence. The game requests the
		// loading scene before the level scene.
		Loads("Loading_4", LoadingScene);
		Loads("01", LevelScene);
		Assert.True(Engine.RunUntil(() => manager.IsInitialised() && !manager.IsTransitioning(), 50));
	}

	public void Dispose()
	{
		// The flag is a static field on SteamLinkHook. Resetting it keeps one fact's hook state
		// out of the next fact in the Engine collection.
		SteamLinkHook.initialised = false;
	}

	// An object as a scene holds it: inactive until its scene is in, so fields are set before Awake.
	static GameObject Make(string name, GameObject parent)
	{
		// Unity's bool conversion on the parent treats a null or destroyed object as absent, so
		// the new object is placed at the scene root.
		return TestHost.Inactive(name, parent ? parent.transform : null);
	}

	static T Make<T>(string name, GameObject parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The button calls the named method on the target when pressed or tapped. Root passes a null
	/// target for back buttons and leaves the lookup to the game.
	/// </summary>
	static UIButton Button(string name, GameObject parent, MonoBehaviour target, string method)
	{
		UIButton button = Make<UIButton>(name, parent);
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	static GameObject Panel(string name, GameObject manager, bool deactivate = false)
	{
		GameObject panel = Make(name, manager);
		// Only the two top-level panels, MenuGameMain and MenuQuestlog, ask for their children to
		// be deactivated on dismiss. The sub-panels pass false.
		panel.AddComponent<UIPanel>().deactivateAllOnDismiss = deactivate;
		return panel;
	}

	// A sub-screen scene's root: tagged AssetManagerUI, with its back button.
	static GameObject Root(string name, string back = "ButtonCancel")
	{
		GameObject root = Make(name, null);
		root.tag = "AssetManagerUI";
		// The back button's method name comes from back: ButtonCancel by default, BackMenuQuestlog
		// for the quest log.
		Button("BackButton", root, null, back);
		return root;
	}

	/// <summary>
	/// Each press is followed by a few frames, so the menu scripts see the input and finish their
	/// reaction before the next assertion.
	/// </summary>
	static void Key(string button, int frames = 2)
	{
		Engine.Press(button);
		Engine.Run(frames);
	}

	/// <summary>
	/// Holding the button across several frames lets repeat-while-held behaviour act once per
	/// frame. Releasing it afterwards keeps the hold from leaking into later steps.
	/// </summary>
	static void Hold(string button, int frames)
	{
		Engine.Hold(button, true);
		Engine.Run(frames);
		Engine.Hold(button, false);
	}

	static void Back()
	{
		// Four frames give closing panels time to dismiss and resume the game before the caller
		// checks the state.
		Key("Back", 4);
	}

	// Opens the pause menu and moves its selection.
	void OpenMenu(params string[] moves)
	{
		// Five frames are allowed for the menu to open, and the pause is asserted before any move,
		// so a failed open is reported here.
		Key("Menu", 5);
		Assert.True(main.IsPaused());
		foreach (string move in moves) Key(move);
	}

	// Runs until the game asks for the scene, then adds what the scene holds, as the engine would.
	void Loads(string scene, System.Action build)
	{
		string line = "LoadLevelAdditiveAsync: " + scene;
		// Fails with the awaited line as its message if the game does not request the scene within
		// the limit.
		Assert.True(Engine.RunUntil(() => Engine.Log.IndexOf(line, seen) >= 0, 20), line);
		// The next search starts just past this match. Each call therefore consumes one request,
		// and a repeated request for the same scene needs its own Loads call.
		seen = Engine.Log.IndexOf(line, seen) + 1;
		// The scene is built only after the request is seen, matching the engine adding scene
		// content once asked.
		build();
	}

	// The text at the path under a loaded scene's root, and every text shown under the root.
	static string Text(string root, string path)
	{
		// GameObject.Find returns null for a missing root, so a missing scene or path fails here
		// with a null reference instead of a text mismatch.
		return GameObject.Find(root).transform.Find(path).GetComponent<SpriteText>().Text;
	}

	static List<string> Shown(string root)
	{
		List<string> shown = new List<string>();
		// Only texts on active objects are collected. Rows a screen has hidden therefore do not
		// count toward the Contains and DoesNotContain checks.
		foreach (SpriteText text in GameObject.Find(root).GetComponentsInChildren<SpriteText>())
			if (text.gameObject.active) shown.Add(text.Text);
		return shown;
	}

	void LoadingScene()
	{
		// Builds the in-game menu the loading scene provides: the HUD buttons wired to
		// ScriptMenuGame, and a panel manager holding the pause menu and the quest log panel.
		GameObject ui = Make("MenuGame", null);
		menu = ui.AddComponent<ScriptMenuGame>();
		menu.UICamera = Make<Camera>("UICamera", ui);
		menu.hintButton = Button("HintButton", ui, menu, "ButtonHint");
		menu.resetButton = Button("ResetButton", ui, menu, "ResetRoom");
		menu.commentaryButton = Button("CommentaryButton", ui, menu, "ShowCommentary");
		menu.questlogButton = Button("QuestlogButton", ui, menu, "ButtonQuestLog");
		menu.menuButton = Button("MenuButton", ui, menu, "ButtonMainMenu");
		GameObject panels = Make("Panels", ui);
		menu.panelManager = panels.AddComponent<UIPanelManager>();

		GameObject top = Panel("MenuGameMain", panels, true);
		pause = top.AddComponent<ScriptMenuGameMain>();
		string[] names = { "Options", "Buttons", "Map", "Evidence", "Comics", "Profile" };
		// The six pause buttons are indexed 0 to 5 in this order. The facts reach Map at index 2
		// with two SelectRight moves, Evidence with one SelectDown, and Comics with SelectDown
		// then SelectRight.
		pause.buttons = System.Array.ConvertAll(names, name => Button("Button" + name, top, pause, "Button" + name));
		pause.buyGame = Button("ButtonBuy", top, pause, "ButtonBuy");
		pause.selector = Make("SpriteIconSelector", top);
		pause.statusText = Make<SpriteText>("TextUIDynamic_Status", top);
		GameObject sub = Make("SubPanels", top);
		// The pause menu's sub-windows sit on their own panel manager. Closing one leaves
		// MenuGameMain as the current panel and the game still paused.
		pause.subMenuManager = sub.AddComponent<UIPanelManager>();
		GameObject panelOptions = Panel("PanelOptions", sub);
		options = panelOptions.AddComponent<ScriptMenuGameOptions>();
		options.selector = Make("SpriteIconSelectorOptions", panelOptions);
		options.sliderMusic = Make<UISlider>("SliderMusic", panelOptions);
		options.sliderSound = Make<UISlider>("SliderSound", panelOptions);
		options.buttonFullscreen = Make<UIStateToggleBtn>("ButtonFullscreen", panelOptions);
		options.buttonFullscreen.scriptWithMethodToInvoke = options;
		options.buttonFullscreen.methodToInvoke = "ToggleFullscreen";
		pause.scriptOptions = options;
		pause.scriptAchievements = Panel("PanelAchievements", sub).AddComponent<ScriptMenuGameAchievements>();
		pause.scriptMap = Panel("PanelMap", sub).AddComponent<ScriptMenuGameMap>();
		pause.scriptEvidence = Panel("PanelEvidence", sub).AddComponent<ScriptMenuGameEvidence>();
		pause.scriptComics = Panel("PanelComics", sub).AddComponent<ScriptMenuGameComics>();
		menu.scriptMenuGameMain = pause;
		menu.scriptMenuQuestlog = Panel("MenuQuestlog", panels, true).AddComponent<ScriptMenuQuestlog>();
		// Switched on only after every field is set, so the menu scripts' Awake and Start see a
		// complete hierarchy.
		ui.SetActiveRecursively(true);
	}

	// Room 01_01, the player outside it with the sprite sheets it copies, the game camera and the
	// level's string table.
	void LevelScene()
	{
		GameObject level = Make("Level", null);
		// Tagged Manager so the game can find the level root. The child named 01_01 is the room
		// that the constructor's wait expects the manager to enter.
		level.tag = "Manager";
		Make("01_01", level);
		GameObject sheets = Make("Sprites", level);
		// Sprite sheets the player copies, tagged AssetManagerTemp and placed under the level.
		sheets.tag = "AssetManagerTemp";
		Make<PackedSprite>("LucasSprite", sheets);
		Make<PackedSprite>("WolfSprite", sheets);
		GameObject probe = Make("ColliderObject", null);
		probe.AddComponent<ColliderObject>();
		// A small collider with a rigidbody carries the ColliderObject that TestHost.Player builds
		// the player around.
		probe.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
		probe.AddComponent<Rigidbody>();
		probe.transform.position = new Vector3(0, -100, 0);
		ObjectPlayer player = TestHost.Player(probe.GetComponent<ColliderObject>());
		manager = level.AddComponent<ManagerGame>();
		manager.player = player;
		manager.gameCamera = Make<Camera>("GameCamera", level);
		GameObject table = Make("GameStringTable", null);
		table.AddComponent<StringTable>();
		// Four separate roots are switched on: the probe, the player and the string table live
		// outside the level object.
		foreach (GameObject root in new[] { level, probe, player.gameObject, table }) root.SetActiveRecursively(true);
	}

	[Fact]
	public void MenuPausesUnderItsMusicAndBackResumes()
	{
		// Before the menu opens, the level's own track is playing.
		Assert.Equal("break_in", main.managerAudio.GetCurrentMusic());
		OpenMenu();
		Assert.Equal("pausemenu", main.managerAudio.GetCurrentMusic());
		Assert.Equal("[options]", pause.statusText.Text);
		// Opening the menu also turns off the game camera; the check after Back expects it on
		// again.
		Assert.False(manager.gameCamera.gameObject.active);
		Key("SelectRight");
		Assert.Equal("[buttons]", pause.statusText.Text);

		Back();
		Assert.False(main.IsPaused());
		Assert.Equal("break_in", main.managerAudio.GetCurrentMusic());
		Assert.True(manager.gameCamera.gameObject.active);
		// Resuming leaves the outer panel manager with no current panel.
		Assert.Null(menu.panelManager.CurrentPanel);
		TestHost.NoExceptions();
	}

	[Fact]
	public void OptionsSetMusicAndSoundVolumeAndFullScreen()
	{
		OpenMenu();
		// The selection starts on Options, so Confirm opens PanelOptions on the sub-panel manager
		// instead of loading a scene.
		Key("Confirm", 4);
		Assert.Equal("PanelOptions", pause.subMenuManager.CurrentPanel.name);
		// The music slider starts at 0.7.
		Assert.Equal(0.7f, options.sliderMusic.Value, 4);

		Hold("SelectRight", 5);
		// Holding for five frames should add 5 × 3 × 0.02 = 0.3, giving 1.0 for the music volume.
		Assert.Equal(0.7f + 5 * 3 * 0.02f, main.managerAudio.MusicVolume, 4);
		Key("SelectDown", 1);
		Hold("SelectLeft", 5);
		// SelectDown moves to the sound row. Five held frames of SelectLeft should take 0.3 off,
		// giving 0.7 for the sound volume.
		Assert.Equal(1f - 5 * 3 * 0.02f, main.managerAudio.SfxVolume, 4);
		Key("SelectDown", 1);
		// On the fullscreen row, SelectLeft leaves fullscreen off, SelectRight turns it on, and a
		// tap toggles it off again. Each change shows in Screen.fullScreen, the saved global data
		// and the toggle's state name.
		Key("SelectLeft", 1);
		Assert.False(Screen.fullScreen);
		Assert.False(main.dataGlobal.fullScreen);
		Assert.Equal("Unchecked", options.buttonFullscreen.StateName);
		Key("SelectRight", 1);
		Assert.True(Screen.fullScreen);
		Assert.True(main.dataGlobal.fullScreen);
		TestHost.Tap(options.buttonFullscreen);
		Assert.False(Screen.fullScreen);
		Assert.Equal("Unchecked", options.buttonFullscreen.StateName);

		// The first Back closes only the options sub-panel and leaves the game paused. The second
		// Back resumes.
		Back();
		Assert.Null(pause.subMenuManager.CurrentPanel);
		Assert.True(main.IsPaused());
		Back();
		Assert.False(main.IsPaused());
		TestHost.NoExceptions();
	}

	// The Achievements scene: 18 icons, each a sprite with an "On" animation and a button.
	PackedSprite[] OpenAchievements()
	{
		// The second pause button, whose status reads [buttons], is the one that leads to the
		// Achievements scene.
		OpenMenu("SelectRight");
		// Confirm is pressed without running frames, because Loads runs the engine itself until
		// the request appears.
		Engine.Press("Confirm");
		PackedSprite[] icons = new PackedSprite[18];
		Loads("Achievements_4", () =>
		{
			GameObject root = Root("Achievements");
			GameObject parent = Make("IconsAchievement", root);
			for (int i = 0; i < 18; i++)
			{
				icons[i] = Make<PackedSprite>("Icon" + i, parent);
				// Each icon gets a single animation named On, which the earned check expects to be
				// current on an earned icon.
				icons[i].animations = new UVAnimation[] { new UVAnimation { name = "On" } };
				Make<UIButton>("Button", icons[i].gameObject);
			}
			Make("SpriteIconSelectorAchievement", root);
			Make<SpriteText>("Text_Title", root);
			Make<SpriteText>("Text_Body", root);
			root.SetActiveRecursively(true);
		});
		// Five frames let the screen read the achievement values and show or hide each icon after
		// it is built.
		Engine.Run(5);
		return icons;
	}

	[Fact]
	public void EarnedAchievementsShowAsEarned()
	{
		// Only achievement index 2 is earned before the screen opens.
		main.Set("ACHIEVEMENT_2", "1");
		PackedSprite[] icons = OpenAchievements();
		// Icon index i uses title suffix i+1: icon 2 gives achievement_earned_title_03, and icon 0
		// gives the initial unearned_title_01.
		Assert.Equal("On", icons[2].GetCurAnim().name);
		Assert.False(icons[2].IsHidden());
		Assert.True(icons[0].IsHidden());
		Assert.True(icons[17].IsHidden());
		Assert.Equal("[achievement_unearned_title_01]", Text("Achievements", "Text_Title"));

		TestHost.Tap(icons[2].GetComponentInChildren<UIButton>());
		Assert.Equal("[achievement_earned_title_03]", Text("Achievements", "Text_Title"));
		Assert.Equal("[achievement_earned_body_03]", Text("Achievements", "Text_Body"));

		// The tap goes to the scene's BackButton. After three frames the scene is gone, and the
		// pause menu's selector is back with the game still paused.
		TestHost.Tap(GameObject.Find("BackButton").GetComponent<UIButton>());
		Engine.Run(3);
		Assert.Null(GameObject.Find("Achievements"));
		Assert.True(pause.selector.active);
		Assert.True(main.IsPaused());
		TestHost.NoExceptions();
	}

	// The player has unlocked nothing; entering the level unlocked all but LINK_TO_PAST and
	// TREASURE_HUNT, and moving right from icon 15 passes over those two to the row's start.
	[Fact]
	public async Task MovingTheSelectionSkipsLockedAchievementsWithoutHanging()
	{
		PackedSprite[] icons = OpenAchievements();
		// Tapping icon 15 selects it and shows the suffix 16 title.
		TestHost.Tap(icons[15].GetComponentInChildren<UIButton>());
		Assert.Equal("[achievement_unearned_title_16]", Text("Achievements", "Text_Title"));

		Engine.Press("SelectRight");
		// The frames run on a worker task, so a selection search that never ends shows up as a
		// timeout instead of blocking the fact.
		Task run = Task.Run(() => Engine.Run(2));
		// WhenAny returns the run only if it finishes within 5000 ms; otherwise the assertion
		// fails with the message.
		Assert.True(run == await Task.WhenAny(run, Task.Delay(5000)), "the selection loops for ever");
		// Suffix 13 is icon 12, the row's start.
		Assert.Equal("[achievement_unearned_title_13]", Text("Achievements", "Text_Title"));
		TestHost.NoExceptions();
	}

	[Fact]
	public void ChoosingTheMapBeforeItIsEnabledShowsOptionDisabledAndOpensNothing()
	{
		OpenMenu("SelectRight", "SelectRight");
		// Without MenuMapEnabled, the Map button's control is disabled and the status shows the
		// option_disabled text.
		Assert.False(pause.buttons[2].controlIsEnabled);
		Assert.Equal("[option_disabled]", pause.statusText.Text);

		Key("Confirm", 4);
		// Confirm on a disabled option must not request the Map scene, and the pause selector
		// stays active.
		Assert.DoesNotContain("LoadLevelAdditiveAsync: Map_4", Engine.Log);
		Assert.True(pause.selector.active);
		Back();
		Assert.False(main.IsPaused());
		TestHost.NoExceptions();
	}

	// A marker of the Map scene: its button, the travel data and the links to its neighbours.
	static UIButton Marker(string name, GameObject markers, int level, int room, string text)
	{
		UIButton button = Make<UIButton>(name, markers);
		InfoMapButton info = button.gameObject.AddComponent<InfoMapButton>();
		info.levelNum = level;
		info.roomNum = room;
		// The previous-stop fields are derived from the marker's own numbers: CityHub at level 3,
		// room 2 gets 2 and 3.
		info.lastLevelNum = level - 1;
		info.lastRoomNum = room + 1;
		info.buttonName = text;
		// Each marker gets a linker so the arrows can move between markers. Only museum to hub and
		// hub to park are linked, in both directions for the hub.
		button.gameObject.AddComponent<UIButtonLinker>();
		return button;
	}

	// Entering room 01_01 has unlocked the museum on the map; the city hub was seen before, the
	// park not yet. The markers are linked left to right.
	[Fact]
	public void MapShowsUnlockedMarkersAndTravelsToTheChosenOne()
	{
		main.Set("MenuMapEnabled", "1");
		main.Set("CityHub_NodeUnlocked", "2");
		main.Set("CityHub_LevelUnlocked", "2");
		// MuseumA_NodeUnlocked is already "1" from entering the room, before the map is opened.
		Assert.Equal("1", main.Get("MuseumA_NodeUnlocked"));
		OpenMenu("SelectRight", "SelectRight");
		Engine.Press("Confirm");
		GameObject map = null;
		Loads("Map_4", () =>
		{
			map = Root("Map");
			GameObject markers = Make("MapMarkers", map), overlays = Make("MapOverlays", map);
			UIButton museum = Marker("MuseumA", markers, 1, 1, "map_museum");
			UIButton hub = Marker("CityHub", markers, 3, 2, "map_cityhub");
			UIButton park = Marker("Park", markers, 7, 4, "map_park");
			museum.GetComponent<UIButtonLinker>().right = hub;
			hub.GetComponent<UIButtonLinker>().left = museum;
			hub.GetComponent<UIButtonLinker>().right = park;
			foreach (string area in new[] { "Museum", "CityHub", "Park" }) Make<PackedSprite>(area, overlays);
			Make<SpriteText>("TextUIDynamic_Status", Make("InterfaceGeneral", map));
			Make("LucasSprite", map);
			Make<UIButton>("SelectButton", map);
			map.SetActiveRecursively(true);
		});
		Engine.Run(4);
		Assert.Equal("map", main.managerAudio.GetCurrentMusic());
		// The park has no saved unlock, so its marker is hidden. The city hub, preset to "2", is
		// shown.
		Assert.True(map.transform.Find("MapMarkers/Park").GetComponent<UIButton>().IsHidden());
		Assert.False(map.transform.Find("MapMarkers/CityHub").GetComponent<UIButton>().IsHidden());
		Assert.Equal("[map_museum]", Text("Map", "InterfaceGeneral/TextUIDynamic_Status"));
		// Opening the map raises the museum's node value from "1" to "2".
		Assert.Equal("2", main.Get("MuseumA_NodeUnlocked"));
		Assert.True(map.transform.Find("MapOverlays/Museum").gameObject.active);
		// Only the city hub's overlay is inactive; the museum and park overlays stay active.
		Assert.False(map.transform.Find("MapOverlays/CityHub").gameObject.active);
		Assert.True(map.transform.Find("MapOverlays/Park").gameObject.active);

		Key("SelectRight");
		// After two SelectRight presses, the status reads the city hub's text.
		Key("SelectRight");
		Assert.Equal("[map_cityhub]", Text("Map", "InterfaceGeneral/TextUIDynamic_Status"));
		Key("Confirm", 3);
		// Confirm on the city hub travels. The test expects current level and room 2, last level
		// 1, the travel flags set, and the game unpaused with the map flag cleared.
		Assert.Equal(2, main.GetCurrentLevel());
		Assert.Equal(2, main.GetCurrentRoom());
		Assert.Equal(1, main.GetLastLevel());
		Assert.Equal("1", main.Get("UsedMapToTravel"));
		Assert.Equal("0", main.Get("10_TintOn"));
		Assert.True(main.levelTransitioning);
		Assert.False(main.IsPaused());
		Assert.False(menu.GetMapChangeLevel());
		// Unity's == reports a destroyed object as null, whereas Assert.Null checks the plain
		// reference. The map root is therefore checked with ==, as are the destroyed objects later
		// in the file.
		Assert.True(map == null);
		// The travel ends in a request for scene 03, which needs no content here.
		Loads("03", () => { });
		TestHost.NoExceptions();
	}

	static GameObject EvidenceImage()
	{
		GameObject image = Make("Image", null);
		// Tagged EvidenceImage so the evidence screen can find the image that each evidence scene
		// adds.
		image.tag = "EvidenceImage";
		image.SetActiveRecursively(true);
		return image;
	}

	[Fact]
	public void EvidencePagesThroughCollectedEvidenceWithTheirTitles()
	{
		main.Set("MenuEvidenceEnabled", "1");
		// Evidence indexes 3 and 7 are collected. The screen requests Evidence04_4 and
		// Evidence08_4 and shows titles 04 and 08, one higher than each index.
		main.Set("EVIDENCE_3", "1");
		main.Set("EVIDENCE_7", "1");
		OpenMenu("SelectDown");
		Assert.Equal("[evidence]", pause.statusText.Text);
		Engine.Press("Confirm");
		UIButton left = null, right = null;
		Loads("Evidence_4", () =>
		{
			GameObject root = Root("Evidence");
			Make<SpriteText>("TextUIDynamic_Title", root);
			Make<SpriteText>("TextUIDynamic_Body", root);
			left = Button("ButtonArrowLeft", root, null, "ButtonLeft");
			right = Button("ButtonArrowRight", root, null, "ButtonRight");
			root.SetActiveRecursively(true);
		});
		GameObject first = null, second = null;
		Loads("Evidence04_4", () => first = EvidenceImage());
		Engine.Run(2);
		Assert.Equal("[evidence_title_04]", Text("Evidence", "TextUIDynamic_Title"));
		Assert.Equal("[evidence_body_04]", Text("Evidence", "TextUIDynamic_Body"));
		// The loaded image is moved under the same parent as the evidence panel.
		Assert.Same(pause.scriptEvidence.transform.parent, first.transform.parent);
		// The first collected item has nothing before it, so the left arrow is disabled.
		Assert.False(left.controlIsEnabled);

		// The tap changes the title at once; the next image's scene is requested afterwards.
		TestHost.Tap(right);
		Assert.Equal("[evidence_title_08]", Text("Evidence", "TextUIDynamic_Title"));
		Loads("Evidence08_4", () => second = EvidenceImage());
		Key("Back", 3);	// while the image loads: ignored
		Assert.NotNull(GameObject.Find("Evidence"));
		// By then the first image is destroyed. With the last item shown, only the left arrow is
		// enabled.
		Assert.True(first == null);
		Assert.False(right.controlIsEnabled);
		Assert.True(left.controlIsEnabled);

		Back();
		Assert.Null(GameObject.Find("Evidence"));
		// Closing the evidence screen also destroys the image it holds.
		Assert.True(second == null);
		TestHost.NoExceptions();
	}

	// The Comics scene: loading text, arrows, the info panel and the scroll list with its item.
	static void ComicsScene()
	{
		GameObject root = Root("Comics");
		Make<SpriteTextExt>("TextUI_Loading", root);
		Make<SpriteManager>("SpriteManagerUI", root);
		// Each arrow button carries the method name that matches its direction.
		foreach (string arrow in new[] { "Up", "Down", "Left", "Right" }) Button("ButtonArrow" + arrow, root, null, "Button" + arrow);
		GameObject info = Make("InfoPanel", root);
		Make<SpriteText>("Text_Title", info);
		Make<SpriteText>("Text_Body", info);
		Make<UIScrollList>("ComicScrollList", root);
		Make<UIListItem>("ComicListItem", root);
		root.SetActiveRecursively(true);
	}

	// A comic or art page scene: the page tagged ComicPage with one sprite per piece.
	static ComicPage Page(int pieces, ScriptComic.COMIC comic, ScriptArtPage.ART_PAGE art = ScriptArtPage.ART_PAGE.TOTAL)
	{
		GameObject go = Make("Page", null);
		go.tag = "ComicPage";
		ComicPage page = go.AddComponent<ComicPage>();
		page.comic = comic;
		page.artPage = art;
		page.pieces = new GameObject[pieces];
		// One PackedSprite per piece. The comics screen hides the sprites of uncollected pieces.
		for (int i = 0; i < pieces; i++) page.pieces[i] = Make<PackedSprite>("Piece" + i, go).gameObject;
		go.SetActiveRecursively(true);
		return page;
	}

	static bool Enabled(string button)
	{
		return GameObject.Find(button).GetComponent<UIButton>().controlIsEnabled;
	}

	[Fact]
	public void ComicsShowCollectedComicsAndOnlyTheirCollectedPieces()
	{
		// Comic 0 has pieces 0 to 2 set, and comic 2 has only piece 1 set.
		for (int piece = 0; piece < 3; piece++) main.Set("COMIC_0_" + piece, "1");
		main.Set("COMIC_2_1", "1");
		OpenMenu("SelectDown", "SelectRight");
		Assert.Equal("[comics]", pause.statusText.Text);
		Engine.Press("Confirm");
		Loads("Comics_4", ComicsScene);
		ComicPage page = null, partial = null;
		// The complete comic 0 loads as the full page Comic_4_1, tagged COMIC_01.
		Loads("Comic_4_1", () => page = Page(3, ScriptComic.COMIC.COMIC_01));
		Engine.Run(3);
		Assert.True(pause.scriptComics.WindowShown());
		// The page is moved inside the scroll list, so its grandparent is ComicScrollList.
		Assert.Equal("ComicScrollList", page.transform.parent.parent.name);
		Assert.False(Enabled("ButtonArrowLeft"));
		Assert.True(Enabled("ButtonArrowRight"));

		Engine.Press("SelectRight");
		// Comic 2 is incomplete, so its five-piece scene Comic_4_3_Pieces is requested and the
		// previous page is destroyed.
		Loads("Comic_4_3_Pieces", () => partial = Page(5, ScriptComic.COMIC.COMIC_03));
		Engine.Run(3);
		Assert.True(page == null);
		// Only piece 1, the one collected, stays visible.
		Assert.Equal(new[] { true, false, true, true, true }, System.Array.ConvertAll(partial.pieces, piece => piece.GetComponent<PackedSprite>().IsHidden()));
		// Comic 2 is the last collected, so the right arrow is disabled.
		Assert.False(Enabled("ButtonArrowRight"));

		Back();
		Assert.Null(GameObject.Find("Comics"));
		Assert.True(partial == null);
		// Back from the comics screen returns to the pause menu, so the game stays paused.
		Assert.True(main.IsPaused());
		TestHost.NoExceptions();
	}

	// On a 600-pixel screen a one-screen page spans just the view that CameraFixer gives the camera.
	[Fact]
	public void AOneScreenPageMatchesTheCameraAtA600PixelScreen()
	{
		// Screen.height is set for this fact only. The finally block puts it back to 768, so the
		// facts that follow see that height.
		Screen.height = 600;
		try
		{
			Camera camera = new GameObject("UICamera").AddComponent<Camera>();
			camera.gameObject.AddComponent<CameraFixer>();
			// A page without pieces is enough here: SetupPosition places it from the camera's
			// orthographic size, not from its pieces.
			ComicPage page = Page(0, ScriptComic.COMIC.TOTAL);
			page.singleScreen = true;
			page.SetupPosition();
			Assert.Equal(-camera.orthographicSize, page.transform.localPosition.y);
		}
		finally
		{
			Screen.height = 768;
		}
	}

	// The apartment's art book opens the comics window straight on the art pages held and closes
	// back into the game.
	[Fact]
	public void ArtBookShowsTheArtPagesHeldAndClosesIntoTheGame()
	{
		// Art page indexes 4 and 9 are held. They are requested as ArtPage_4_5 and ArtPage_4_10,
		// with titles 05 and 10.
		main.Set("ART_PAGE_4", "1");
		main.Set("ART_PAGE_9", "1");
		// The art book is opened straight through the in-game menu, not from the pause menu.
		menu.LoadArtBook();
		Loads("Comics_4", ComicsScene);
		Loads("ArtPage_4_5", () => Page(1, ScriptComic.COMIC.TOTAL, ScriptArtPage.ART_PAGE.ART_PAGE_05));
		Engine.Run(3);
		Assert.True(main.IsPaused());
		// Opening it pauses the game and turns the UI camera on.
		Assert.True(menu.UICamera.gameObject.active);
		Assert.Equal("[artbook_title_05]", Text("Comics", "InfoPanel/Text_Title"));

		Engine.Press("SelectRight");
		Loads("ArtPage_4_10", () => Page(1, ScriptComic.COMIC.TOTAL, ScriptArtPage.ART_PAGE.ART_PAGE_10));
		Engine.Run(3);
		Assert.Equal("[artbook_title_10]", Text("Comics", "InfoPanel/Text_Title"));

		// Back from the art book resumes the game instead of showing the pause menu. It also
		// clears the art book flag and returns the comics window to COMICBOOK.
		Back();
		Assert.False(main.IsPaused());
		Assert.False(menu.GetShowArtBook());
		Assert.Equal(ScriptMenuGameComics.TYPE.COMICBOOK, ((ScriptMenuGameComics)pause.scriptComics).type);
		Assert.True(manager.gameCamera.gameObject.active);
		Assert.Equal("break_in", main.managerAudio.GetCurrentMusic());
		TestHost.NoExceptions();
	}

	// The Questlog scene: row templates for quests and items, selectors, the texts, the item's
	// picture and frame, and the arrows; its back button calls the in-game menu.
	static void QuestlogScene()
	{
		// The quest log's back button calls BackMenuQuestlog instead of ButtonCancel.
		GameObject root = Root("Questlog", "BackMenuQuestlog");
		GameObject quest = Make("QuestList", root), item = Make("InventoryList", root);
		// Each list gets one row template with a text and a button; the item list's row also has
		// an icon.
		foreach (GameObject row in new[] { quest, item })
		{
			Make<SpriteText>("Text", row);
			Make<UIButton>("Button", row);
		}
		Make<PackedSprite>("Icon", item);
		Make("SelectorText", root);
		Make("SpriteIconSelectorInventory", root);
		Make<PackedSprite>("SpriteInventory", root);
		Make<PackedSprite>("SpriteIconFrame", root);
		foreach (string text in new[] { "Title1", "Title2", "SubTitle1", "SubTitle2", "Body2", "InventoryBody" }) Make<SpriteText>("Text_" + text, root);
		foreach (string arrow in new[] { "Up", "Down", "Left", "Right" }) Button("ButtonArrow_" + arrow, root, null, "Button" + arrow);
		root.SetActiveRecursively(true);
	}

	// A quest the player has just been given opens the log on it; the pages turn from active
	// quests to items held to completed quests.
	[Fact]
	public void QuestLogShowsActiveQuestsItemsAndCompletedQuestsPageByPage()
	{
		// Main quest 2 and optional quest 1 are set to "1", and main quest 0 to "2". Quest 0 later
		// appears on the completed page as quest_complete_title_01.
		main.Set("QUESTMAIN_2", "1");
		main.Set("QUESTMAIN_0", "2");
		main.Set("QUESTOPTIONAL_1", "1");
		main.Set("INVENTORY_1", "1");
		main.Set("INVENTORY_3", "1");
		// Adding HEAD_HOME just before the QuestLog key is pressed makes the log open on that
		// quest.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.HEAD_HOME);
		Engine.Press("QuestLog");
		Loads("Questlog_4", QuestlogScene);
		Engine.Run(3);
		Assert.True(main.IsPaused());
		Assert.Equal("[quest_log]", Text("Questlog", "Text_Title1"));
		// Active main quests are listed under main_quest_title's section with their own titles,
		// and optional quests under optional_quest_title.
		foreach (string row in new[] { "[quest_title_03]", "[quest_title_06]", "[optional_quest_title]", "[optional_quest_title_02]" })
			Assert.Contains(row, Shown("Questlog"));
		// The subtitle shows the selected entry's title in upper case, and the body its text.
		Assert.Equal("[QUEST_TITLE_06]", Text("Questlog", "Text_SubTitle2"));
		Assert.Equal("[quest_body_06]", Text("Questlog", "Text_Body2"));
		Key("SelectDown");
		Assert.Equal("[OPTIONAL_QUEST_TITLE_02]", Text("Questlog", "Text_SubTitle2"));

		// Each SelectRight turns a page: active quests, then items held, then completed quests.
		// SelectLeft turns back.
		Key("SelectRight");
		Assert.Equal("[inventory]", Text("Questlog", "Text_Title1"));
		Assert.Contains("[inventory_title_02]", Shown("Questlog"));
		Assert.Contains("[inventory_title_04]", Shown("Questlog"));
		Assert.DoesNotContain("[quest_title_06]", Shown("Questlog"));
		Assert.Equal("[INVENTORY_TITLE_02]", Text("Questlog", "Text_SubTitle2"));
		// The items page opens on inventory index 1, titled 02; inventory 3 is listed as 04.
		Assert.Equal("[inventory_body_02]", Text("Questlog", "Text_InventoryBody"));

		Key("SelectRight");
		Assert.Contains("[quest_complete_title]", Shown("Questlog"));
		Assert.Contains("[quest_complete_title_01]", Shown("Questlog"));
		Assert.DoesNotContain("[inventory_title_02]", Shown("Questlog"));
		Key("SelectLeft");
		Assert.Equal("[inventory]", Text("Questlog", "Text_Title1"));

		// The quest log's back button returns straight to the game, unpaused, with the game camera
		// on.
		TestHost.Tap(GameObject.Find("Questlog").transform.Find("BackButton").GetComponent<UIButton>());
		Engine.Run(3);
		Assert.False(main.IsPaused());
		Assert.Null(GameObject.Find("Questlog"));
		Assert.True(manager.gameCamera.gameObject.active);
		TestHost.NoExceptions();
	}

	// A new item opens the book by itself once the player may act, on the items page at that item.
	[Fact]
	public void ANewItemOpensTheBookOnItsPageOnceThePlayerMayAct()
	{
		main.Set("INVENTORY_1", "1");
		// During a cutscene the new item is recorded, but the book does not open and the game is
		// not paused.
		manager.CutsceneStart();
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.KEYCARD);
		Engine.Run(3);
		Assert.False(main.IsPaused());
		// Ending the cutscene is what makes the game request the quest log scene.
		manager.CutsceneEnd();
		Loads("Questlog_4", QuestlogScene);
		Engine.Run(3);
		Assert.Equal("[inventory]", Text("Questlog", "Text_Title1"));
		// The book opens on the items page with KEYCARD selected; its subtitle reads
		// INVENTORY_TITLE_04.
		Assert.Equal("[INVENTORY_TITLE_04]", Text("Questlog", "Text_SubTitle2"));

		Back();
		Assert.False(main.IsPaused());
		// Once the book is closed, the menu's pending new item is back to TOTAL.
		Assert.Equal(ScriptInventory.INVENTORY.TOTAL, menu.GetNewInventory());
		TestHost.NoExceptions();
	}
}
