/*
 * Boots the game with its own rows of the string table, goes through the intro to the MENU state
 * and, once MainMenu_4 is requested, builds the objects ScriptMenuMain works with, then drives the
 * menu by taps on the bound buttons and by key presses. Saved writes profile slots and must run
 * before ToMenu; ToMenu must run before any tap, since it fills the buttons map and sets the
 * scene. The checks read the texts, panels and icons built here, the globals held by ScriptMain,
 * the save slots, and the engine log of load, URL and quit requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The main menu as the game joins it: a start with Steam running, the intro, then what the
// MainMenu scene holds (the root tagged Manager with ScriptMenuMain, its panel manager, panels,
// texts, selectors and the buttons bound to the menu by method name), built once the game has
// asked for MainMenu_4.
[Collection("Engine")]
public class MainMenuTests : System.IDisposable
{
	ScriptMain main;
	ScriptMenuMain menu;
	GameObject scene;
	SpriteText confirmHeader;
	/// <summary>
	/// The newspaper's count texts by object name, filled in by MainMenuScene.
	/// </summary>
	Dictionary<string, SpriteText> counts = new Dictionary<string, SpriteText>();
	/// <summary>
	/// Every button MainMenuScene builds, keyed by the method it invokes.
	/// </summary>
	Dictionary<string, UIButton> buttons = new Dictionary<string, UIButton>();

	// The menu's rows of the string table, in the test's own words.
	static readonly string[] rows = {
		"new_profile\tNew Game",
		"complete\tComplete",
		"profile_string\tProfile",
		"profile_1\tProfile 1",
		"profile_2\tProfile 2",
		"profile_3\tProfile 3",
		"erase_profile\tErase",
		"cancel\tCancel",
		"credits_status\tCredits",
		"title_quit\tQuit the game?",
		"title_erase_profile_01\tErase ",
		"title_erase_profile_02\t?",
		"credits_title_original_concept\tOriginal Concept",
	};

	public MainMenuTests()
	{
		main = TestHost.NewGame(true, rows);
		TestHost.Sounds("sfx_button_click", "sfx_newspaper_pickup", "sfx_newspaper_back", "sfx_newspaper_throwout", "sfx_screen_in", "sfx_screen_out");
	}

	public void Dispose()
	{
		SteamLinkHook.initialised = false;
	}

	// A profile's slot as an earlier run saved it; the other profiles are fresh, Profile 1 active.
	void Saved(int profile, int level, int room, int completion, params string[] keysAndValues)
	{
		// The three profiles, each with a save in slot 0, are made only on the first call, so a
		// second call keeps the first one's save.
		if (SaveGameMaster.GetProfileCount() == 0)
			for (int i = 1; i <= 3; ++i)
			{
				SaveGameMaster.CreateProfile("Profile " + i);
				SaveGameMaster.instance.Save("Profile " + i, 0, "DefaultSave");
			}
		// globals is replaced with just the given pairs, passed as key, value, key, value; an odd
		// count would index past the array's end.
		main.globals = new Hashtable();
		for (int i = 0; i < keysAndValues.Length; i += 2) main.Set(keysAndValues[i], keysAndValues[i + 1]);
		main.currentLevel = level;
		main.currentRoom = room;
		// Completion is kept per profile: 800 shows as 25% and 1600 as 50% in the tests below.
		main.SetCurrentCompletionAmount(profile, completion);
		// Only this profile's slot 0 is written; the globals stay in memory, and the tests check
		// they are empty once the menu is up.
		SaveGameMaster.instance.Save("Profile " + profile, 0, "DefaultSave");
		// Profile 1 is left active whichever profile was written.
		SaveGameMaster.SetActiveProfile("Profile 1");
	}

	void Button(string method)
	{
		UIButton button = TestHost.Child<UIButton>(method, scene.transform);
		// A tap calls the method of that name on the menu.
		button.scriptWithMethodToInvoke = menu;
		button.methodToInvoke = method;
		buttons[method] = button;
	}

	void MainMenuScene()
	{
		scene = new GameObject("MainMenu");
		scene.tag = "Manager";
		menu = scene.AddComponent<ScriptMenuMain>();
		UIPanelManager manager = TestHost.Child<UIPanelManager>("PanelManager", scene.transform);
		menu.panelManager = manager;
		// The tests use panel 0 for the profile screen, 1 for the newspaper and 3 for the credits.
		menu.panels = new UIPanel[4];
		for (int i = 0; i < 4; ++i) menu.panels[i] = TestHost.Child<UIPanel>("Panel" + i, manager);
		// Panel 3 rests at y 21; the credits test expects 0 while it is shown and 21 again after
		// Back.
		menu.panels[3].transform.localPosition = new Vector3(0, 21, 0);
		menu.profileCompletionText = new SpriteText[6];
		for (int i = 0; i < 6; ++i) menu.profileCompletionText[i] = TestHost.Child<SpriteText>("TextProfile" + i, menu.panels[0]);
		menu.selectorProfile = new GameObject[3];
		for (int i = 0; i < 3; ++i) menu.selectorProfile[i] = TestHost.Child("SelectorProfile" + i, menu.panels[0]);
		menu.selectorTrash = TestHost.Child("SelectorTrash", menu.panels[0]);
		menu.selectorCredits = TestHost.Child("SelectorCredits", menu.panels[0]);
		menu.iconsProfile = TestHost.Child("IconsProfile", menu.panels[0]);
		menu.iconsTrash = TestHost.Child("IconsTrash", menu.panels[0]);
		menu.statusText = TestHost.Child<SpriteText>("StatusText", scene.transform);
		menu.newspaperTitles = new SpriteTextExt[3];
		for (int i = 0; i < 3; ++i) menu.newspaperTitles[i] = TestHost.Child<SpriteTextExt>("Title" + i, menu.panels[1]);
		menu.newspaperBodies = new GameObject[10];
		for (int i = 0; i < 10; ++i) menu.newspaperBodies[i] = TestHost.Child("Body" + i, menu.panels[1]);
		menu.newspaperDynamicText = TestHost.Child("DynamicText", menu.panels[1]);
		foreach (string name in new string[] { "ComicsFound", "OddSpot", "PercentageComplete", "QuestsCompleted", "SafesCracked", "TreasureSwiped" })
			counts[name] = TestHost.Child<SpriteText>(name, menu.newspaperDynamicText.transform);
		GameObject credits = TestHost.Child("Credits", menu.panels[3]);
		credits.tag = "LoadScreen";
		TestHost.Child<SpriteText>("Text_HeaderA", credits.transform);
		TestHost.Child<SpriteText>("Text_Body", credits.transform);
		menu.windowConfirm = TestHost.Child<UIPanel>("WindowConfirm", manager);
		confirmHeader = TestHost.Child<SpriteText>("TextUI_Header", menu.windowConfirm);
		menu.panelMenuUpsell = TestHost.Child<UIPanel>("PanelUpsell", manager);
		// The upsell panel's resting y of 10 is checked again when the upsell closes.
		menu.panelMenuUpsell.transform.localPosition = new Vector3(0, 10, 0);
		menu.scriptMenuUpsell = TestHost.Child<ScriptMenuUpsell>("WindowUpsell", menu.panelMenuUpsell);
		foreach (string method in new string[] { "ButtonProfile1", "ButtonProfile2", "ButtonProfile3", "ButtonTrash", "ButtonCredits", "ButtonConfirm", "ButtonCancel", "ButtonBuy", "GotoMoregames", "GotoRateApp" })
			Button(method);
		// Built like the other buttons; in the full game the menu removes it, as the link test
		// checks.
		menu.buttonBuy = buttons["ButtonBuy"].gameObject;
		foreach (string method in new string[] { "ToggleMusic", "ToggleSound" })
		{
			// Named Button plus the method, so Toggle("ButtonToggleMusic") finds it.
			UIStateToggleBtn toggle = TestHost.Child<UIStateToggleBtn>("Button" + method, scene.transform);
			toggle.scriptWithMethodToInvoke = menu;
			toggle.methodToInvoke = method;
		}
	}

	// From the start through the intro to the MENU state, then the menu scene comes in.
	void ToMenu()
	{
		Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.INTRO));
		Engine.Run(2);
		Engine.Press("Confirm");
		// The scene is built only after MainMenu_4 is requested, and three frames let the menu
		// start with it.
		Assert.True(Engine.RunUntil(() => Engine.Log.Contains("LoadLevelAdditiveAsync: MainMenu_4"), 10));
		Assert.Equal(ScriptMain.GAME_STATE.MENU, main.gameState);
		MainMenuScene();
		Engine.Run(3);
	}

	void Keys(params string[] keys)
	{
		foreach (string key in keys)
		{
			Engine.Press(key);
			// Two frames after each press let the menu act on it.
			Engine.Run(2);
		}
	}

	static List<string> Loads()
	{
		List<string> loads = new List<string>();
		// 24 is the length of the prefix "LoadLevelAdditiveAsync: ", so each entry is the bare
		// scene name.
		foreach (string line in Engine.Log)
			if (line.StartsWith("LoadLevelAdditiveAsync: ")) loads.Add(line.Substring(24));
		return loads;
	}

	void StartsTheGameAt(string level)
	{
		// Confirm on the shown newspaper starts the profile's game; GAME must follow within 5
		// steps.
		Engine.Press("Confirm");
		Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.GAME, 5));
		Engine.Run(3);
		List<string> loads = Loads();
		// The last two load requests must be the loading scene, then the level's scene, such as 01
		// for a new game.
		Assert.Equal(new string[] { "Loading_4", level }, loads.GetRange(loads.Count - 2, 2));
		// A destroyed Unity object tests false, so the menu scene must be gone.
		Assert.False(scene);
	}

	[Fact]
	public void ANewProfileShowsItsNewspaperAndConfirmStartsTheFirstLevel()
	{
		ToMenu();
		// Starting with no profiles makes three.
		Assert.Equal(3, SaveGameMaster.GetProfileCount());
		Assert.Equal("New Game", menu.profileCompletionText[1].Text);
		// The status line is the profile's name row followed by its completion in brackets.
		Assert.Equal("Profile 1(0%)", menu.statusText.Text);

		// A tap makes the profile active and, two frames later, shows its newspaper.
		TestHost.Tap(buttons["ButtonProfile2"]);
		Assert.Equal("Profile 2", SaveGameMaster.GetActiveProfile());
		Assert.Equal("Profile 2(0%)", menu.statusText.Text);
		Engine.Run(2);
		Assert.Same(menu.panels[1], menu.panelManager.CurrentPanel);
		// For a new profile, title 1 and body 6 show and every count is zero.
		Assert.True(menu.newspaperTitles[1].gameObject.active);
		Assert.False(menu.newspaperTitles[0].gameObject.active);
		Assert.True(menu.newspaperBodies[6].active);
		Assert.Equal("0%", counts["PercentageComplete"].Text);
		Assert.Equal("0", counts["QuestsCompleted"].Text);
		Assert.Empty(main.globals);

		StartsTheGameAt("01");
		TestHost.NoExceptions();
	}

	[Fact]
	public void AProfileWithProgressShowsItsCountsAndContinuesWhereItWasSaved()
	{
		// Profile 2 at level index 4, room 3 and 800 completion; SafesCracked feeds its own count,
		// TreasureCount feeds TreasureSwiped and COMIC_1_0 feeds ComicsFound.
		Saved(2, 4, 3, 800, "LastNewspaperQuest", "16", "QUESTMAIN_16", "2", "SafesCracked", "2", "TreasureCount", "5", "COMIC_1_0", "1");
		ToMenu();
		Assert.Equal("25%", menu.profileCompletionText[1].Text);
		Assert.Equal("Complete", menu.profileCompletionText[4].Text);
		Assert.Empty(main.globals);

		// SelectRight moves from Profile 1 to Profile 2; Confirm then opens its newspaper.
		Keys("SelectRight");
		Assert.Equal("Profile 2(25%)", menu.statusText.Text);
		Keys("Confirm");
		Assert.Same(menu.panels[1], menu.panelManager.CurrentPanel);
		Assert.True(menu.newspaperBodies[2].active);
		Assert.False(menu.newspaperBodies[6].active);
		Assert.Equal("25%", counts["PercentageComplete"].Text);
		Assert.Equal("1", counts["QuestsCompleted"].Text);
		Assert.Equal("2", counts["SafesCracked"].Text);
		Assert.Equal("5", counts["TreasureSwiped"].Text);
		Assert.Equal("1", counts["ComicsFound"].Text);

		// Level index 4 loads scene 05, and the saved room and globals come back.
		StartsTheGameAt("05");
		Assert.Equal(3, main.currentRoom);
		Assert.Equal("2", main.Get("SafesCracked"));
		TestHost.NoExceptions();
	}

	[Fact]
	public void ErasingAProfileLeavesAFreshSaveAndTheOthersUntouched()
	{
		Saved(2, 4, 3, 800, "SafesCracked", "2");
		Saved(3, 6, 2, 1600, "SafesCracked", "4");
		ToMenu();
		// Profile 3 looked at and left: its globals are the current ones.
		TestHost.Tap(buttons["ButtonProfile3"]);
		Engine.Run(2);
		Assert.Equal("4", counts["SafesCracked"].Text);
		Keys("Back");
		// Back from the newspaper returns to the profile screen and its icons.
		Assert.True(menu.iconsProfile.active);

		TestHost.Tap(buttons["ButtonTrash"]);
		Engine.Run(2);
		// Trash mode swaps the profile icons for the trash icons, and a profile tap then asks
		// before erasing.
		Assert.True(menu.iconsTrash.active);
		TestHost.Tap(buttons["ButtonProfile2"]);
		Engine.Run(2);
		Assert.Same(menu.windowConfirm, menu.panelManager.CurrentPanel);
		// The header joins the title_erase_profile_01 row, the profile name in quotes and the
		// title_erase_profile_02 row.
		Assert.Equal("Erase \"Profile 2\"?", confirmHeader.Text);
		TestHost.Tap(buttons["ButtonConfirm"]);
		Engine.Run(2);

		// The erased profile is back to zero and New Game; its slot is written afresh rather than
		// removed, and there are still three profiles.
		Assert.Equal(0, main.GetCurrentCompletionAmount(2));
		Assert.Equal("New Game", menu.profileCompletionText[1].Text);
		Assert.True(SaveGameMaster.SaveGameExists("Profile 2", 0));
		Assert.Equal(3, SaveGameMaster.GetProfileCount());
		Assert.Equal(1600, main.GetCurrentCompletionAmount(3));
		Assert.Equal("50%", menu.profileCompletionText[2].Text);
		Assert.Null(menu.panelManager.CurrentPanel);

		// The erased profile starts a new game; its fresh save held Profile 3's globals.
		TestHost.Tap(buttons["ButtonProfile2"]);
		Engine.Run(2);
		Assert.Empty(main.globals);
		Assert.Equal("0", counts["SafesCracked"].Text);
		StartsTheGameAt("01");
		TestHost.NoExceptions();
	}

	// Back on the erase question, or Confirm with the credits slot picked for erasing: back on the
	// profile screen with nothing erased.
	[Theory]
	[InlineData("SelectLeft", "Confirm", "Back")]
	[InlineData("SelectRight", "Confirm")]
	public void NothingIsErasedWithoutConfirmingAProfile(params string[] keys)
	{
		Saved(3, 6, 2, 1600, "SafesCracked", "4");
		ToMenu();
		TestHost.Tap(buttons["ButtonTrash"]);
		Engine.Run(2);
		Keys(keys);

		// Either way the menu is back on the profile icons with no confirm window, and Profile 3's
		// completion, text and globals are intact.
		Assert.True(menu.iconsProfile.active);
		Assert.False(menu.iconsTrash.active);
		Assert.NotSame(menu.windowConfirm, menu.panelManager.CurrentPanel);
		Assert.Equal(1600, main.GetCurrentCompletionAmount(3));
		Assert.Equal("50%", menu.profileCompletionText[2].Text);
		TestHost.Tap(buttons["ButtonProfile3"]);
		Engine.Run(2);
		Assert.Equal("4", counts["SafesCracked"].Text);
		TestHost.NoExceptions();
	}

	[Fact]
	public void CreditsRollFromTheMenuAndBackStopsThem()
	{
		ToMenu();
		TestHost.Tap(buttons["ButtonCredits"]);
		Engine.Run(2);
		Assert.Same(menu.panels[3], menu.panelManager.CurrentPanel);
		// Shown, panel 3 comes to y 0, and the credits are made as objects tagged Destroy whose
		// texts come from rows such as credits_title_original_concept.
		Assert.Equal(0f, menu.panels[3].transform.localPosition.y);
		GameObject[] parts = GameObject.FindGameObjectsWithTag("Destroy");
		Assert.Contains(parts, p => p.GetComponent<SpriteText>().Text == "Original Concept");

		Keys("Back");
		// Back destroys every part and returns the panel to y 21; 600 more frames make none again.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Destroy"));
		Assert.Equal(21f, menu.panels[3].transform.localPosition.y);
		Assert.Equal("Credits", menu.statusText.Text);
		Engine.Run(600);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Destroy"));
		TestHost.NoExceptions();
	}

	[Fact]
	public void BackOnTheProfileScreenAsksBeforeQuitting()
	{
		ToMenu();
		Keys("Back");
		// The first Back only opens the confirm window; Confirm then quits within 5 steps.
		Assert.False(Engine.QuitRequested);
		Assert.Same(menu.windowConfirm, menu.panelManager.CurrentPanel);
		Assert.Equal("Quit the game?", confirmHeader.Text);

		Engine.Press("Confirm");
		Assert.True(Engine.RunUntil(() => Engine.QuitRequested, 5));
		TestHost.NoExceptions();
	}

	static UIStateToggleBtn Toggle(string name)
	{
		return GameObject.Find(name).GetComponent<UIStateToggleBtn>();
	}

	// Taps on the toggles mute and unmute; the mutes and the toggles' states outlive a restart.
	[Fact]
	public void MusicAndSoundTogglesMuteTheAudioAndShowTheirState()
	{
		// The menu music comes from TestHost.Music; the click sound is the child of ScriptMain
		// that the constructor registered.
		ScriptAudio music = TestHost.Music("mainmenu")[0];
		ScriptAudio click = main.transform.Find("sfx_button_click").GetComponent<ScriptAudio>();
		ToMenu();
		Engine.Run(50);
		// Unchecked means not muted; each tap flips both the mute and the state name.
		Assert.Equal("Unchecked", Toggle("ButtonToggleMusic").StateName);
		TestHost.Tap(Toggle("ButtonToggleMusic"));
		// Music and sound mute apart: muting the music leaves the click audible.
		Assert.True(music.GetComponent<AudioSource>().mute);
		Assert.False(click.GetComponent<AudioSource>().mute);
		Assert.Equal("Checked", Toggle("ButtonToggleMusic").StateName);
		TestHost.Tap(Toggle("ButtonToggleSound"));
		Assert.True(click.GetComponent<AudioSource>().mute);
		TestHost.Tap(Toggle("ButtonToggleMusic"));
		Assert.False(main.managerAudio.musicMute);
		Assert.False(music.GetComponent<AudioSource>().mute);
		Assert.Equal("Unchecked", Toggle("ButtonToggleMusic").StateName);
		// The music is muted again before a profile is chosen.
		TestHost.Tap(Toggle("ButtonToggleMusic"));
		// Choosing a profile loads it; the mutes set on the menu stay.
		Keys("Confirm");
		Assert.Same(menu.panels[1], menu.panelManager.CurrentPanel);
		Assert.True(main.managerAudio.musicMute);
		Assert.True(music.GetComponent<AudioSource>().mute);
		Assert.Equal("Checked", Toggle("ButtonToggleMusic").StateName);
		// Saved with both mutes on; after the restart the music and the click sound must be
		// registered again on the new ScriptMain.
		main.SaveGame();

		main = TestHost.Restart(true);
		music = TestHost.Music("mainmenu")[0];
		TestHost.Sounds("sfx_button_click");
		ToMenu();
		Engine.Run(50);
		Assert.True(main.managerAudio.musicMute);
		Assert.True(main.managerAudio.soundMute);
		Assert.True(music.GetComponent<AudioSource>().mute);
		Assert.Equal("Checked", Toggle("ButtonToggleMusic").StateName);
		Assert.Equal("Checked", Toggle("ButtonToggleSound").StateName);
		TestHost.NoExceptions();
	}

	[Fact]
	public void TheLinkButtonsOpenTheirAddressesAndTheFullGameDropsTheBuyButton()
	{
		ToMenu();
		// In the full game the buy button is already gone once the menu starts.
		Assert.False(menu.buttonBuy);
		TestHost.Tap(buttons["GotoMoregames"]);
		TestHost.Tap(buttons["GotoRateApp"]);
		menu.ButtonBuy();
		List<string> urls = Engine.Log.FindAll(l => l.StartsWith("OpenURL: "));
		// One OpenURL request each, in call order: more games, rating, then the address from
		// ScriptMain.BuyURL.
		Assert.Equal(3, urls.Count);
		Assert.Equal("OpenURL: itms-apps://itunes.com/apps/examplestudio", urls[0]);
		Assert.Contains("id=497834129", urls[1]);
		Assert.Equal("OpenURL: " + ScriptMain.BuyURL(), urls[2]);
	}

	[Fact]
	public void TheUpsellConfirmOpensTheBuyAddressAndLeavesThroughCancel()
	{
		ToMenu();
		// What the menu's UPSELL state does (a demo's only: IsDemo is false here).
		menu.panelManager.BringIn(menu.panelMenuUpsell, UIPanelManager.MENU_DIRECTION.FORWARD);
		menu.scriptMenuUpsell.ShowWindow(menu.panelManager);
		Assert.True(Engine.RunUntil(() => Engine.Log.Contains("LoadLevelAdditiveAsync: Upsell_4"), 5));
		// The Upsell scene's root, built after the request and tagged AssetManagerUI so the window
		// can take it.
		GameObject upsell = new GameObject("Upsell");
		upsell.tag = "AssetManagerUI";
		UIButton confirm = TestHost.Child<UIButton>("ButtonConfirm", upsell.transform);
		confirm.methodToInvoke = "ButtonConfirm";
		TestHost.Child<UIButton>("ButtonCancel", upsell.transform).methodToInvoke = "ButtonCancel";
		// Once shown, the window has moved the root under the upsell panel, brought the panel to y
		// 0 and bound the confirm button to itself.
		Assert.True(Engine.RunUntil(() => menu.scriptMenuUpsell.WindowShown(), 5));
		Assert.Same(menu.panelMenuUpsell.transform, upsell.transform.parent);
		Assert.Equal(0f, menu.panelMenuUpsell.transform.localPosition.y);
		Assert.Same(menu.scriptMenuUpsell, confirm.scriptWithMethodToInvoke);

		TestHost.Tap(confirm);
		Assert.Contains("OpenURL: " + ScriptMain.BuyURL(), Engine.Log);
		// Outside the game, cancel ends the program and the menu comes back.
		Assert.True(Engine.QuitRequested);
		// The panel returns to y 10 and the upsell root is destroyed; two frames later the state
		// is MENU, MainMenu_4 has been requested a second time and the old scene is gone.
		Assert.Equal(10f, menu.panelMenuUpsell.transform.localPosition.y);
		Assert.False(upsell);
		Engine.Run(2);
		Assert.Equal(ScriptMain.GAME_STATE.MENU, main.gameState);
		Assert.Equal(2, Loads().FindAll(l => l == "MainMenu_4").Count);
		Assert.False(scene);
		TestHost.NoExceptions();
	}

	// In the game the upsell covers the level: cancel returns to the game in room 01_10, to the
	// main menu elsewhere, and unpauses.
	[Theory]
	[InlineData(10, ScriptMain.GAME_STATE.GAME)]
	[InlineData(3, ScriptMain.GAME_STATE.MENU)]
	public void InTheGameTheUpsellCancelReturns(int room, ScriptMain.GAME_STATE after)
	{
		// Profile 1 saved at level index 0 and the given room, so its game starts in scene 01.
		Saved(1, 0, room, 40);
		ToMenu();
		TestHost.Tap(buttons["ButtonProfile1"]);
		Engine.Run(2);
		StartsTheGameAt("01");
		// The room number is padded to two digits: room 10 gives 01_10, room 3 gives 01_03.
		GameObject level = TestHost.Level(string.Format("01_{0:00}", room));
		ManagerGame manager = level.AddComponent<ManagerGame>();
		manager.gameCamera = TestHost.Child<Camera>("GameCamera", level.transform);
		GameObject ui = new GameObject("MenuGame");
		ui.tag = "ManagerUI";
		ScriptMenuGame game = ui.AddComponent<ScriptMenuGame>();
		game.enabled = false;
		game.panelManager = TestHost.Child<UIPanelManager>("PanelManager", ui.transform);
		// The in-game menu, tagged ManagerUI, holds just the upsell panel and its window.
		game.panelMenuUpsell = TestHost.Child<UIPanel>("PanelUpsell", game.panelManager);
		ScriptMenuUpsell window = TestHost.Child<ScriptMenuUpsell>("WindowUpsell", game.panelMenuUpsell);
		game.scriptMenuUpsell = window;
		Assert.True(Engine.RunUntil(() => manager.IsInitialised() && !manager.IsTransitioning(), 20));

		// Showing the upsell pauses the game, and once the window is up the game camera is off.
		game.ShowUpsell();
		Assert.True(main.IsPaused());
		Assert.True(Engine.RunUntil(() => Engine.Log.Contains("LoadLevelAdditiveAsync: Upsell_4"), 5));
		GameObject upsell = new GameObject("Upsell");
		upsell.tag = "AssetManagerUI";
		Assert.True(Engine.RunUntil(() => window.WindowShown(), 5));
		Assert.False(manager.gameCamera.gameObject.active);

		// Back acts as cancel: the state follows the theory's data, the game is unpaused, the
		// upsell root is destroyed with no quit, and the camera is back on when the game resumes.
		Keys("Back");
		Assert.Equal(after, main.gameState);
		Assert.False(main.IsPaused());
		Assert.False(upsell);
		Assert.False(Engine.QuitRequested);
		if (after == ScriptMain.GAME_STATE.GAME) Assert.True(manager.gameCamera.gameObject.active);
		TestHost.NoExceptions();
	}
}
