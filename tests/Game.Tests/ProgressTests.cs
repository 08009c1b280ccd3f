/*
 * Starts a game with the Steam link on, registers the sound effects and looping music tracks,
 * loads a string table and switches to the GAME state. It then builds the in-game menu by hand and
 * a level with room 01_01 holding a safe and a player, and waits until the manager has started.
 * The tests change progress through static helpers such as ScriptQuestlog, ScriptInventory,
 * ScriptComic and the shop, then read the string globals with main.Get and compare them with the
 * menu's texts, the music playing and the Steam link's stats and achievements. Shop tests open a
 * window through a conversation with OpenShop, press buttons with Press and close it with
 * CloseShop.
 */
using UnityEngine;
using Xunit;

// Progress kept in ScriptMain's globals: quests, collections, Harvey's shop and the record and SID
// players, music, treasure and safes, completion and map unlocks, achievements. Each test plays
// with Steam running: the game state, the level (its manager with room 01_01, where a safe stands)
// and the loading scene's in-game menu with its conversation and shop panels, as the scenes hold
// them. The pause menu and quest log windows are PauseMenuTests'; here they are plain windows.
[Collection("Engine")]
public class ProgressTests : System.IDisposable
{
	ScriptMain main;
	ScriptMenuGame menu;
	ScriptConversation conversation;
	ScriptMenuShop shop;
	ObjectPlayer player;
	/// <summary>
	/// popup is the text inside the menu's info popup; total and list are set only by ShopScene, so
	/// they exist only in tests that open the shop.
	/// </summary>
	SpriteText popup, total;
	UIScrollList list;

	static readonly string[] sounds = { "sfx_button_click", "sfx_button_flash", "sfx_dialogue_enter", "sfx_dialogue_exit",
		"sfx_dialog_advance1", "sfx_dialog_advance2", "sfx_dialog_advance3", "sfx_select_item_up", "sfx_select_item_down",
		"sfx_shop_purchase", "sfx_switch_toggle", "sfx_safe_open", "sfx_safe_success", "sfx_treasure_fly", "sfx_treasure_land" };
	static readonly string[] music = { "break_in", "sid_break_in", "apartment", "map", "sid_pausemenu" };

	// The level's own table: the lines these conversations show ("[*]" runs a line's script only).
	static readonly string[] rows = { "conv_04_harvey_shop_1\t[*]", "conv_04_harvey_shop_2\tWhat'll it be?",
		"conv_03_03_playrecordA_1\t[*]", "conv_03_03_playrecordA_2\t[*]", "conv_03_03_playrecordA_3\tNice.",
		"conv_03_03_playsid_1\t[*]", "conv_03_03_playsid_2\t[*]", "conv_03_03_playsid_3\tRetro.",
		"harvey_shop_furniture_01\tA rug.", "harvey_shop_furniture_02\tA sink.",
		"harvey_shop_short_01\tShort 1", "harvey_shop_short_02\tShort 2", "harvey_shop_short_03\tShort 3",
		"harvey_shop_short_04\tShort 4", "harvey_shop_short_05\tShort 5",
		"conv_03_03_play_shop_record_01\tApartment", "conv_03_03_play_shop_record_03\tBreak in",
		"alert_updated_questlog\tQuest log updated", "alert_new_achievement\tNew achievement" };

	public ProgressTests()
	{
		// NewGame is called with true here, where ManagerGameTests calls it with no argument.
		main = TestHost.NewGame(true);
		TestHost.Sounds(sounds);
		// The tracks loop and play as music; marked so after Awake, they are listed (and paused) with the sounds.
		foreach (ScriptAudio track in TestHost.Sounds(music))
		{
			track.GetComponent<AudioSource>().loop = true;
			track.isMusic = true;
		}
		Engine.Step();

		// The table's rows are written first, and the StringTable object is created afterwards
		// under the same name.
		TestHost.WriteTable("GameStringTable", rows);
		new GameObject("GameStringTable").AddComponent<StringTable>();
		// The game switches to the GAME state and three frames run before the menu and the level
		// are built.
		main.ChangeState(ScriptMain.GAME_STATE.GAME);
		Engine.Run(3);

		Menu();
		TestHost.Sprites("ObjectSpriteSafe", "Upper_ObjectSpriteSafe", "LucasSprite", "WolfSprite");
		GameObject level = TestHost.Level("01_01");
		// The safe gives 20 treasure on loot and completes the room; the safe test checks 5 + 20 =
		// 25.
		ObjectGameSafe safe = TestHost.Inactive("Safe", level.transform.Find("01_01")).AddComponent<ObjectGameSafe>();
		safe.objectGameType = OBJECT_GAME_TYPE.SAFE;
		safe.lootItem = "01_Safe";
		safe.treasureAmount = 20;
		safe.triggerRoomCompleteOnLoot = true;
		player = TestHost.Player(TestHost.Probe(1));
		player.gameObject.SetActiveRecursively(true);
		ManagerGame manager = level.AddComponent<ManagerGame>();
		// The wait is capped at 50 frames and checked, so a manager that never settles fails the
		// constructor instead of hanging it.
		Assert.True(Engine.RunUntil(() => manager.IsInitialised() && !manager.IsTransitioning(), 50));
	}

	// Every job runs without an exception in the game's code (the engine logs and goes on).
	public void Dispose()
	{
		// These statics are reset so the next test in the collection starts without a data path or
		// a started Steam link.
		Application.dataPath = null;
		SteamLinkHook.initialised = false;
		// This runs last, after the statics are reset, and fails the test if the game logged any
		// exception while it ran.
		TestHost.NoExceptions();
	}

	// The in-game menu: HUD buttons, treasure count, progress bar, popup, the conversation panel
	// with its dialog, names and choices, and the shop window.
	void Menu()
	{
		menu = new GameObject("MenuGame").AddComponent<ScriptMenuGame>();
		menu.hintButton = TestHost.Child<UIButton>("ButtonHint", menu);
		menu.resetButton = TestHost.Child<UIButton>("ButtonReset", menu);
		menu.commentaryButton = TestHost.Child<UIButton>("ButtonCommentary", menu);
		menu.questlogButton = TestHost.Child<UIButton>("ButtonQuestlog", menu);
		menu.menuButton = TestHost.Child<UIButton>("ButtonMenu", menu);
		menu.treasureCount = TestHost.Child<SpriteText>("TextTreasure", menu);
		menu.iconTreasure = TestHost.Child<PackedSprite>("SpriteIconTreasure", menu).gameObject;
		menu.infoPopup = TestHost.Child<PackedSprite>("InfoPopup", menu).gameObject;
		popup = TestHost.Child<SpriteText>("Text", menu.infoPopup.transform);
		menu.progressBar = TestHost.Child<ScriptProgressBar>("ProgressBar", menu);
		menu.progressBar.barText = TestHost.Child<SpriteText>("TextProgress", menu.progressBar);
		menu.progressBar.barFill = TestHost.Child<PackedSprite>("SpriteFill", menu.progressBar);
		menu.panelManager = TestHost.Child<UIPanelManager>("PanelManager", menu);
		menu.panelConversation = TestHost.Child<UIPanel>("PanelConversation", menu.panelManager);
		menu.scriptMenuGameMain = TestHost.Child<ScriptUIWindow>("MenuMain", menu);
		menu.scriptMenuQuestlog = TestHost.Child<ScriptUIWindow>("MenuQuestlog", menu);

		conversation = menu.scriptConversation = TestHost.Child<ScriptConversation>("Conversation", menu.panelConversation);
		conversation.panelConversation = menu.panelConversation;
		conversation.panelManager = TestHost.Child<UIPanelManager>("PanelManagerConversation", conversation);
		conversation.panelDialog = TestHost.Child<UIPanel>("PanelDialog", conversation.panelManager);
		conversation.textDialog = TestHost.Child<SpriteTextExt>("TextDialog", conversation.panelDialog);
		conversation.fadeBackground = TestHost.Child<PackedSprite>("FadeBackground", conversation);
		conversation.iconContinue = TestHost.Child<PackedSprite>("IconContinue", conversation).gameObject;
		conversation.panelNameLeft = TestHost.Child<UIInteractivePanel>("PanelNameLeft", conversation);
		conversation.panelNameRight = TestHost.Child<UIInteractivePanel>("PanelNameRight", conversation);
		// There are four choice panels, named ConversationChoice1 to ConversationChoice4.
		conversation.panelConversationChoices = new UIInteractivePanel[4];
		for (int i = 0; i < 4; i++)
			conversation.panelConversationChoices[i] = TestHost.Child<UIInteractivePanel>("ConversationChoice" + (i + 1), conversation);
		conversation.panelManagerDialog = TestHost.Child<UIPanelManager>("PanelManagerDialog", conversation);
		conversation.panelMenuShop = TestHost.Child<UIPanel>("PanelMenuShop", conversation.panelManagerDialog);
		// The shop window is reached through the conversation, which is how OpenShop opens it.
		conversation.scriptMenuShop = shop = TestHost.Child<ScriptMenuShop>("MenuShop", conversation.panelMenuShop);
	}

	// The shop scene's root (tag AssetManagerUI, name "Shop") that the shop window looks for.
	void ShopScene()
	{
		GameObject root = new GameObject("Shop");
		root.tag = "AssetManagerUI";
		// The list item template sits under the root and not under ShopList, so Items does not
		// count it.
		GameObject item = TestHost.Inactive("ShopListItem", root.transform);
		item.AddComponent<UIListItem>();
		TestHost.Child<SpriteText>("TextUIDescription", item.transform);
		TestHost.Child<SpriteText>("TextUIPrice", item.transform);
		list = TestHost.Child<UIScrollList>("ShopList", root.transform);
		TestHost.Child<PackedSprite>("SpriteIconSelectorShop", root.transform);
		total = TestHost.Child<SpriteText>("Text_Total", root.transform);
		TestHost.Child<UIButton>("BackButton", root.transform);
		TestHost.Child<UIButton>("BuyButton", root.transform);
	}

	// Talks to Harvey (or uses the record or SID player): the conversation's script opens the window.
	void OpenShop(string conversationName)
	{
		ShopScene();
		menu.StartConversation(conversationName, null);
		// The shop must reach its MAIN state within 50 frames; two more frames then let its list
		// and texts fill in.
		Assert.True(Engine.RunUntil(() => shop.GetCurrentState() == (int)ScriptMenuShop.STATE.MAIN, 50));
		Engine.Run(2);
	}

	void CloseShop()
	{
		Engine.Press("Back");
		Assert.True(Engine.RunUntil(() => !menu.conversationRunning, 100));
		// Closing the shop destroys the root that ShopScene made, so each OpenShop call builds a
		// new one.
		Assert.Null(GameObject.Find("Shop"));
		Assert.Equal(ScriptConversation.CONVERSATION_TYPE.NORMAL, conversation.GetConversationType());
	}

	void Press(string button)
	{
		Engine.Press(button);
		// Each press is followed by three frames so the shop can update its globals and texts
		// before the checks.
		Engine.Run(3);
	}

	string Dialog { get { return conversation.textDialog.Text; } }
	int Items { get { return list.GetComponentsInChildren<UIListItem>().Length; } }

	[Fact]
	public void QuestsGiveTheirPointsOnceAndFlagTheQuestLog()
	{
		// The starting 2 comes from visiting room 01_01 when the level loaded.
		Assert.Equal(2, main.GetCurrentCompletionAmount());

		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE);
		Assert.Equal("1", main.Get("QUESTMAIN_15"));
		Assert.True(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE));
		// Giving a main quest stores "1" under its number (15) and adds 4: 2 + 4 = 6.
		Assert.Equal(6, main.GetCurrentCompletionAmount());
		Assert.Equal(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE, menu.GetNewQuestMain());

		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE);
		// Giving the quest again after it was completed does not take its value back from "2" to
		// "1".
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE);
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE);
		Assert.Equal("2", main.Get("QUESTMAIN_15"));
		// Completion counts once, adding 16: 6 + 16 = 22.
		Assert.Equal(22, main.GetCurrentCompletionAmount());
		Assert.Equal("15", main.Get("LastNewspaperQuest"));
		Assert.Equal("0", main.Get("LastEvidenceQuestOptional"));

		// An optional quest done before it was ever given still earns both amounts.
		ScriptQuestlog.QUESTOPTIONAL extra = ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE;
		ScriptQuestlog.CompleteQuest(extra);
		Assert.Equal("2", main.Get("QUESTOPTIONAL_" + (int)extra));
		// The optional quest adds 10 for being given and completed together: 22 + 10 = 32.
		Assert.Equal(32, main.GetCurrentCompletionAmount());
		Assert.Equal("1", main.Get("LastEvidenceQuestOptional"));
		Assert.Equal("" + (int)extra, main.Get("LastNewspaperQuest"));
		Assert.Equal(extra, menu.GetNewQuestOptionalComplete());
		Assert.Equal(1, SteamLinkHook.SH.GetStat("WHOLESTORY_COUNTER"));

		Assert.Equal("1%", menu.progressBar.barText.Text);
		Assert.True(Engine.RunUntil(() => popup.Text == "Quest log updated", 20));
	}

	[Fact]
	public void FoundThingsAreKeptAndTheNewOneOpensItsPageOncePlayResumes()
	{
		main.IncrementCutsceneCount();
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.SCARF);
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.LEGAL_DOCUMENT);
		Engine.Run(5);
		Assert.Equal("1", main.Get("INVENTORY_38"));
		Assert.Equal("1", main.Get("EVIDENCE_2"));
		// While a cutscene is counted, the new inventory and evidence do not pause the game.
		Assert.False(main.IsPaused());

		// The cutscene ends: the quest log opens on the new item; the evidence page waits for it.
		main.DecrementCutsceneCount();
		Assert.True(Engine.RunUntil(() => main.IsPaused(), 10));
		Assert.Equal(ScriptInventory.INVENTORY.SCARF, menu.GetNewInventory());
		Assert.Equal(ScriptEvidence.EVIDENCE.LEGAL_DOCUMENT, menu.GetNewEvidence());
		main.SetPaused(false);
		Assert.True(Engine.RunUntil(() => main.IsPaused(), 10));
		// The second pause comes from the evidence, which is still marked new; the inventory shows
		// TOTAL, meaning nothing new.
		Assert.Equal(ScriptInventory.INVENTORY.TOTAL, menu.GetNewInventory());
		Assert.Equal(ScriptEvidence.EVIDENCE.LEGAL_DOCUMENT, menu.GetNewEvidence());
		main.SetPaused(false);

		ScriptComic.COMIC comic = (ScriptComic.COMIC)1;
		// The comic key takes the comic number and then the piece, so piece 1 of comic 1 is
		// COMIC_1_1; after pieces 0 and 1 the comic reads FULL.
		ScriptComic.SetComic(comic, 0, false);
		Assert.Equal(ScriptComic.COMIC_STATE.PIECES, ScriptComic.HasComic(comic));
		ScriptComic.SetComic(comic, 1, false);
		Assert.Equal(ScriptComic.COMIC_STATE.FULL, ScriptComic.HasComic(comic));
		Assert.Equal("1", main.Get("COMIC_1_1"));

		// The extras the shop hands out.
		ScriptRecord.AddRecord((ScriptRecord.RECORD)2);
		ScriptFurniture.AddFurniture((ScriptFurniture.FURNITURE)3);
		ScriptTreasureMap.AddTreasureMap(ScriptTreasureMap.TREASURE_MAP.TREASURE_MAP_10);
		ScriptArtPage.AddArtPage((ScriptArtPage.ART_PAGE)4);
		ScriptSid.AddSid((ScriptSid.SID)5);
		// The member TREASURE_MAP_10 is stored under index 9, so its key is TREASURE_MAP_9.
		Assert.Equal(new[] { "1", "1", "1", "1", "1" }, new[] { main.Get("RECORD_2"), main.Get("FURNITURE_3"),
			main.Get("TREASURE_MAP_9"), main.Get("ART_PAGE_4"), main.Get("SID_5") });
	}

	[Fact]
	public void HarveysShopSellsTheStarterItemsForTreasure()
	{
		main.Set("TreasureCount", "300");
		OpenShop("conv_04_harvey_shop");

		// Opening the shop for the first time puts the starter items up for sale and sets this
		// flag.
		Assert.Equal("1", main.Get("FirstShopUpdate"));
		Assert.Equal(13, Items);
		Assert.Equal("300", total.Text);
		Assert.Equal("A rug.", Dialog);

		Press("Confirm");
		// The first item costs 250: 300 - 250 = 50. Its shop key goes from "1" (for sale) to "2"
		// (bought).
		Assert.Equal("50", main.Get("TreasureCount"));
		Assert.Equal("2", main.Get("SHOP_ITEM_0"));
		Assert.Equal("1", main.Get("FURNITURE_0"));
		Assert.Equal("50", total.Text);
		Assert.Equal("50", menu.treasureCount.Text);
		Assert.Equal(12, Items);
		Assert.Equal(1, SteamLinkHook.SH.GetStat("SHOP_COUNTER"));
		// After a purchase the list drops the item from 13 to 12, and the dialog shows the next
		// item's line.
		Assert.Equal("A sink.", Dialog);

		CloseShop();
	}

	[Fact]
	public void AnItemTheTreasureCannotPayForChangesNothingButHarveysLine()
	{
		main.Set("TreasureCount", "50");
		OpenShop("conv_04_harvey_shop");

		Press("Confirm");
		// With 50 treasure the first item cannot be bought: the treasure, the item key and the
		// list all stay as they were.
		Assert.Equal("50", main.Get("TreasureCount"));
		Assert.Equal("1", main.Get("SHOP_ITEM_0"));
		Assert.Null(main.Get("FURNITURE_0"));
		Assert.Equal(13, Items);
		Assert.StartsWith("Short ", Dialog);
	}

	[Fact]
	public void TheRecordPlayerFromTheShopPlaysItsRecordsAndTheSidPlayerHasNone()
	{
		main.Set("TreasureCount", "450");
		// Presetting the flag skips the starter items, so only the three items set to "1" are
		// listed.
		main.Set("FirstShopUpdate", "1");
		main.Set("SHOP_ITEM_13", "1");	// the record player, for sale with Bebot and Bean
		OpenShop("conv_04_harvey_shop");
		Assert.Equal(3, Items);

		// It comes with the apartment record and puts the records of the maps seen up for sale.
		Press("Confirm");
		Assert.Equal("1", main.Get("FURNITURE_13"));
		// Buying the record player also marks the apartment record (item 14) as bought and puts
		// more records up for sale, growing the list from 3 to 9.
		Assert.Equal("2", main.Get("SHOP_ITEM_14"));
		Assert.Equal(9, Items);
		Press("SelectDown");
		Press("Confirm");
		Assert.Equal("2", main.Get("SHOP_ITEM_16"));
		Assert.Equal("1", main.Get("RECORD_2"));
		// The two purchases spend all 450 treasure.
		Assert.Equal("0", main.Get("TreasureCount"));
		CloseShop();

		OpenShop("conv_03_03_playrecordA");
		Assert.Equal(2, Items);
		Press("Confirm");
		Assert.Equal("apartment", main.managerAudio.GetCurrentMusic());
		Assert.Equal("Apartment", Dialog);
		Press("SelectDown");
		Assert.Equal("Break in", Dialog);
		main.Set("UseSidMusic", "1");
		Press("Confirm");
		// With UseSidMusic set, the same record plays its SID track.
		Assert.Equal("sid_break_in", main.managerAudio.GetCurrentMusic());
		CloseShop();

		// No shop item is a SID track, so the SID player lists nothing and Confirm plays nothing.
		OpenShop("conv_03_03_playsid");
		Assert.Equal(0, Items);
		Press("Confirm");
		Assert.Equal("sid_break_in", main.managerAudio.GetCurrentMusic());
		CloseShop();
	}

	[Fact]
	public void LevelMusicTakesItsSidVariantWhileSidMusicIsOnAndPopReturnsToIt()
	{
		ManagerAudio audio = main.managerAudio;
		Assert.Equal("break_in", audio.GetCurrentMusic());

		// The apartment's SID switch, used by the player.
		ActionToggleSID toggle = new GameObject("ActionToggleSID").AddComponent<ActionToggleSID>();
		toggle.actionTypes = new[] { ACTION_TYPE.FACE_ACTION1 };
		toggle.Trigger(null, player.gameObject, ACTION_TYPE.FACE_ACTION1);
		Engine.Run(2);
		Assert.Equal("1", main.Get("UseSidMusic"));
		Assert.Equal("1", main.Get("ACHIEVEMENT_14"));
		Assert.Equal("sid_break_in", audio.GetCurrentMusic());
		// The music track is a child of main named after the track; it has to be playing, not only
		// be named as current.
		Assert.True(main.transform.Find("sid_break_in").GetComponent<AudioSource>().isPlaying);

		audio.PushMusic("map");
		// While SID music is on, pushing "map" plays "sid_pausemenu".
		Assert.Equal("sid_pausemenu", audio.GetCurrentMusic());
		audio.PopMusic();
		Assert.Equal("sid_break_in", audio.GetCurrentMusic());

		toggle.Trigger(null, player.gameObject, ACTION_TYPE.FACE_ACTION1);
		Assert.Equal("0", main.Get("UseSidMusic"));
		Assert.Equal("break_in", audio.GetCurrentMusic());
		audio.SwitchMusic("map", 0.1f);
		audio.SwitchMusic("break_in");
		// Switching to map with a fade and then straight back to break_in leaves break_in current
		// once the fade has run out.
		Engine.Run(10);
		Assert.Equal("break_in", audio.GetCurrentMusic());
	}

	[Fact]
	public void ALootedSafeCountsFliesItsTreasureHomeAndCompletesTheRoom()
	{
		ObjectGameSafe safe = (ObjectGameSafe)Object.FindObjectOfType(typeof(ObjectGameSafe));
		main.Set("TreasureCount", "5");

		safe.Open();
		safe.Loot();
		// Looting counts the safe and stores "_LOOTED" under the safe's lootItem, but the treasure
		// is not added until it lands.
		Assert.Equal("1", main.Get("SafesCracked"));
		Assert.Equal("1", main.Get("01_Safe_LOOTED"));
		Assert.True(main.NonInteractive());
		Assert.Equal("5", main.Get("TreasureCount"));

		// While the treasure flies the game is non-interactive; the wait allows up to 200 frames
		// for it to land.
		Assert.True(Engine.RunUntil(() => !main.NonInteractive(), 200));
		Assert.Equal("25", main.Get("TreasureCount"));
		Assert.Equal("25", menu.treasureCount.Text);
		Assert.Equal("1", main.Get("RoomComplete_0_1"));
		// Completing the room adds 8 to the 2 from visiting it: 2 + 8 = 10.
		Assert.Equal(10, main.GetCurrentCompletionAmount());
		Assert.Equal((int)ObjectGameSafe.STATE.OPEN, safe.GetCurrentState());

		main.SetCurrentRoomComplete();
		menu.RemoveTreasure(100);
		Assert.Equal(10, main.GetCurrentCompletionAmount());
		// Completing the room again adds nothing, and removing 100 from 25 leaves 0, not a
		// negative count.
		Assert.Equal("0", main.Get("TreasureCount"));
	}

	[Fact]
	public void VisitedRoomsUnlockTheirMapsAndTheNodesCountTowardExplorer()
	{
		Assert.Equal("1", main.Get("Museum_LevelUnlocked"));
		Assert.Equal("1", main.Get("MuseumA_NodeUnlocked"));
		Assert.Equal("1", main.Get("NumUnlockedNodes"));

		main.Set("MenuMapEnabled", "1");
		// The level passed here is one higher than in the key (1 gives RoomVisited_0_5); a second
		// visit counts nothing more, so completion is 2 + 2 = 4.
		main.SetRoomVisited(1, 5, "01_05");
		main.SetRoomVisited(1, 5, "01_05");
		Assert.Equal("1", main.Get("RoomVisited_0_5"));
		Assert.Equal("1", main.Get("MuseumB_NodeUnlocked"));
		Assert.Equal("2", main.Get("NumUnlockedNodes"));
		Assert.Equal(4, main.GetCurrentCompletionAmount());
		// The room is in the Museum, whose map level was already unlocked, so no new map is
		// flagged.
		Assert.False(menu.GetNewMap());

		// A new map level shows the map; the flashback's node is not counted.
		main.SetRoomVisited(11, 1, "11_01");
		Assert.Equal("1", main.Get("Flashback_LevelUnlocked"));
		Assert.Equal("2", main.Get("NumUnlockedNodes"));
		Assert.True(menu.GetNewMap());
		Assert.True(Engine.RunUntil(() => main.IsPaused(), 10));
		main.SetPaused(false);

		foreach (string scene in new[] { "02_01", "05_01", "05_07", "06_01", "06_12", "06_06", "07_01", "07_04", "07_07",
			"08_01", "08_10", "09_01", "09_07", "10_01", "10_13", "10_11", "12_01", "12_05", "12_24", "12_15" })
			main.SetRoomVisited(int.Parse(scene.Substring(0, 2)), int.Parse(scene.Substring(3)), scene);
		// The 20 rooms raise the count of unlocked nodes from 2 to 22, which earns the explorer
		// achievement.
		Assert.Equal("22", main.Get("NumUnlockedNodes"));
		Assert.Equal("1", main.Get("ACHIEVEMENT_2"));
		Assert.True(SteamLinkHook.SH.HasAchievement("EXPLORER"));

		main.SetRoomComplete(1, 5, "01_05");
		main.SetRoomComplete(1, 5, "01_05");
		Assert.Equal("1", main.Get("RoomComplete_0_5"));
		// 23 rooms have been visited (01_01, 01_05, 11_01 and the 20 from the loop) at 2 each,
		// plus 8 for the one completed room: 46 + 8 = 54.
		Assert.Equal(2 * 23 + 8, main.GetCurrentCompletionAmount());
		Assert.Equal("1%", menu.progressBar.barText.Text);
	}

	[Fact]
	public void AchievementsEarnedFromProgressAreSavedAndSyncedWithTheSteamLink()
	{
		for (int c = 0; c < ScriptComic.comicPieces.Length; c++)
			for (int p = 0; p < ScriptComic.comicPieces[c] && c != 13; p++)
			{
				// The achievement must stay unset until the last piece is set.
				Assert.Null(main.Get("ACHIEVEMENT_9"));
				ScriptComic.SetComic((ScriptComic.COMIC)c, p, false);
			}
		Assert.Equal("1", main.Get("ACHIEVEMENT_9"));
		Assert.True(SteamLinkHook.SH.HasAchievement("OBSESSIVE_COLLECTOR"));
		Assert.Equal(47, SteamLinkHook.SH.GetStat("COLLECTOR_COUNTER"));
		Assert.True(Engine.RunUntil(() => popup.Text == "New achievement", 400));

		// The Steam account's own award comes into the save when the game reads it.
		SteamLinkHook.SH.SetAchievement("SHOWDOWN");
		// Reading the achievement takes the Steam account's award into the save as ACHIEVEMENT_7.
		Assert.True(ScriptAchievement.HasAchievement(ScriptAchievement.ACHIEVEMENT.SHOWDOWN));
		Assert.Equal("1", main.Get("ACHIEVEMENT_7"));

		SaveGameMaster.CreateProfile("Profile 1");
		SaveGameMaster.SetActiveProfile("Profile 1");
		main.SaveGame();
		// This checks the log after saving, before Engine.Reset starts the program again.
		TestHost.NoExceptions();

		// The program starts again: the save brings both back, and the one this link lacks is sent
		// to it when the game reads it.
		Engine.Reset();
		main = GameStart.MakeFirstScene();
		// The active profile set before the reset is still active, so slot 0 of that profile is
		// loaded.
		SaveGameMaster.instance.Load(SaveGameMaster.GetActiveProfile(), 0);
		Assert.Equal("1", main.Get("ACHIEVEMENT_9"));
		Assert.Equal("1", main.Get("ACHIEVEMENT_7"));
		// After the reset the Steam link no longer has the collector award, although the loaded
		// save does.
		Assert.False(SteamLinkHook.SH.HasAchievement("OBSESSIVE_COLLECTOR"));
		Assert.True(ScriptAchievement.HasAchievement(ScriptAchievement.ACHIEVEMENT.OBSESSIVE_COLLECTOR));
		// Reading the achievement through ScriptAchievement sends it to the Steam link.
		Assert.True(SteamLinkHook.SH.HasAchievement("OBSESSIVE_COLLECTOR"));
	}
}
