/*
 * Checks saving and loading, profiles, string tables and the camera shake against a fresh engine.
 * Each test gets its own temporary save folder, and TestHost.Restart keeps that folder, so a
 * restart acts like quitting and relaunching with only the disk carrying state. Dispose undoes the
 * shared settings that tests change: the data path that TestHost.WriteTable redirects, the Steam
 * flag and the folder itself.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SaveAndTextTests : System.IDisposable
{
	string temp;
	/// <summary>
	/// This is read when the instance is built, before any WriteTable call in the test points
	/// Application.dataPath at the test's own data folder.
	/// </summary>
	string defaultDataPath = Application.dataPath;

	public SaveAndTextTests()
	{
		temp = Path.Combine(Path.GetTempPath(), "saveandtext-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(temp, "save"));
		Application.persistentDataPath = Path.Combine(temp, "save");
	}

	public void Dispose()
	{
		Application.dataPath = defaultDataPath;
		// The flag is set back to false so that no Steam value carries into the next test, since a
		// test that never calls Restart never resets it.
		SteamLinkHook.initialised = false;
		Directory.Delete(temp, true);
	}

	static void NewProfiles()
	{
		// This creates Profile 1 to 3 in that order, each with a save in slot 0, so the later
		// SaveGameExists(name, 0) checks have something to find.
		for (int i = 1; i <= 3; ++i)
		{
			SaveGameMaster.CreateProfile("Profile " + i);
			SaveGameMaster.instance.Save("Profile " + i, 0, "DefaultSave");
		}
	}

	[Fact]
	public void SavedProgressComesBackAfterAFreshStart()
	{
		ScriptMain main = TestHost.Restart();
		NewProfiles();
		SaveGameManager.instance.PrepareList();
		SaveGameMaster.instance.Load("Profile 2", 0);
		main.Set("RoomComplete_3_4", "1");
		main.currentLevel = 3;
		main.currentRoom = 4;
		main.SetCurrentCompletionAmount(40);
		main.managerAudio.musicMute = true;
		main.SaveGame();

		// Restart clears the engine and static fields but not the save folder, so the completion
		// amount reads 0 until Load runs. Everything after that must come from disk, and the
		// active profile is Profile 2 again.
		main = TestHost.Restart();
		Assert.Equal(0, main.GetCurrentCompletionAmount(2));
		SaveGameManager.instance.PrepareList();
		SaveGameMaster.instance.Load(SaveGameMaster.GetActiveProfile(), 0);

		Assert.Equal(2, ScriptMain.GetCurrentProfileNum());
		Assert.Equal("1", main.Get("RoomComplete_3_4"));
		// Only one global was set, so a reload that added or duplicated entries would fail here.
		Assert.Single(main.globals);
		Assert.Equal(3, main.currentLevel);
		Assert.Equal(4, main.currentRoom);
		Assert.Equal(40, main.GetCurrentCompletionAmount(2));
		Assert.True(main.managerAudio.musicMute);
		Assert.False(main.managerAudio.soundMute);
	}

	[Fact]
	public void ACutsceneBlocksSavingUntilItsLastEnd()
	{
		ScriptMain main = TestHost.Restart();
		SaveGameMaster.CreateProfile("Profile 1");
		SaveGameMaster.SetActiveProfile("Profile 1");
		SaveGameMaster.instance.autoSaveOnExit = true;

		// Two increments need two decrements. After only the first one, saving, quitting and the
		// autosave flag stay held off, and no save file appears.
		main.IncrementCutsceneCount();
		main.IncrementCutsceneCount();
		main.SaveGame();
		main.DecrementCutsceneCount();
		main.SaveGame();
		Application.Quit();
		Assert.False(SaveGameMaster.instance.autoSaveOnExit);
		Assert.False(SaveGameMaster.SaveGameExists("Profile 1", 0));

		// The last decrement turns autosave on exit back on, and only after that does SaveGame
		// write the file.
		main.DecrementCutsceneCount();
		Assert.True(SaveGameMaster.instance.autoSaveOnExit);
		main.SaveGame();
		Assert.True(SaveGameMaster.SaveGameExists("Profile 1", 0));
	}

	[Fact]
	public void QuittingWithAutoSaveOnSavesTheActiveProfile()
	{
		TestHost.Restart();
		// Profile 3 is never created in this test, yet quitting still writes its slot 0 save.
		SaveGameMaster.SetActiveProfile("Profile 3");
		SaveGameMaster.instance.autoSaveOnExit = true;

		Application.Quit();

		Assert.True(SaveGameMaster.SaveGameExists("Profile 3", 0));
	}

	[Fact]
	public void AProfileNeverSavedHasNoSave()
	{
		ScriptMain main = TestHost.Restart();
		SaveGameMaster.CreateProfile("Profile 1");
		SaveGameMaster.CreateProfile("Profile 2");
		SaveGameMaster.SetActiveProfile("Profile 1");
		main.SaveGame();

		Assert.True(SaveGameMaster.SaveGameExists("Profile 1", 0));
		Assert.False(SaveGameMaster.SaveGameExists("Profile 2", 0));
	}

	[Fact]
	public void DeletingAProfileRemovesOnlyItsSaves()
	{
		TestHost.Restart();
		NewProfiles();

		SaveGameMaster.DeleteProfile("Profile 2", 10);

		Assert.Equal(new[] { "Profile 1", "Profile 3" }, SaveGameMaster.GetProfiles());
		Assert.False(SaveGameMaster.SaveGameExists("Profile 2", 0));
		Assert.True(SaveGameMaster.SaveGameExists("Profile 1", 0));
		Assert.True(SaveGameMaster.SaveGameExists("Profile 3", 0));
	}

	[Fact]
	public void TheLevelTableComesBeforeTheGlobalOne()
	{
		TestHost.WriteTable("StringTable", "door\tA door", "key\tA key");
		TestHost.WriteTable("GameStringTable", "door\tThe level's door");
		SteamLinkHook.initialised = true;
		ScriptMain main = TestHost.Restart();
		// The level's table is a StringTable component on an object named GameStringTable. "door"
		// is in both tables and "key" is only in the global one, so the checks show both the
		// override and the fallback.
		new GameObject("GameStringTable").AddComponent<StringTable>();
		Engine.Step();
		main.ChangeState(ScriptMain.GAME_STATE.GAME);
		Engine.Run(3);

		Assert.Equal("The level's door", main.GetString("door"));
		Assert.Equal("A key", main.GetString("key"));
	}

	[Fact]
	public void SpriteTextExtShowsTheTextOfItsID()
	{
		TestHost.WriteTable("StringTable", "loading_comic\tLoading the comic");
		TestHost.Restart();
		Engine.Step();
		SpriteTextExt text = new GameObject("Text").AddComponent<SpriteTextExt>();

		text.Text = "loading_comic";

		Assert.Equal("Loading the comic", text.Text);
	}

	[Fact]
	public void AShakenObjectEndsWhereItStarted()
	{
		CameraTransition cameraTransition = new GameObject("CameraTransition").AddComponent<CameraTransition>();
		GameObject target = new GameObject("UICamera");
		target.transform.localPosition = new Vector3(1, 2, 3);

		// After one frame the target is off its start but inside the asserted ranges of 0.5 on x
		// and 0.25 on y. Ten frames later it is back at exactly (1, 2, 3).
		cameraTransition.StartCoroutine(cameraTransition.Shake(target, 0.1f, 0.5f, 0.25f));
		Engine.Step();
		Vector3 shaken = target.transform.localPosition;
		Assert.NotEqual(new Vector3(1, 2, 3), shaken);
		Assert.InRange(shaken.x, 0.5f, 1.5f);
		Assert.InRange(shaken.y, 1.75f, 2.25f);
		Engine.Run(10);

		Assert.Equal(new Vector3(1, 2, 3), target.transform.localPosition);
	}
}
