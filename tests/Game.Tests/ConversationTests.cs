using UnityEngine;
using Xunit;

// Conversations as the game runs them: the in-game menu with its conversation panels, the level
// with room 01_03 and the player, and the level's string table with rows written here.
[Collection("Engine")]
public class ConversationTests : System.IDisposable
{
	ScriptMain main;
	ScriptMenuGame menu;
	ScriptConversation conversation;
	SpriteTextExt text, nameLeft;
	SpriteTextExt[] choices = new SpriteTextExt[4];
	GameObject level, room;
	ObjectPlayer player;

	public ConversationTests()
	{
		main = TestHost.NewGame(true);
		HookLevel.hooks.Clear();
		TestHost.Sounds("sfx_dialogue_enter", "sfx_dialogue_exit", "sfx_dialog_advance1", "sfx_dialog_advance2",
			"sfx_dialog_advance3", "sfx_select_item_down", "sfx_walkie_talkie_use_hint", "sfx_walkie_talkie_static");
		SaveGameMaster.CreateProfile("Profile 1");
		SaveGameMaster.SetActiveProfile("Profile 1");
		Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.INTRO));
		main.currentLevel = 0;
		main.currentRoom = 3;
		main.ChangeState(ScriptMain.GAME_STATE.GAME);
		level = TestHost.Level("01_03");
		level.AddComponent<HookLevel>();
		room = level.transform.Find("01_03").gameObject;
	}

	public void Dispose()
	{
		Application.dataPath = null;
		SteamLinkHook.initialised = false;
	}

	// One row: the ID, the text, no portraits, the left speaker's name ID and the choice icon.
	static string Row(string id, string line, string name = "", string icon = "")
	{
		return id + "\t" + line + "\t\t<NONE>\t<NONE>\t" + name + "\t\t\t" + icon;
	}

	// The level scene and its UI scene: the level's string table, the in-game menu with its
	// buttons and conversation panels, the player, and the manager, which enters room 01_03. With
	// a conversation ID the room starts that conversation on load, through an ActionConversation.
	void Enter(string startId, params string[] rows)
	{
		TestHost.WriteTable("GameStringTable", rows);
		new GameObject("GameStringTable").AddComponent<StringTable>();

		Transform ui = new GameObject("MenuGame").transform;
		menu = ui.gameObject.AddComponent<ScriptMenuGame>();
		menu.panelManager = TestHost.Child<UIPanelManager>("PanelManager", ui);
		menu.panelConversation = TestHost.Child<UIInteractivePanel>("PanelConversation", menu.panelManager);
		menu.hintButton = TestHost.Child<UIButton>("ButtonHint", ui);
		menu.resetButton = TestHost.Child<UIButton>("ButtonReset", ui);
		menu.commentaryButton = TestHost.Child<UIButton>("ButtonCommentary", ui);
		menu.questlogButton = TestHost.Child<UIButton>("ButtonQuestlog", ui);
		menu.menuButton = TestHost.Child<UIButton>("ButtonMenu", ui);

		UIPanelBase panel = menu.panelConversation;
		conversation = menu.scriptConversation = TestHost.Child<ScriptConversation>("Conversation", panel);
		conversation.panelConversation = menu.panelConversation;
		conversation.panelManager = TestHost.Child<UIPanelManager>("PanelManagerDialog", panel);
		conversation.panelDialog = TestHost.Child<UIPanel>("PanelDialog", conversation.panelManager);
		text = conversation.textDialog = TestHost.Child<SpriteTextExt>("TextDialog", conversation.panelDialog);
		conversation.panelNameLeft = TestHost.Child<UIInteractivePanel>("PanelNameLeft", panel);
		nameLeft = TestHost.Child<SpriteTextExt>("Text", conversation.panelNameLeft);
		conversation.panelNameRight = TestHost.Child<UIInteractivePanel>("PanelNameRight", panel);
		TestHost.Child<SpriteTextExt>("Text", conversation.panelNameRight);
		conversation.panelConversationChoices = new UIInteractivePanel[4];
		for (int i = 0; i < 4; i++)
		{
			conversation.panelConversationChoices[i] = TestHost.Child<UIInteractivePanel>("ConversationChoice" + (i + 1), panel);
			choices[i] = TestHost.Child<SpriteTextExt>("Text", conversation.panelConversationChoices[i]);
		}
		conversation.iconContinue = TestHost.Child("IconContinue", panel);
		conversation.fadeBackground = TestHost.Child<PackedSprite>("FadeBackground", panel);
		conversation.portraitAnimations = new AnimationClip[0];

		// The player, its sprite sheets and the probe its colliders clone, as the level holds them.
		TestHost.Sprites("LucasSprite", "WolfSprite");
		player = TestHost.Player(TestHost.Probe(1));
		player.gameObject.SetActiveRecursively(true);
		if (startId != null)
		{
			GameObject trigger = TestHost.Inactive("TriggerConversation", room.transform);
			ActionConversation action = TestHost.Action<ActionConversation>(trigger.transform, ACTION_TYPE.LOAD);
			action.firstStringID = startId;
			TriggerOnLoad onLoad = trigger.AddComponent<TriggerOnLoad>();
			onLoad.alwaysTrigger = true;
			onLoad.actions = new ActionBase[] { action };
		}
		level.AddComponent<ManagerGame>().player = player;
		Assert.True(Engine.RunUntil(() => ManagerGame.instance.GetMode() == ManagerGame.MODE.INTERACTIVE, 50));
	}

	// Presses a button for one frame and lets the conversation take it.
	void Press(string button)
	{
		Engine.Press(button);
		Engine.Run(6);
	}

	// Runs until the conversation is over and its caller has taken its end.
	bool Ended()
	{
		bool ended = Engine.RunUntil(() => !menu.conversationRunning, 100);
		Engine.Run(2);
		return ended;
	}

	[Fact]
	public void AConversationWalksItsLinesRunsItsScriptsAndGivesThePlayerBack()
	{
		Enter("conv_grim_01_15_moonlightC",
			Row("name_grim", "Grim"),
			Row("conv_grim_01_15_moonlightC_1", "The moon hides.", "name_grim"),
			Row("conv_grim_01_15_moonlightC_2", "Now talk."),
			Row("conv_grim_01_15_choicesB", "[*]"),
			Row("choice_grim_01_15_B_2", "Ask about the dark"),
			Row("choice_grim_01_15_B_3", "Ask about the vault"),
			Row("choice_grim_01_15_B_5", "Ask about the wolf"),
			Row("choice_grim_01_15_B_6", "Leave", "", "EXIT"),
			Row("conv_grim_01_15_B3_1", "The vault is shut."),
			Row("conv_grim_01_15_B3_2", "Go away."));
		Assert.True(Engine.RunUntil(() => text.Text == "The moon hides.", 20));
		Assert.Equal("Grim", nameLeft.Text);
		Assert.True(menu.conversationRunning);
		Assert.Equal(ObjectPlayer.MODE.CUTSCENE, player.GetMode());

		Press("Confirm");
		Assert.Equal("Now talk.", text.Text);
		Assert.Equal("1", main.Get("01_15_MoonlightOut"));

		// The Goto leads to the choices, which the script picks by the global it has just set.
		Press("Confirm");
		Assert.Equal(new[] { "Ask about the dark", "Ask about the vault", "Ask about the wolf", "Leave" }, System.Array.ConvertAll(choices, c => c.Text));
		Press("SelectDown");
		Press("Confirm");
		Assert.Equal("The vault is shut.", text.Text);
		Press("Confirm");
		Assert.Equal("Go away.", text.Text);
		Press("Confirm");

		Assert.True(Ended());
		Assert.Equal("OFF", main.Get("choice_grim_01_15_B_3"));
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, player.GetMode());
		Assert.False(main.NonInteractive());
		TestHost.NoExceptions();
	}

	// The first use of the walkie: its opening lines, then the hint menu.
	static readonly string HintRows = string.Join("\n", Row("conv_hint", "[*]"), Row("conv_hint_init_1", "Radio check."),
		Row("conv_hint_init_2", "Loud and clear."), Row("conv_hint_init_3", "What do you need?"),
		Row("choice_hint_1", "Nothing much"), Row("choice_hint_2", "How do I play?"),
		Row("choice_hint_6", "Over and out", "", "EXIT"), Row("conv_hint_exit_1", "Out."));

	[Fact]
	public void TheWalkieHintSavesPlaysTheHintAndCountsItsUseAndBackTakesTheExitChoice()
	{
		Enter(null, HintRows);
		Assert.False(SaveGameMaster.SaveGameExists("Profile 1", 0));

		Press("Hint");
		Assert.True(SaveGameMaster.SaveGameExists("Profile 1", 0));
		Assert.True(menu.hintConversationRunning);
		Assert.True(main.NonInteractive());
		Assert.True(Engine.RunUntil(() => text.Text == "Radio check.", 20));
		Assert.Equal("1", main.Get("conv_hint_initial"));
		Press("Confirm");
		Assert.Equal("Loud and clear.", text.Text);
		Press("Confirm");
		Assert.Equal("What do you need?", text.Text);
		Press("Confirm");
		Assert.Equal(new[] { "Nothing much", "Over and out", "" }, new[] { choices[0].Text, choices[1].Text, choices[2].Text });

		// The hint button does nothing while a conversation runs.
		Press("Hint");
		Press("Back");
		Assert.Equal("Out.", text.Text);
		Press("Confirm");

		Assert.True(Ended());
		Assert.False(menu.hintConversationRunning);
		Assert.Equal("1", main.Get("NumTimesUsedWalkie"));
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, player.GetMode());
		Assert.False(main.NonInteractive());
		TestHost.NoExceptions();
	}

	// Commentary takes the reset button's place once the room is complete: the end of a cutscene
	// turns on one or the other.
	[Fact]
	public void CommentaryPlaysOnceTheRoomIsComplete()
	{
		main.Set("CommentaryButtonEnabled", "1");
		Enter(null, Row("conv_commentary_01_03_1", "We drew this room twice."));
		menu.commentaryButton.scriptWithMethodToInvoke = menu;
		menu.commentaryButton.methodToInvoke = "ShowCommentary";

		menu.BeginCutscene();
		menu.EndCutscene();
		TestHost.Tap(menu.commentaryButton);
		Engine.Run(3);
		Assert.False(menu.conversationRunning);

		main.SetCurrentRoomComplete();
		menu.BeginCutscene();
		menu.EndCutscene();
		TestHost.Tap(menu.commentaryButton);
		Assert.True(Engine.RunUntil(() => text.Text == "We drew this room twice.", 20));
		Assert.Equal(ObjectPlayer.MODE.CUTSCENE, player.GetMode());
		Press("Confirm");

		Assert.True(Ended());
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, player.GetMode());
		Assert.False(main.NonInteractive());
	}

	// In a tutorial level the hint also offers the room's tutorial; picked by a press on its
	// choice panel, it plays the room's first-time tutorial and marks it played.
	[Fact]
	public void InATutorialLevelTheHintOffersTheRoomsTutorial()
	{
		level.AddComponent<ManagerLevel>().tutorial = true;
		Enter(null, HintRows, Row("conv_hint_tutorial", "[*]"), Row("conv_tutorial_01_03_init_1", "Push the crate."));
		Press("Hint");
		Assert.True(Engine.RunUntil(() => text.Text == "Radio check.", 20));
		Press("Confirm");
		Press("Confirm");
		Press("Confirm");
		Assert.Equal(new[] { "Nothing much", "How do I play?", "Over and out" }, new[] { choices[0].Text, choices[1].Text, choices[2].Text });

		POINTER_INFO press = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS, targetObj = conversation.panelConversationChoices[1] };
		conversation.panelConversationChoices[1].OnInput(ref press);
		Assert.True(Engine.RunUntil(() => text.Text == "Push the crate.", 20));
		Assert.Equal("1", main.Get("conv_tutorial_01_03"));
		Press("Confirm");

		Assert.True(Ended());
		Assert.Equal("1", main.Get("NumTimesUsedWalkie"));
		TestHost.NoExceptions();
	}

	// Grim's menu in the junkyard office, in either form: with the crows quest taken it offers the
	// crows hint; while the leather jackets quest runs it offers the hand-in instead, which
	// completes that quest.
	[Theory]
	[InlineData("human")]
	[InlineData("wolf")]
	public void GrimOffersTheCrowsHintThenTakesTheLeatherJackets(string form)
	{
		string id = "06_12_" + form + "_grim";
		TestHost.Sounds("sfx_werewolf_roar", "sfx_button_flash");
		main.Set("choice_" + id + "A_03", "OFF");
		string solve = string.Join("\n", System.Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6 }, i => Row("conv_06_12_" + form + "_crows_solve_" + i, "Thanks.")));
		Enter("conv_" + id + "A_choices", Row("conv_" + id + "A_choices", "[*]"), Row("choice_" + id + "A_01", "Yard"),
			Row("choice_" + id + "A_02", "Feelings"), Row("choice_" + id + "A_05", "Hint"), Row("choice_" + id + "A_06", "Jackets"),
			Row("choice_" + id + "A_20", "Leave", "", "EXIT"), Row("conv_" + id + "_leave_1", "Bye."), solve);
		Assert.True(Engine.RunUntil(() => choices[2].Text == "Hint", 20));
		Assert.Equal(new[] { "Yard", "Feelings", "Hint", "Leave" }, System.Array.ConvertAll(choices, c => c.Text));
		Press("Back");
		Press("Confirm");
		Assert.True(Ended());

		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS);
		menu.StartConversation("conv_" + id + "A_choices", null);
		Assert.True(Engine.RunUntil(() => choices[2].Text == "Jackets", 20));
		Assert.Equal(new[] { "Yard", "Feelings", "Jackets", "Leave" }, System.Array.ConvertAll(choices, c => c.Text));
		Press("SelectDown");
		Press("SelectDown");
		for (int i = 0; i < 8 && choices[2].Text != "Leave"; i++) Press("Confirm");
		Assert.Equal(new[] { "Yard", "Feelings", "Leave" }, new[] { choices[0].Text, choices[1].Text, choices[2].Text });
		Assert.True(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS));
		Assert.Equal("OFF", main.Get("choice_" + id + "A_06"));
		TestHost.NoExceptions();
	}

	// The wolf's crows quest turns Grim's crows choice into the crows hint at once.
	[Fact]
	public void TheWolfTakingGrimsCrowsQuestGetsTheHintChoice()
	{
		TestHost.Sounds("sfx_werewolf_growl", "sfx_button_flash");
		Enter("conv_06_12_wolf_grimA_choices", Row("conv_06_12_wolf_grimA_choices", "[*]"), Row("choice_06_12_wolf_grimA_01", "Yard"),
			Row("choice_06_12_wolf_grimA_02", "Feelings"), Row("choice_06_12_wolf_grimA_03", "Crows"),
			Row("choice_06_12_wolf_grimA_05", "Hint"), Row("choice_06_12_wolf_grimA_20", "Leave", "", "EXIT"),
			Row("conv_06_12_wolf_crows_quest_1", "Crows?"), Row("conv_06_12_wolf_crows_quest_2", "Grr."),
			Row("conv_06_12_wolf_crows_quest_3", "Scare them."), Row("conv_06_12_wolf_crows_quest_4", "Go."),
			Row("conv_06_12_wolf_crows_quest_5", "[*]"));
		Assert.True(Engine.RunUntil(() => choices[2].Text == "Crows", 20));
		Press("SelectDown");
		Press("SelectDown");
		Press("Confirm");
		for (int i = 0; i < 6 && choices[2].Text != "Hint"; i++) Press("Confirm");
		Assert.Equal(new[] { "Yard", "Feelings", "Hint", "Leave" }, System.Array.ConvertAll(choices, c => c.Text));
		Assert.True(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.COWARDLY_CROWS));
		TestHost.NoExceptions();
	}

	[Fact]
	public void TheResetButtonRunsTheRoomsReset()
	{
		Enter(null);
		HookLevel.hooks.Clear();

		Press("ResetRoom");
		Assert.True(Engine.RunUntil(() => !ManagerGame.instance.IsResetting(), 20));

		Assert.Equal(new[] { "reset 01_03" }, HookLevel.hooks);
	}

	// A conversation whose ID has no string, not even a first numbered line, ends at once.
	[Fact]
	public void AConversationWithNoStringEndsAtOnce()
	{
		Enter("conv_01_water_tutorial_wolf");
		Assert.True(menu.conversationRunning);

		Assert.True(Engine.RunUntil(() => !menu.conversationRunning, 40));
		Engine.Run(2);
		Assert.Equal("", text.Text);
		Assert.Equal(ObjectPlayer.MODE.INTERACTIVE, player.GetMode());
		Assert.False(main.NonInteractive());
		TestHost.NoExceptions();
	}
}
