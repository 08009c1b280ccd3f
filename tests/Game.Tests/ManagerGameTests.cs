/*
 * Drives the level manager through entering a room, moving between rooms and levels, cutscenes and
 * room resets, with HookLevel recording each hook and the scene that was current when it ran. Each
 * test gets a fresh game from the constructor and builds its level with Level, which steps the
 * engine until the manager has finished starting. A test then calls a manager method, steps the
 * engine until the transition or reset ends, and compares the recorded hooks and ScriptMain's
 * globals against expected values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A level script that records the hooks the manager runs, with the scene they ran in.
public class HookLevel : SceneLevel
{
	/// <summary>
	/// The list is static, so every HookLevel adds to it and entries outlive a test; the
	/// constructor and the tests clear it so only the hooks under test are compared.
	/// </summary>
	public static List<string> hooks = new List<string>();

	/// <summary>
	/// Hook is an iterator, so nothing is recorded when an On… method is called; the entry is added
	/// only when the manager first advances the returned enumerator.
	/// </summary>
	IEnumerator Hook(string name)
	{
		// The scene name is read as the hook runs, so "exit 05_07" shows that the exit hook ran
		// before the manager switched to the new room.
		hooks.Add(name + " " + ManagerGame.instance.GetSceneName());
		yield return false;
	}

	protected override IEnumerator OnEnterLevel() { return Hook("enterLevel"); }
	protected override IEnumerator OnEnterScene() { return Hook("enter"); }
	protected override IEnumerator OnExitScene() { return Hook("exit"); }
	protected override IEnumerator OnExitLevel() { return Hook("exitLevel"); }
	protected override IEnumerator OnResetScene() { return Hook("reset"); }
}

/// <summary>
/// Tests in the Engine collection never run in parallel, because they share the static engine state
/// and HookLevel.hooks.
/// </summary>
[Collection("Engine")]
public class ManagerGameTests
{
	ScriptMain main;

	public ManagerGameTests()
	{
		main = TestHost.NewGame();
		HookLevel.hooks.Clear();

		// The in-game menu of the loading scene.
		new GameObject("Loading").AddComponent<ScriptMenuGame>().enabled = false;
	}

	// A level scene: the manager's object (tagged Manager) with the level script and the rooms as
	// inactive children. Each room holds a marker object, and the room "LL_RR" given in reset a
	// TriggerOnReset that sets "ResetFired" through an ActionSetVariable.
	static ManagerGame Level(string reset, params string[] rooms)
	{
		GameObject level = TestHost.Level(rooms);
		level.AddComponent<HookLevel>();
		foreach (string name in rooms)
		{
			Transform room = level.transform.Find(name);
			TestHost.Inactive("Marker_" + name, room);
			// With reset null no room matches, so no room gets the reset trigger.
			if (name == reset)
			{
				ActionSetVariable action = TestHost.Inactive("Action", room).AddComponent<ActionSetVariable>();
				// The action answers only the RESET type, so only a room reset sets the variable.
				action.actionTypes = new[] { ACTION_TYPE.RESET };
				action.variable = "ResetFired";
				action.value = "1";
				action.nextActions = new ActionBase[0];
				TestHost.Inactive("Trigger", room).AddComponent<TriggerOnReset>().actions = new ActionBase[] { action };
			}
		}
		ManagerGame manager = level.AddComponent<ManagerGame>();
		// This wait has no frame limit, so a manager that never settles hangs the test instead of
		// failing it.
		Engine.RunUntil(() => manager.IsInitialised() && !manager.IsTransitioning());
		return manager;
	}

	[Fact]
	public void EnteringARoomRunsItsEnterHookAndCountsTheVisitOnce()
	{
		// Level 0, room 2 is scene "01_02": the level index is shown one higher in the scene name,
		// while the visit key keeps it zero-based ("RoomVisited_0_2").
		main.currentLevel = 0;
		main.currentRoom = 2;
		ManagerGame manager = Level(null, "01_01", "01_02");

		Assert.Equal(new[] { "enterLevel 01_02", "enter 01_02" }, HookLevel.hooks);
		Assert.Equal("1", main.Get("RoomVisited_0_2"));
		Assert.Equal(2, main.GetCurrentCompletionAmount());
		Assert.NotNull(GameObject.Find("Marker_01_02"));
		// GameObject.Find returns only active objects, so the marker of the inactive room 01_01 is
		// not found.
		Assert.Null(GameObject.Find("Marker_01_01"));
		Assert.Equal(ManagerGame.MODE.INTERACTIVE, manager.GetMode());

		manager.GotoNextRoom(1);
		Engine.RunUntil(() => !manager.IsTransitioning());
		manager.GotoNextRoom(2);
		Engine.RunUntil(() => !manager.IsTransitioning());

		// Going to room 1 adds 2, giving 4; returning to room 2, already visited, adds nothing, so
		// the total stays at 4.
		Assert.Equal(4, main.GetCurrentCompletionAmount());
	}

	[Fact]
	public void GotoNextRoomRunsTheExitHookThenTheEnterHookOfTheNewRoom()
	{
		main.currentLevel = 4;
		main.currentRoom = 7;
		ManagerGame manager = Level(null, "05_07", "05_08");
		// This clears the entry hooks from setup, so only the hooks of the room change are
		// compared.
		HookLevel.hooks.Clear();

		manager.GotoNextRoom(8);
		Assert.True(manager.IsTransitioning());
		Engine.RunUntil(() => !manager.IsTransitioning());
		Engine.Step();

		Assert.Equal(new[] { "exit 05_07", "enter 05_08" }, HookLevel.hooks);
		Assert.Equal("05_08", manager.GetSceneName());
		Assert.Equal(7, main.GetLastRoom());
		Assert.Null(GameObject.Find("Marker_05_07"));
		Assert.NotNull(GameObject.Find("Marker_05_08"));
	}

	[Fact]
	public void GotoNextLevelGoesThroughScriptMainAndTheNewLevelEndsTheTransition()
	{
		main.currentLevel = 0;
		main.currentRoom = 2;
		ManagerGame manager = Level(null, "01_02");
		HookLevel.hooks.Clear();

		manager.GotoNextLevel(4, 3);
		Assert.True(main.levelTransitioning);
		// A destroyed Unity object compares false, so this waits until the old level's manager has
		// been destroyed.
		Engine.RunUntil(() => !manager);

		Assert.Equal(new[] { "exit 01_02", "exitLevel 01_02" }, HookLevel.hooks);
		Assert.Contains("LoadLevelAdditiveAsync: 05", Engine.Log);
		Assert.Equal(4, main.GetCurrentLevel());
		Assert.Equal(3, main.GetCurrentRoom());
		// After a level change the last room reads -1, unlike a room change within a level, which
		// keeps the previous room.
		Assert.Equal(-1, main.GetLastRoom());
		Assert.True(main.levelTransitioning);

		ManagerGame next = Level(null, "05_03");
		Assert.Equal("05_03", next.GetSceneName());
		Assert.NotNull(GameObject.Find("Marker_05_03"));
		// The flag set by GotoNextLevel stays on until the new level's manager has started.
		Assert.False(main.levelTransitioning);
	}

	[Fact]
	public void ACutsceneBlocksSavingUntilItEnds()
	{
		SaveGameMaster.CreateProfile("Profile 1");
		SaveGameMaster.SetActiveProfile("Profile 1");
		ManagerGame manager = Level(null, "01_01");

		manager.CutsceneStart();
		main.SaveGame();
		Assert.Equal(ManagerGame.MODE.CUTSCENE, manager.GetMode());
		// Slot 0 of the profile stays empty because the save was made during the cutscene.
		Assert.False(SaveGameMaster.SaveGameExists("Profile 1", 0));

		manager.CutsceneEnd();
		main.SaveGame();
		Assert.Equal(ManagerGame.MODE.INTERACTIVE, manager.GetMode());
		Assert.True(SaveGameMaster.SaveGameExists("Profile 1", 0));
	}

	[Fact]
	public void ResetRoomRunsTheResetHookOnceAndRestartsTheRoom()
	{
		main.currentLevel = 0;
		main.currentRoom = 9;
		ManagerGame manager = Level("01_09", "01_09");
		GameObject marker = GameObject.Find("Marker_01_09");
		HookLevel.hooks.Clear();
		Assert.Null(main.Get("ResetFired"));

		manager.ResetRoom();
		// The second call while the first reset is still running adds no hook; exactly one "reset"
		// entry is expected.
		manager.ResetRoom();
		Assert.True(manager.IsResetting());
		Engine.RunUntil(() => !manager.IsResetting());
		Engine.Step();

		Assert.Equal(new[] { "reset 01_09" }, HookLevel.hooks);
		Assert.Equal("1", main.Get("ResetFired"));
		// The destroyed marker compares equal to null, which shows the room was rebuilt rather
		// than reused.
		Assert.True(marker == null);
		Assert.NotNull(GameObject.Find("Marker_01_09"));
		// Restarting the room does not count the visit again, so the total stays at the 2 from
		// entering it.
		Assert.Equal(2, main.GetCurrentCompletionAmount());
	}
}
