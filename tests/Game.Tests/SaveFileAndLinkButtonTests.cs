/*
 * Checks the PlayerPrefs save file when Steam is absent, and the link and action buttons driven
 * through TestHost.Tap. The constructor resets the engine and points the save folder at a new,
 * unique temporary path, so no prefs file or log line carries over from another test.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SaveFileAndLinkButtonTests
{
	public SaveFileAndLinkButtonTests()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "savefile-" + System.Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void PrefsComeBackFromTheSaveFileWithoutSteam()
	{
		// DeleteAll runs first so that only the keys set here can come back. The string holds a
		// tab and a newline, so the round trip shows the file keeps both inside one value.
		Velvetix.PlayerPrefs.DeleteAll();
		Velvetix.PlayerPrefs.SetString("Name", "two\tcolumns\nand two lines");
		Velvetix.PlayerPrefs.SetInt("Level", 7);
		Velvetix.PlayerPrefs.SetFloat("Volume", 0.35f);
		Velvetix.PlayerPrefs.SetBool("Fullscreen", true);

		Velvetix.PlayerPrefs.Flush();
		// This key is set after Flush, so the load from disk must drop it, as the HasKey check
		// shows.
		Velvetix.PlayerPrefs.SetInt("Unsaved", 1);
		Velvetix.PlayerPrefs.LoadPrefsFromDisk();

		// Steam is not ready here, so both the save and the load log a cloud failure, and only the
		// local file carries the values.
		Assert.Contains("Attempt to save Cloud data failed: Steam not ready.", Engine.Log);
		Assert.Contains("Attempt to load Cloud data failed: Steam not ready.", Engine.Log);
		Assert.True(File.Exists(Velvetix.PlayerPrefs.GetSaveFileName()));
		Assert.Equal("two\tcolumns\nand two lines", Velvetix.PlayerPrefs.GetString("Name"));
		Assert.Equal(7, Velvetix.PlayerPrefs.GetInt("Level"));
		Assert.Equal(0.35f, Velvetix.PlayerPrefs.GetFloat("Volume"));
		Assert.True(Velvetix.PlayerPrefs.GetBool("Fullscreen"));
		Assert.False(Velvetix.PlayerPrefs.HasKey("Unsaved"));
	}

	static UIBtnWWW Link(string url)
	{
		UIBtnWWW link = UIBtnWWW.Create("Link", Vector3.zero);
		link.URL = url;
		link.delay = 0.5f;
		return link;
	}

	[Fact]
	public void ALinkButtonOpensItsURLAfterItsDelay()
	{
		UIBtnWWW link = Link("http://example.com/a");
		UIBtnWWW disabled = Link("http://example.com/b");
		disabled.controlIsEnabled = false;
		UIBtnWWW deleted = Link("http://example.com/c");
		Object.Destroy(deleted.gameObject);
		// One step lets the destroyed button go before the taps.
		Engine.Step();

		TestHost.Tap(link, POINTER_INFO.INPUT_EVENT.PRESS);
		TestHost.Tap(link, link.whenToInvoke);
		TestHost.Tap(disabled, disabled.whenToInvoke);
		TestHost.Tap(deleted, deleted.whenToInvoke);
		// With a 0.5 s delay, the URL is not opened within 20 frames but is within 30. The
		// disabled and destroyed buttons open nothing, so exactly one OpenURL line is logged.
		Engine.Run(20);
		Assert.DoesNotContain("OpenURL: http://example.com/a", Engine.Log);
		Engine.Run(10);

		Assert.Single(Engine.Log.FindAll(l => l.StartsWith("OpenURL: ")));
		Assert.Contains("OpenURL: http://example.com/a", Engine.Log);
	}

	[Fact]
	public void ALinkButtonCopiesTheURLOnlyWithTheSettings()
	{
		UIBtnWWW from = Link("http://example.com/a");
		UIBtnWWW to = Link("http://example.com/b");

		// The URL moves across only with the Settings flag, and Copy with no flags copies it as
		// well.
		to.Copy(from, ControlCopyFlags.All & ~ControlCopyFlags.Settings);
		Assert.Equal("http://example.com/b", to.URL);
		to.Copy(from, ControlCopyFlags.Settings);
		Assert.Equal("http://example.com/a", to.URL);
		to.URL = "http://example.com/b";
		to.Copy(from);
		Assert.Equal("http://example.com/a", to.URL);
	}

	[Fact]
	public void AnActionButtonSetsTheRayFromItsState()
	{
		UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
		UIActionBtn button = UIActionBtn.Create("Action", Vector3.zero);

		TestHost.Tap(button, button.whenToInvoke);
		Assert.Equal(UIManager.RAY_ACTIVE_STATE.Momentary, ui.RayActive);

		// A repeating button goes by the state the last event left.
		button.repeat = true;
		TestHost.Tap(button, POINTER_INFO.INPUT_EVENT.PRESS);
		Assert.Equal(UIManager.RAY_ACTIVE_STATE.Inactive, ui.RayActive);
		TestHost.Tap(button, POINTER_INFO.INPUT_EVENT.RELEASE);
		Assert.Equal(UIManager.RAY_ACTIVE_STATE.Constant, ui.RayActive);

		// The ray is set to Momentary first, so any change made by the disabled button would show.
		button.controlIsEnabled = false;
		ui.RayActive = UIManager.RAY_ACTIVE_STATE.Momentary;
		TestHost.Tap(button, POINTER_INFO.INPUT_EVENT.PRESS);
		Assert.Equal(UIManager.RAY_ACTIVE_STATE.Momentary, ui.RayActive);
	}
}
