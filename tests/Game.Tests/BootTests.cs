/*
 * Runs the boot from `TestHost.NewGame` frame by frame. Without Steam it checks that the alert
 * scene loads, shows the two Steam strings and quits on Confirm. With Steam it checks that the
 * intro leads to the menu on Confirm. A third case removes the string table first and looks for
 * the logged error.
 */
using UnityEngine;
using Xunit;

// The boot job: ScriptMain as the start joins it, from the first frame to the alert or the menu.
[Collection("Engine")]
public class BootTests
{
	// The Alert scene's objects: tagged LoadScreen, with the header and body texts and the button.
	static void AlertScreen(out SpriteText header, out SpriteText body, out UIButton button)
	{
		GameObject screen = new GameObject("AlertScreen");
		screen.tag = "LoadScreen";
		header = TestHost.Child<SpriteText>("Text_Header", screen.transform);
		body = TestHost.Child<SpriteText>("Text_Body", screen.transform);
		button = TestHost.Child<UIButton>("AlertButton", screen.transform);
	}

	[Fact]
	public void WithoutSteamTheAlertShowsItsRowsAndConfirmQuits()
	{
		ScriptMain main = TestHost.NewGame();
		SpriteText header, body;
		UIButton button;
		// The screen is built before any frame runs, so it exists when the alert state is reached.
		AlertScreen(out header, out body, out button);

		Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.ALERT));
		Engine.Run(2);
		Assert.Contains("LoadLevelAdditiveAsync: Alert_4", Engine.Log);
		Assert.Equal(main.GetString("steam_notrunning_header"), header.Text);
		Assert.Equal(main.GetString("steam_notrunning_body"), body.Text);
		// Rules out both sides being empty, which would let the two equalities above pass on
		// blanks.
		Assert.NotEqual("", header.Text);
		Assert.Equal("AlertButton", button.methodToInvoke);
		Assert.Same(main, button.scriptWithMethodToInvoke);

		Engine.Press("Confirm");
		// The limit bounds the wait, so a missing quit fails instead of hanging.
		Assert.True(Engine.RunUntil(() => Engine.QuitRequested, 10));
	}

	[Fact]
	public void WithSteamTheIntroLeadsToTheMenu()
	{
		ScriptMain main = TestHost.NewGame(true);
		Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.INTRO));
		Engine.Run(2);
		Assert.Contains("LoadLevelAdditiveAsync: IntroSequence_4", Engine.Log);

		Engine.Press("Confirm");
		Assert.True(Engine.RunUntil(() => main.gameState == ScriptMain.GAME_STATE.MENU, 10));
		Assert.Contains("LoadLevelAdditiveAsync: MainMenu_4", Engine.Log);
		// Confirm here must only advance the intro, not quit as on the alert.
		Assert.False(Engine.QuitRequested);
	}

	[Fact]
	public void AMissingStringTableLogsItsError()
	{
		TestHost.NewGame();
		// Destroyed before any frame runs, so the boot never sees a table.
		Object.DestroyImmediate(GameObject.Find("StringTable"));
		Engine.Run(3);
		Assert.Contains("Could not find a valid StringTable object in the scene", Engine.Log);
	}
}
