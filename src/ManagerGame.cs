using UnityEngine;
using System.Collections;

/// <summary>
/// The per-level manager: it lives in the level scene that ScriptMain loads (levelNames[level]) and
/// goes away with it on a level change. What a level scene must hold for it:
/// - an object tagged "Manager" (ScriptMain destroys those on a level change) with this component;
///   its direct children are the rooms, one per scene name "LL_RR" (e.g. "01_05", GetSceneName and
///   InfoMapButton's keys), each kept inactive (SetActiveRecursively(false)). Entering a room clones
///   its child and activates the clone, so every object in it runs Awake and Start anew (the
///   triggers and doors read IsTransitioning, IsResetting and IsInitialised there); leaving or
///   resetting the room destroys the clone.
/// - the level script (a SceneLevel_XX component, destroyed with the level: tagged "Manager"),
/// - the player (an ObjectPlayer outside the rooms) and the game camera (field gameCamera),
/// - the sprite containers tagged "AssetManagerTile" or "AssetManagerTemp", whose children are the
///   sprites ObjectBase.LoadSprite copies by name; a ManagerLevel if the level is a tutorial.
/// </summary>
public class ManagerGame : MonoBehaviour
{
	public enum MODE
	{
		IDLE,
		LOADING,
		INTERACTIVE,
		CUTSCENE,
		MENU,
		PAUSED,
	};

	// Level and room numbers as the warp level pairs them with scene names: LEVEL.X is "LL", and
	// ROOM.X_NN is room NN of that level.
	public enum LEVEL
	{
		INTRO = 1, HOME, HUB, PARK, STREET, MAYOR, RESTRICTED_LIBRARY, ENDGAME, TOWN, MANSION,
		MANSION_RAID = 12,
	};

	public enum ROOM
	{
		INTRO_01 = 1, INTRO_02, INTRO_03, INTRO_04, INTRO_05, INTRO_06, INTRO_07, INTRO_08,
		INTRO_09, INTRO_10, INTRO_11, INTRO_12, INTRO_13, INTRO_14, INTRO_15, INTRO_16,
		HOME_01 = 1, HOME_02, HOME_03,
		HUB_01 = 1, HUB_02, HUB_03, HUB_04,
		PARK_01 = 1,
		STREET_01 = 1, STREET_02, STREET_03, STREET_04, STREET_05, STREET_06, STREET_07, STREET_08,
		STREET_09, STREET_10, STREET_11, STREET_12, STREET_13, STREET_14, STREET_15, STREET_16,
		STREET_17, STREET_18,
		MAYOR_01 = 1, MAYOR_02, MAYOR_03, MAYOR_04, MAYOR_05, MAYOR_06, MAYOR_07, MAYOR_08,
		MAYOR_09, MAYOR_10, MAYOR_11, MAYOR_12,
		RESTRICTED_LIBRARY_01 = 1, RESTRICTED_LIBRARY_02, RESTRICTED_LIBRARY_03,
		RESTRICTED_LIBRARY_04, RESTRICTED_LIBRARY_05, RESTRICTED_LIBRARY_06, RESTRICTED_LIBRARY_07,
		RESTRICTED_LIBRARY_08, RESTRICTED_LIBRARY_09, RESTRICTED_LIBRARY_10, RESTRICTED_LIBRARY_11,
		RESTRICTED_LIBRARY_12, RESTRICTED_LIBRARY_13, RESTRICTED_LIBRARY_14, RESTRICTED_LIBRARY_15,
		RESTRICTED_LIBRARY_16, RESTRICTED_LIBRARY_17,
		ENDGAME_01 = 1, ENDGAME_02, ENDGAME_03, ENDGAME_04, ENDGAME_05, ENDGAME_06, ENDGAME_07,
		ENDGAME_08, ENDGAME_09, ENDGAME_10, ENDGAME_11, ENDGAME_12, ENDGAME_13,
		TOWN_01 = 1, TOWN_02, TOWN_03, TOWN_04, TOWN_05, TOWN_06, TOWN_07, TOWN_08, TOWN_09,
		TOWN_10, TOWN_11, TOWN_12, TOWN_13, TOWN_14, TOWN_15, TOWN_16, TOWN_17, TOWN_18,
		MANSION_01 = 1, MANSION_02, MANSION_03, MANSION_04, MANSION_05, MANSION_06, MANSION_07,
		MANSION_08, MANSION_09, MANSION_10, MANSION_11, MANSION_12, MANSION_13, MANSION_14,
		MANSION_15, MANSION_16, MANSION_17, MANSION_18, MANSION_19, MANSION_20, MANSION_21,
		MANSION_22, MANSION_23, MANSION_24, MANSION_25,
		MANSION_RAID_01 = 1, MANSION_RAID_02, MANSION_RAID_03, MANSION_RAID_04, MANSION_RAID_05,
		MANSION_RAID_06, MANSION_RAID_07, MANSION_RAID_08, MANSION_RAID_09, MANSION_RAID_10,
		MANSION_RAID_11, MANSION_RAID_12, MANSION_RAID_13, MANSION_RAID_14, MANSION_RAID_15,
		MANSION_RAID_16, MANSION_RAID_17, MANSION_RAID_18, MANSION_RAID_19, MANSION_RAID_20,
		MANSION_RAID_21, MANSION_RAID_22, MANSION_RAID_23, MANSION_RAID_24, MANSION_RAID_25,
		MANSION_RAID_26, MANSION_RAID_27, MANSION_RAID_28, MANSION_RAID_29,
	};

	public delegate void DoneLoadingDelegate();

	static ManagerGame s_Instance = null;

	public static ManagerGame instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ManagerGame)) as ManagerGame;
			}

			return s_Instance;
		}
	}

	// Where the level's objects sit; ManagerLevel moves its children by it, the map markers take it off.
	public static Vector3 levelOffset = Vector3.zero;

	public ObjectPlayer player = null;
	public Camera gameCamera = null;
	public ArrayList handScannerDoors = new ArrayList();	// the current room's ObjectGameHandScannerDoors
	public float strumpHintTime = 120.0f;					// interactive seconds before a hint reminder

	// The level counts as loading from the moment its scene is in (objects starting before this
	// component's Start queue their CallWhenDoneLoading).
	private MODE mode = MODE.IDLE;
	private bool initialised = false;
	private bool transitioning = true;
	private bool resetting = false;
	private bool loading = true;
	private DoneLoadingDelegate doneLoadingCallbacks = null;

	// The loaded room: the clone and the level index and room number it was made for.
	private GameObject room = null;
	private int level = 0;
	private int roomNum = 1;

	private bool strumpHintTimerOn = false;
	private float strumpHintTimer = 0.0f;

	void Start()
	{
		if (!player)
		{
			player = FindObjectOfType(typeof(ObjectPlayer)) as ObjectPlayer;
		}

		ScriptAchievement.InitAchievements();

		StartCoroutine(EnterLevel());
	}

	void FixedUpdate()
	{
		// One priority round per step, before the triggers of this step fire their actions.
		ActionBase.UpdatePriorities();

		// The hint timer counts only time the player could have been playing.
		if (strumpHintTimerOn && mode == MODE.INTERACTIVE && !transitioning && player
			&& player.GetMode() == ObjectPlayer.MODE.INTERACTIVE && !ScriptMain.instance.NonInteractive())
		{
			strumpHintTimer += Time.deltaTime;
			if (strumpHintTimer >= strumpHintTime)
			{
				strumpHintTimer = 0.0f;
				if (ScriptMain.instance.Get("HintRemindersOff") != "1")
				{
					StartCoroutine(StrumpHintReminder());
				}
			}
		}
	}

	#region level and room flow

	IEnumerator EnterLevel()
	{
		mode = MODE.LOADING;
		level = ScriptMain.instance.GetCurrentLevel();
		roomNum = ScriptMain.instance.GetCurrentRoom();

		LoadLevelMusic();

		if (player)
		{
			GameObject[] containers = SpriteContainers();
			player.LoadSprite(ref containers);
			if (ScriptMain.instance.Get("NoAmulet") == "1")
			{
				player.LoadNoAmuletSprite(ref containers);
			}
		}

		RunSceneScript("OnEnterLevel");

		yield return StartCoroutine(LoadRoom(false));

		// ScriptMain.levelTransitioning stays set until the first room is in: its objects read it at Start.
		initialised = true;
		ScriptMain.instance.levelTransitioning = false;
	}

	/// <summary>
	/// Clones the current room (ScriptMain's level and room), loads its sprites and lets its objects
	/// start while the transition is on; then runs OnEnterScene (OnResetScene for a reset) and the
	/// done-loading callbacks, and ends the transition one step later.
	/// </summary>
	IEnumerator LoadRoom(bool reset)
	{
		transitioning = true;
		loading = true;
		resetting = reset;
		mode = MODE.LOADING;

		if (room)
		{
			Destroy(room);
		}
		room = null;
		handScannerDoors.Clear();

		level = ScriptMain.instance.GetCurrentLevel();
		roomNum = ScriptMain.instance.GetCurrentRoom();
		string sceneName = GetSceneName();

		foreach (Transform child in transform)
		{
			if (child.name == sceneName)
			{
				room = (GameObject)Instantiate(child.gameObject);
				room.transform.parent = transform;
				room.SetActiveRecursively(true);
				break;
			}
		}

		if (room)
		{
			GameObject[] containers = SpriteContainers();
			foreach (ObjectBase objectBase in room.GetComponentsInChildren<ObjectBase>())
			{
				objectBase.LoadSprite(ref containers);
			}
			foreach (ObjectGameHandScannerDoor door in room.GetComponentsInChildren<ObjectGameHandScannerDoor>())
			{
				handScannerDoors.Add(door);
			}
		}

		// The room's objects run Start here.
		yield return null;

		if (reset)
		{
			RunSceneScript("OnResetScene");
		}
		else
		{
			RunSceneScript("OnEnterScene");
			ScriptMain.instance.SetCurrentRoomVisited(sceneName);
		}

		loading = false;
		DoneLoadingDelegate callbacks = doneLoadingCallbacks;
		doneLoadingCallbacks = null;
		if (callbacks != null)
		{
			callbacks();
		}

		// What the callbacks start (the player's spawn) takes its first step inside the transition.
		yield return null;

		transitioning = false;
		resetting = false;
		if (mode == MODE.LOADING)
		{
			mode = MODE.INTERACTIVE;
		}
	}

	public void GotoNextRoom(int nextRoom)
	{
		GotoNextRoom(nextRoom, false);
	}

	/// <summary>
	/// With immediate set the room changes without waiting for the player's walk out (the city
	/// square's tour of rooms passes true).
	/// </summary>
	public void GotoNextRoom(int nextRoom, bool immediate)
	{
		transitioning = true;
		mode = MODE.LOADING;
		StartCoroutine(ChangeRoom(nextRoom, immediate));
	}

	IEnumerator ChangeRoom(int nextRoom, bool immediate)
	{
		// ActionRoomTransition sets the player walking to the exit just before this.
		while (!immediate && player && player.WalkingToPoint())
		{
			yield return null;
		}

		RunSceneScript("OnExitScene");
		ScriptMain.instance.SetCurrentRoom(nextRoom);

		yield return StartCoroutine(LoadRoom(false));
	}

	/// <summary>
	/// levelIndex is an index into ScriptMain.levelNames. ScriptMain loads that level, after
	/// BeginLevelTransition, and the new level's manager ends levelTransitioning.
	/// </summary>
	public void GotoNextLevel(int levelIndex, int nextRoom)
	{
		transitioning = true;
		mode = MODE.LOADING;
		ScriptMain.instance.levelTransitioning = true;
		ScriptMain.instance.LevelTransition(levelIndex, nextRoom);
	}

	/// <summary>
	/// ScriptMain.LevelTransition waits on this before it tears the level down.
	/// </summary>
	public IEnumerator BeginLevelTransition()
	{
		while (player && player.WalkingToPoint())
		{
			yield return null;
		}

		RunSceneScript("OnExitScene");
		RunSceneScript("OnExitLevel");

		yield return null;
	}

	public void ResetRoom()
	{
		if (resetting)
		{
			return;
		}

		resetting = true;
		transitioning = true;
		StartCoroutine(LoadRoom(true));
	}

	public void CallWhenDoneLoading(DoneLoadingDelegate callback)
	{
		if (loading)
		{
			doneLoadingCallbacks += callback;
		}
		else
		{
			callback();
		}
	}

	public string GetSceneName()
	{
		return string.Format("{0}_{1:00}", ScriptMain.instance.GetLevelName(level), roomNum);
	}

	public bool IsInitialised()
	{
		return initialised;
	}

	public bool IsTransitioning()
	{
		return transitioning;
	}

	public bool IsResetting()
	{
		return resetting;
	}

	public MODE GetMode()
	{
		return mode;
	}

	public void SetMode(MODE newMode)
	{
		mode = newMode;
	}

	public bool IsTutorialLevel()
	{
		ManagerLevel managerLevel = FindObjectOfType(typeof(ManagerLevel)) as ManagerLevel;
		return managerLevel && managerLevel.tutorial;
	}

	void RunSceneScript(string scriptName)
	{
		ScriptMain.instance.RunSceneScript(gameObject, scriptName);
	}

	GameObject[] SpriteContainers()
	{
		ArrayList containers = new ArrayList(GameObject.FindGameObjectsWithTag("AssetManagerTile"));
		containers.AddRange(GameObject.FindGameObjectsWithTag("AssetManagerTemp"));
		return (GameObject[])containers.ToArray(typeof(GameObject));
	}
	#endregion

	#region cutscenes and presentation

	/// <summary>
	/// Saving is blocked and player input ignored (the player reads input only while this mode is
	/// INTERACTIVE) until CutsceneEnd; the player's own mode is left to the caller.
	/// </summary>
	public void CutsceneStart()
	{
		ScriptMain.instance.IncrementCutsceneCount();
		mode = MODE.CUTSCENE;
	}

	public void CutsceneEnd()
	{
		ScriptMain.instance.DecrementCutsceneCount();
		mode = MODE.INTERACTIVE;
	}

	public void ScreenShake(float time, float maxX, float maxY)
	{
		ScriptMenuGame.instance.ScreenShake(time, maxX, maxY);
	}

	public IEnumerator FadeScreenOut(float seconds)
	{
		ScriptMenuGame.instance.FadeOnTint(Color.black, seconds);
		yield return new WaitForSeconds(seconds);
	}

	public IEnumerator FadeScreenIn(float seconds)
	{
		ScriptMenuGame.instance.FadeOffTint(seconds);
		yield return new WaitForSeconds(seconds);
	}

	/// <summary>
	/// While the end-game credits run, their music plays on through the levels they pass.
	/// </summary>
	public void LoadLevelMusic()
	{
		if (ScriptMain.instance.Get("DoEndGameCredits") != "1")
		{
			ScriptMain.instance.managerAudio.SwitchMusic(ScriptMain.levelMusicNames[level]);
		}
	}

	/// <summary>
	/// The end of the last fight: the credits run through the levels (each level's "Credits"
	/// script) and the post game opens.
	/// </summary>
	public void StartCredits()
	{
		ScriptMain.instance.Set("DoEndGameCredits", "1");
		ScriptMain.instance.UnlockPostGame();
		ScriptMain.instance.managerAudio.SwitchMusic("credits");
	}

	public void FinishCreditsMusic()
	{
		ScriptMain.instance.managerAudio.SwitchMusic(ScriptMain.levelMusicNames[level]);
	}

	/// <summary>
	/// Ends the credits and the cutscene the apartment's EndCredits started.
	/// </summary>
	public void FinishCredits()
	{
		ScriptMain.instance.Set("DoEndGameCredits", "0");
		CutsceneEnd();
	}

	public void DestroyNoAmuletSprite()
	{
		player.DestroyNoAmuletSprite();
	}
	#endregion

	#region hints and achievements

	public void StartStrumpHintTimer()
	{
		strumpHintTimerOn = true;
		strumpHintTimer = 0.0f;
	}

	public void ResetStrumpHintTimer()
	{
		strumpHintTimer = 0.0f;
	}

	IEnumerator StrumpHintReminder()
	{
		string[] nameOverride = null;
		if (player.GetForm() != PLAYER_FORM.HUMAN)
		{
			nameOverride = new string[] { "LUCAS", "WOLFLUCAS" };
		}
		else if (ScriptMain.instance.Get("NoAmulet") == "1")
		{
			nameOverride = new string[] { "LUCAS", "LUCASNOAMULET" };
		}

		ScriptMain.instance.SaveGame();
		ScriptMain.instance.IncrementCutsceneCount();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);
		ScriptMenuGame.instance.StartConversation("conv_hint_reminder_intro", nameOverride);

		while (ScriptMenuGame.instance.conversationRunning)
		{
			yield return null;
		}

		ScriptMain.instance.DecrementCutsceneCount();
		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
	}

	public void UpdateWholeStoryAchievement()
	{
		UpdateWholeStoryAchievement(true);
	}

	/// <summary>
	/// Counts the completed optional quests into the WHOLE_STORY stat and awards it once all of them
	/// are complete and the essential upgrade is held: the callers come right after one of those
	/// changes. No caller says what the flag means; it changes nothing here.
	/// </summary>
	public void UpdateWholeStoryAchievement(bool flag)
	{
		int complete = 0;
		for (int i = 0; i < (int)ScriptQuestlog.QUESTOPTIONAL.TOTAL; ++i)
		{
			if (ScriptQuestlog.QuestComplete((ScriptQuestlog.QUESTOPTIONAL)i))
			{
				++complete;
			}
		}

		ScriptAchievement.SetAchievementStat(ScriptAchievement.ACHIEVEMENT.WHOLE_STORY, complete);

		if (complete == (int)ScriptQuestlog.QUESTOPTIONAL.TOTAL
			&& ScriptAchievement.HasAchievement(ScriptAchievement.ACHIEVEMENT.ESSENTIAL_UPGRADE))
		{
			ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.WHOLE_STORY);
		}
	}
	#endregion
}
