/*
 * Runs the game's top-level lifecycle as a persistent Unity component: it starts up, loads the
 * save, then drives a four-state machine (intro, menu, game, alert) that loads and tears down
 * additive scenes picked by screen height. Each physics tick reads input and then runs the current
 * state's update. Other scripts reach it through the static instance for string lookups, a
 * string-keyed variable store, room visit and completion scoring, level and room navigation, and a
 * cutscene counter that turns saving on and off. Many methods read dataGlobal, inputGame and
 * managerAudio, which must be assigned before they run.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Diagnostics;

public class ScriptMain : MonoBehaviour 
{	
    #region static members

    /// <summary>
    /// Cache filled lazily by the instance getter; it stays null until something first asks for the
    /// instance.
    /// </summary>
    static ScriptMain s_Instance = null;

    /// <summary>
    /// Points added once per room by the completion setters; a room first reached through
    /// SetRoomComplete earns NewRoomPoints plus this, 2 + 8 = 10.
    /// </summary>
    public static int RoomCompletionPoints = 8;
    public static int NewRoomPoints = 2;
    /// <summary>
    /// Base completion total; GetTotalCompletionAmount adds treasuryCompletionAmount for the
    /// treasury release, giving 3040 + 160 = 3200.
    /// </summary>
    public static int totalCompletionAmount = 3040;
    public static int treasuryCompletionAmount = 160;
    public static int PROFILE_COUNT = 3;

	// gameplay
	public static string[] levelNames = new string[]
	{
		"01", "02", "03", "04", "05", "06", "07", "08", "09",
		"10", "11", "12", "13",
		"90", "94", "95", "96", "97", "98", "99"
	};

    /// <summary>
    /// Index-aligned with levelSidMusicNames: Awake maps entry i here to entry i there, so both
    /// arrays must keep the same length (29 each) and order. Repeated names such as "map" are
    /// overwritten by later entries, so "map" ends up mapped to its last partner, "sid_pausemenu".
    /// </summary>
    public static string[] levelMusicNames = new string[]
	{
		"break_in", "citysquare", "apartment", "pawnshop", "citystreets", "junkyard", "citysquare", "cityhall", "museumarchives", "library", "castleflashback", "mansion", "treasury",

        "map",   // 13

        // hidden levels
        "mansion", "citystreets", "junkyard", "map", "pawnshop",

        // menus
        "citysquare", "pausemenu", "mainmenu", "break_infaster", "boss", "map", "credits", "credits_loop", "librarydarker", "muzak"
		
	};

    /// <summary>
    /// Substitute track names matched by index to levelMusicNames; GetSid looks them up by the
    /// original track name.
    /// </summary>
    public static string[] levelSidMusicNames = new string[]
	{
        "sid_break_in", "sid_citysquare", "sid_apartment", "sid_pawnshop", "sid_citystreets", "sid_junkyard", "sid_citysquare", "sid_cityhall", "sid_museum", "sid_library", "sid_museum", "sid_mansion", "sid_mansion",

        "sid_pausemenu", "sid_mansion", "sid_citystreets", "sid_junkyard", "sid_mainmenu", "sid_pawnshop",

        "sid_citysquare", "sid_pausemenu", "sid_mainmenu", "sid_break_infaster", "sid_boss", "sid_pausemenu", "sid_mainmenu", "sid_mainmenu", "sid_library", "sid_mansion"

    };

    #endregion

    #region accessors
   
	/// <summary>
	/// Finds the scene's ScriptMain on first use and caches it; returns null if the scene has none.
	/// </summary>
	public static ScriptMain instance
	{
		get
		{
			// Unity's overloaded null check also treats a destroyed component as null, so a stale
			// cached reference is replaced by a fresh search.
			if (s_Instance == null){
				s_Instance = FindObjectOfType(typeof(ScriptMain)) as ScriptMain;
            }
			
			return s_Instance;
		}
	}

    /// <summary>
    /// Always reports the treasury release, which makes GetTotalCompletionAmount include the
    /// treasury points.
    /// </summary>
    public static RELEASE_NUMBER ReleaseNumber()
    {
        return RELEASE_NUMBER.TREASURY_UPDATE;
    }

	public static bool IsDebug()
	{
		return false;
	}

    public static bool IsDemo()
    {
        return false;
    }

    public static string BuyURL()
    {
        return "http://www.game-store.example";
    }

    #endregion

    #region monobehaviour

    /// <summary>
    /// Runs before Start and before any state exists. It sets up the per-track substitution table,
    /// the SteamLinkHook component and the startup alert flag that DoneLoading later checks.
    /// </summary>
    void Awake()
    {
        // Force all games to try to render at 60 fps. this is used for VSync.
        UnityEngine.Application.targetFrameRate = 60;

        // Lets the save system load data from here on; DoneLoading relies on this when it loads
        // slot 0.
        SaveGameMaster.loadAllowed = true;

        gameObject.AddComponent<SceneGlobal>();
        
        // Fills the lookup used by GetSid. Indexing the second array by the first array's index is
        // why the two arrays must stay the same length.
        for( int i = 0; i < levelMusicNames.Length; ++i )
        {
            m_sidHashTable[levelMusicNames[i]] = levelSidMusicNames[i];
        }        

        // create the steam link hook in ScriptMain since this already persists through scenes
        SteamLinkHook.SH = gameObject.AddComponent<SteamLinkHook>();

        // Show the steam link not running screen
        if( !SteamLinkHook.initialised )
        {
            // The alert fields hold string IDs, not text; LoadAlertScreen resolves them through
            // GetString once the string table exists.
            displayAlert = true;

            alertHeader = "steam_notrunning_header";
            alertBody = "steam_notrunning_body";
        }

        // Load the PlayerPrefs from our own implementation
        Velvetix.PlayerPrefs.LoadPrefsFromDisk();
    }

    // Use this for initialization
    void Start()
    {		
		// Frees assets that nothing references before the first state loads its scenes.
		UnityEngine.Resources.UnloadUnusedAssets();

        // The state machine is not started here; DoneLoading runs only once SaveGameManager calls
        // it back.
        SaveGameManager.instance.CallWhenDoneLoading(DoneLoading);
    }

    public void OnDestroy()
    {
        SteamLinkHook.SteamLink_Shutdown();
    }

    #endregion

    #region public game flow

    /// <summary>
    /// Finishes startup. It loads any existing slot 0 save for the active profile, applies the
    /// saved fullscreen setting and audio state, and locates the scene's string table and compiled
    /// scripts. It then enters ALERT if Awake flagged one, or INTRO otherwise.
    /// </summary>
    void DoneLoading()
    {
        // Only slot 0 of the active profile is checked; with no save, dataGlobal keeps whatever
        // values it already has.
        if (SaveGameMaster.SaveGameExists(SaveGameMaster.GetActiveProfile(), 0))
        {
            SaveGameMaster.instance.Load(SaveGameMaster.GetActiveProfile(), 0);
        }

        // Reads dataGlobal after the load so the screen mode matches the saved setting.
        UnityEngine.Screen.fullScreen = dataGlobal.fullScreen;
        
        managerAudio.UpdateAudioState();

        // Find our string table
        GameObject stringTableObject = GameObject.Find("StringTable");
        if(stringTableObject) stringTable = stringTableObject.GetComponent<StringTable>();
        if(stringTable == null) UnityEngine.Debug.LogError("Could not find a valid StringTable object in the scene");

        // Find our CompiledScriptsGame
        GameObject scriptsGameObject = GameObject.Find("CompiledScriptsGame");
        if( scriptsGameObject ) compiledScriptsGame = scriptsGameObject.GetComponent<CompiledScriptsGame>();
        if(compiledScriptsGame == null) UnityEngine.Debug.LogError("Could not find a valid CompiledScriptsGame object in the scene");

        // Initialize our info map button once
        InfoMapButton.InitInfoMapButton();

        // A pending alert replaces the intro entirely. Leaving the alert state ends the
        // application, so the intro is never shown in that run.
        if(displayAlert)
        {
            ChangeState(GAME_STATE.ALERT);
        }
        else
        {
            ChangeState(GAME_STATE.INTRO);
        }
    }

    #endregion

    #region level and room flow
    /// <summary>
    /// lastLevel changes only on a real change, so setting the same level twice keeps the earlier
    /// previous level.
    /// </summary>
    public void SetCurrentLevel(int level)
    {
        if( level != currentLevel )
        {
            lastLevel = currentLevel;
            currentLevel = level;
        }
    }

    public void SetCurrentRoom(int room)
    {
        if( room != currentRoom )
        {
            lastRoom = currentRoom;
            currentRoom = room;
        }
    }

    public int GetCurrentLevel()
    {
        return currentLevel;
    }

    public int GetCurrentRoom()
    {
        return currentRoom;
    }

    public int GetLastRoom()
    {
        return lastRoom;
    }

    public int GetLastLevel()
    {
        return lastLevel;
    }

    /// <summary>
    /// Moves to the next level and wraps past the end: with 20 names, level 19 becomes 0. lastLevel
    /// is cleared to -1 instead of holding the old level.
    /// </summary>
    public void IncrementCurrentLevel()
    {
        lastLevel = -1;
        ++currentLevel;

        if(currentLevel >= levelNames.Length)
        {
            currentLevel = 0;
        }
    }

    public void DecrementCurrentLevel()
    {
        lastLevel = -1;
        --currentLevel;

        // Wraps below zero to the last index, so level 0 becomes 19.
        if(currentLevel<0)
        {
            currentLevel = levelNames.Length-1;
        }
    }

    public string GetCurrentLevelName()
    {
        return levelNames[currentLevel];
    }

    public void IncrementCurrentRoom()
    {
        lastRoom = -1;
        ++currentRoom;
    }

    public void DecrementCurrentRoom()
    {
        lastRoom = -1;
        --currentRoom;
    }

    /// <summary>
    /// Range-checked, unlike GetCurrentLevelName, which indexes levelNames directly and so relies
    /// on currentLevel being in range.
    /// </summary>
    public string GetLevelName(int level)
    {
        if (level >= 0 && level < levelNames.Length)
        {
            return levelNames[level];
        }

        return "INVALID LEVEL";
    }

    /// <summary>
    /// Derives the profile number from the ninth character of the active profile name. For example,
    /// a name with '2' at index 8 gives 2, while a null name or one of 8 characters or fewer gives
    /// the default 1. A non-digit at that position makes short.Parse throw a FormatException.
    /// </summary>
    public static int GetCurrentProfileNum()
    {
        int profileNum = 1;
        string profile = SaveGameMaster.GetActiveProfile();
        
        if (profile != null && profile.Length > 8)
        {
            string numberString = profile.Substring(8, 1);
            profileNum = short.Parse(numberString);
        }
        
        return profileNum;
    }

    /// <summary>
    /// With ReleaseNumber fixed to TREASURY_UPDATE this returns 3040 + 160 = 3200.
    /// </summary>
    public int GetTotalCompletionAmount()
    {
        if( ReleaseNumber() == RELEASE_NUMBER.TREASURY_UPDATE )
        {
            return totalCompletionAmount + treasuryCompletionAmount;
        }
        return totalCompletionAmount;        
    }

    public int GetCurrentCompletionAmount()
    {
        return GetCurrentCompletionAmount(GetCurrentProfileNum());
    }

    /// <summary>
    /// Returns 0 when no DataGlobal is assigned, so callers such as LoadGame treat the profile as
    /// having no progress.
    /// </summary>
    public int GetCurrentCompletionAmount(int profileNum)
    {
        if (dataGlobal)
        {
            return dataGlobal.GetProfileCompletion(profileNum);
        }

        return 0;
    }

	public bool IsPaused()
	{
		return paused;
	}

	/// <summary>
	/// Every change to the pause flag also clears all input held by inputGame.
	/// </summary>
	public void SetPaused( bool pausedState )
	{
		paused = pausedState;
        inputGame.ClearAllInput();
	}

    public void SetCurrentCompletionAmount(int completionAmount)
    {
        SetCurrentCompletionAmount(GetCurrentProfileNum(), completionAmount);
    }

    public void SetCurrentCompletionAmount(int profileNum, int completionAmount)
    {
        if (dataGlobal)
        {
            dataGlobal.SetProfileCompletion(profileNum, completionAmount);
        }
    }

    public void IncrementCurrentCompletionAmount(int completionAmount)
    {
        IncrementCurrentCompletionAmount(GetCurrentProfileNum(), completionAmount);
    }

    public void IncrementCurrentCompletionAmount(int profileNum, int completionAmount)
    {
        if (dataGlobal)
        {
            dataGlobal.IncrementProfileCompletion(profileNum, completionAmount);
        }
    }

	/// <summary>
	/// Records the target level and room first, because the LevelTransition coroutine reads
	/// currentLevel when it loads the level scene.
	/// </summary>
	public void LevelTransition(int levelNum, int roomNum)
	{
        SetCurrentLevel(levelNum);
        SetCurrentRoom(roomNum);
		StartCoroutine(LevelTransition());
	}
    #endregion

    #region update

    /// <summary>
    /// Input is refreshed before the state update so each state reads this tick's input.
    /// </summary>
    void FixedUpdate()
    {
        inputGame.UpdateInput();
        UpdateState();
    }

    /// <summary>
    /// NONE has no update, so nothing runs until DoneLoading picks a state.
    /// </summary>
    private void UpdateState()
    {
        switch(gameState)
        {
            case GAME_STATE.INTRO:
                UpdateStateIntro();
                break;

            case GAME_STATE.MENU:
                UpdateStateMenu();
                break;

            case GAME_STATE.GAME:
                UpdateStateGame();
                break;

            case GAME_STATE.ALERT:
                UpdateStateAlert();
                break;
        }
    }
    #endregion
        
    public void SaveGame()
    {
        SaveGame(false);
    }

    /// <summary>
    /// Does nothing while saving is blocked by a cutscene, a level transition or ForceBlockSaving,
    /// and the popup is skipped too.
    /// </summary>
    public void SaveGame(bool show)
    {
        if ( !blockSaving )
        {
            // Copies the live screen mode into dataGlobal so the save records the current
            // fullscreen setting.
            dataGlobal.fullScreen = UnityEngine.Screen.fullScreen;

            SaveGameMaster.instance.Save(SaveGameMaster.GetActiveProfile(), 0, "DefaultSave");

            if (show && ScriptMenuGame.instance)
            {
                ScriptMenuGame.instance.DisplayPopup("alert_save_game");
            }
        }
    }
    	
    #region state-machine stuff

    /// <summary>
    /// NONE is only the starting value; ChangeState has no enter or exit handler for it.
    /// </summary>
    public enum GAME_STATE
    {
        INTRO,
        MENU,
        GAME,
        ALERT,
        NONE,
    };
	
    public GAME_STATE gameState = GAME_STATE.NONE;
	
    /// <summary>
    /// Exits the current state, enters the new one, and only then stores newState. Enter handlers
    /// that start a coroutine run its first step before the assignment, so that step still sees the
    /// old state in gameState.
    /// </summary>
    public void ChangeState( GAME_STATE newState )
    {
        // When the state is NONE, as on the first call from DoneLoading, no exit handler runs.
        switch( gameState )
        {
            case GAME_STATE.INTRO:
                ExitStateIntro();
                break;
            
			case GAME_STATE.MENU:
                ExitStateMenu();
                break;

            case GAME_STATE.GAME:
                ExitStateGame();
                break;

            case GAME_STATE.ALERT:
                ExitStateAlert();
                break;
        }
        
        switch( newState )
        {
            case GAME_STATE.INTRO:
                EnterStateIntro();
                break;

            case GAME_STATE.MENU:
                EnterStateMenu();
                break;

            case GAME_STATE.GAME:
                EnterStateGame();
                break;

            case GAME_STATE.ALERT:
                EnterStateAlert();
                break;
        }

        // Set last, so LoadMainMenu can tell it was entered from the intro.
        gameState = newState;
    }

    

    #region intro

    void EnterStateIntro()
    {
        StartCoroutine(LoadIntroSequence());
    }

    /// <summary>
    /// Loads the intro scene for the current screen height and sets loaded only when it is in, so
    /// UpdateStateIntro ignores input until then.
    /// </summary>
    IEnumerator LoadIntroSequence()
    {
        loaded = false;

        AsyncOperation async;
        // Suffix mapping used by every loader here: height 320 gives _1, 640 gives _3, 1536 gives
        // _5, and any other height, such as 1080, gives _4.
        if (UIManager.SCREEN_HEIGHT == 320)
        {
            async = Application.LoadLevelAdditiveAsync("IntroSequence_1");
        }
        else if (UIManager.SCREEN_HEIGHT == 640)
        {
            async = Application.LoadLevelAdditiveAsync("IntroSequence_3");
        }
        else if (UIManager.SCREEN_HEIGHT == 1536)
        {
            async = Application.LoadLevelAdditiveAsync("IntroSequence_5");
        }
        else
        {
            async = Application.LoadLevelAdditiveAsync("IntroSequence_4");
        }
        yield return async;

        loaded = true;
    }

    /// <summary>
    /// Any action, confirm or back press moves to the menu, but only after the intro scene has
    /// finished loading.
    /// </summary>
    void UpdateStateIntro()
    {
        bool button_press = instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true);
        bool back = instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK, true);

        if (loaded)
        {
            if ( inputGame.GetAction1() || button_press || back )
            {
                ChangeState(GAME_STATE.MENU); 
            }
        }
    }            

    /// <summary>
    /// Removes only "Manager"-tagged objects named exactly "IntroSequence"; other managers survive
    /// into the menu.
    /// </summary>
    void ExitStateIntro()
    {
        GameObject[] tempManagers = GameObject.FindGameObjectsWithTag("Manager");

        foreach (GameObject manager in tempManagers)
        {
            if (manager.name == "IntroSequence")
            {
                Destroy(manager);
            }
        }

        UnityEngine.Resources.UnloadUnusedAssets();
    }
    #endregion

    #region enter main menu

    void EnterStateMenu()
    {
        // Clear the pause state, in case we're coming from a pause
        paused = false;
        StartCoroutine(LoadMainMenu());
    }

    /// <summary>
    /// Loads the main menu scene for the current screen height additively; the previous state's
    /// objects were removed by its exit handler beforehand.
    /// </summary>
    IEnumerator LoadMainMenu()
    {
        // This step runs inside ChangeState before gameState is updated, so it still holds the
        // previous state. Coming from the intro keeps the current music, while every other entry
        // passes an empty name to SwitchMusic.
        if (gameState != GAME_STATE.INTRO)
        {
            managerAudio.SwitchMusic("");
        }

        AsyncOperation async;
        if (UIManager.SCREEN_HEIGHT == 320)
        {
            async = Application.LoadLevelAdditiveAsync("MainMenu_1");
        }
        else if (UIManager.SCREEN_HEIGHT == 640)
        {
            async = Application.LoadLevelAdditiveAsync("MainMenu_3");
        }
        else if (UIManager.SCREEN_HEIGHT == 1536)
        {
            async = Application.LoadLevelAdditiveAsync("MainMenu_5");
        }
        else
        {
            async = Application.LoadLevelAdditiveAsync("MainMenu_4");
        }
        yield return async;
    }

    void UpdateStateMenu()
    {

    }

    void ExitStateMenu()
    {
        GameObject[] tempManagers = GameObject.FindGameObjectsWithTag("Manager");

        foreach(GameObject manager in tempManagers)
        {
            if(manager.name == "MainMenu")
            {
                Destroy(manager);
            }
        }

		UnityEngine.Resources.UnloadUnusedAssets();
    }
    #endregion

    #region game

    /// <summary>
    /// Clears every save block and the cutscene count, so a new session starts with saving and
    /// auto-save on exit enabled.
    /// </summary>
    void EnterStateGame()
    {
        blockSaving = false;
        forceBlockSaving = false;
        SaveGameMaster.instance.autoSaveOnExit = true;

        cutsceneCount = 0;
		StartCoroutine(LoadGame());
	}

	/// <summary>
	/// Loads the loading screen and then the current level scene additively. If the profile has any
	/// completion, it reloads slot 0, and it then looks up the level's own string table.
	/// </summary>
	IEnumerator LoadGame()
    {
        string resolutionString = "_4";
        if (UIManager.SCREEN_HEIGHT == 320)
        {
            resolutionString = "_1";
        }
        else if (UIManager.SCREEN_HEIGHT == 640)
        {
            resolutionString = "_3";
        }
        else if (UIManager.SCREEN_HEIGHT == 1536)
        {
            resolutionString = "_5";
        }
        
        // Called before the loading scene is added; both are needed before the level loads.
        SaveGameManager.instance.PrepareList();
		AsyncOperation a = Application.LoadLevelAdditiveAsync("Loading" + resolutionString);		
		yield return a;
			
		a = Application.LoadLevelAdditiveAsync(levelNames[currentLevel]);
		yield return a;

		// A profile with zero completion skips loading slot 0.
		if (GetCurrentCompletionAmount() > 0)
		{
			SaveGameMaster.instance.Load(SaveGameMaster.GetActiveProfile(), 0);
		}

        // The level's string table is optional; when it is missing, GetString falls back to the
        // global table.
        GameObject gameStringTableObject = GameObject.Find("GameStringTable");
        if (gameStringTableObject) gameStringTable = gameStringTableObject.GetComponent<StringTable>();
    }

    public IEnumerator RunConversationScript(ScriptConversation scriptConversation, string stringID)
    {
        yield return StartCoroutine(compiledScriptsGame.RunScript(scriptConversation, stringID));
    }

    #endregion

    #region level transition

    /// <summary>
    /// Swaps the current level scene for the one in currentLevel. It blocks saving while the load
    /// runs, unless the end-game credits flag is set.
    /// </summary>
    IEnumerator LevelTransition()
    {		
        string resolutionString = "_4";
        if (UIManager.SCREEN_HEIGHT == 320)
        {
            resolutionString = "_1";
        }
        else if (UIManager.SCREEN_HEIGHT == 640)
        {
            resolutionString = "_3";
        }
        else if (UIManager.SCREEN_HEIGHT == 1536)
        {
            resolutionString = "_5";
        }

        // Tagged objects are gathered before the loading scene is added, so the loading scene's
        // own objects are not in these arrays and stay alive through the swap.
        GameObject[] tempManagers = GameObject.FindGameObjectsWithTag("Manager");
        GameObject[] assetManagersTile = GameObject.FindGameObjectsWithTag("AssetManagerTile");
        GameObject[] assetManagersPortrait = GameObject.FindGameObjectsWithTag("AssetManagerPortrait");
        GameObject[] assetManagersTemp = GameObject.FindGameObjectsWithTag("AssetManagerTemp");
        GameObject[] destroyedObjs = GameObject.FindGameObjectsWithTag("Destroy");
        
        // Lets ManagerGame finish its part of the transition before anything is loaded or
        // destroyed.
        yield return StartCoroutine(ManagerGame.instance.BeginLevelTransition());

        AsyncOperation async = Application.LoadLevelAdditiveAsync("Loading" + resolutionString);
		yield return async;

        foreach (GameObject manager in tempManagers)
        {
            Destroy(manager);
        }

        foreach (GameObject assetManager in assetManagersTile)
        {
            Destroy(assetManager);
        }

        foreach (GameObject assetManager in assetManagersPortrait)
        {
            Destroy(assetManager);
        }

        foreach (GameObject assetManager in assetManagersTemp)
        {
            Destroy(assetManager);
        }

        foreach(GameObject destroyee in destroyedObjs)
        {
            Destroy(destroyee);
        }
        
        gameStringTable = null;
        lastRoom = -1;

        // Unless the variable "DoEndGameCredits" is exactly "1", the transition counts as a
        // cutscene: saving and auto-save on exit are blocked while the new level loads.
        string doCredits = Get("DoEndGameCredits");
        if (doCredits == null || doCredits.Length <= 0 || doCredits != "1")
        {
            IncrementCutsceneCount();
            // Forces the count to exactly 1 after the increment, discarding any earlier count, so
            // the single decrement at the end brings it to 0 and unblocks saving.
            cutsceneCount = 1;
        }
        
        async = Application.LoadLevelAdditiveAsync(levelNames[currentLevel]);
		yield return async;

        GameObject gameStringTableObject = GameObject.Find("GameStringTable");
        if (gameStringTableObject) gameStringTable = gameStringTableObject.GetComponent<StringTable>();

        // Runs on both paths; when the credits flag skipped the increment, the decrement stays
        // clamped at 0.
        DecrementCutsceneCount();
    }
    #endregion

    #region game state machine

    void UpdateStateGame()
    {

    }

    /// <summary>
    /// Saves first, while the level objects still exist, then destroys every object carrying one of
    /// the seven level and asset tags and frees unused assets.
    /// </summary>
    void ExitStateGame()
    {
        // Respects blockSaving, so leaving the game during a cutscene or transition does not write
        // a save.
        SaveGame();

        GameObject[] tempManagers = GameObject.FindGameObjectsWithTag("Manager");
        GameObject[] tempManagersUI = GameObject.FindGameObjectsWithTag("ManagerUI");
        GameObject[] tempAssetManagers = GameObject.FindGameObjectsWithTag("AssetManager");
        GameObject[] tempAssetManagersTile = GameObject.FindGameObjectsWithTag("AssetManagerTile");
        GameObject[] tempAssetManagersPortrait = GameObject.FindGameObjectsWithTag("AssetManagerPortrait");
        GameObject[] tempAssetManagersTemp = GameObject.FindGameObjectsWithTag("AssetManagerTemp");
        GameObject[] tempDestroyedObjs = GameObject.FindGameObjectsWithTag("Destroy");

		foreach(GameObject manager in tempManagers)
		{
			Destroy(manager);
		}

        foreach (GameObject manager in tempManagersUI)
        {
            Destroy(manager);
        }

        foreach (GameObject assetManager in tempAssetManagers)
        {
            Destroy(assetManager);
        }

        foreach (GameObject assetManager in tempAssetManagersTile)
        {
            Destroy(assetManager);
        }

        foreach (GameObject assetManager in tempAssetManagersPortrait)
        {
            Destroy(assetManager);
        }

        foreach (GameObject assetManager in tempAssetManagersTemp)
        {
            Destroy(assetManager);
        }

        foreach (GameObject destroyee in tempDestroyedObjs)
        {
            Destroy(destroyee);
        }

        gameStringTable = null;
        
		UnityEngine.Resources.UnloadUnusedAssets();
	}
    #endregion

    #region alert

    void EnterStateAlert()
    {
        StartCoroutine(LoadAlertScreen());
    }

    public void AlertButton()
    {
        ChangeState(GAME_STATE.MENU);
    }

    /// <summary>
    /// Loads the alert scene for the current screen height and looks for its header text, body text
    /// and button under the first "LoadScreen"-tagged object. It then fills in the resolved alert
    /// strings and points the button at AlertButton. If no such object exists, nothing is filled
    /// in, but loaded still becomes true.
    /// </summary>
    IEnumerator LoadAlertScreen()
    {
        string alertPostfix = "_4";
        if (UIManager.SCREEN_HEIGHT == 320)
        {
            alertPostfix = "_1";
        }
        else if (UIManager.SCREEN_HEIGHT == 640)
        {
            alertPostfix = "_3";
        }
        else if (UIManager.SCREEN_HEIGHT == 1536)
        {
            alertPostfix = "_5";
        }

        SpriteText textHeader = null;
        SpriteText textBody = null;
        UIButton alertButton = null;

        loaded = false;
        // loaded stays false until this scene is in, so UpdateStateAlert ignores input until then.
        yield return Application.LoadLevelAdditiveAsync("Alert" + alertPostfix);

        GameObject[] alertScreen = GameObject.FindGameObjectsWithTag("LoadScreen");
        // Only the first "LoadScreen"-tagged object is searched; with several matches, which one
        // comes first is not fixed.
        if (alertScreen.Length > 0)
        {
            SpriteText[] textObjects = alertScreen[0].GetComponentsInChildren<SpriteText>();
            foreach (SpriteText textObject in textObjects)
            {
                if (textObject.name == "Text_Header")
                {
                    textHeader = textObject;
                }
                else if (textObject.name == "Text_Body")
                {
                    textBody = textObject;
                }
            }

            UIButton[] buttons = alertScreen[0].GetComponentsInChildren<UIButton>();
            foreach (UIButton button in buttons)
            {
                if (button.name == "AlertButton")
                {
                    alertButton = button;
                }
            }
        }

        // Moves the header to x 0 and y 1 in world space while keeping its z, and moves the body
        // to x 0 and y 0 below.
        if (alertHeader != null && textHeader != null)
        {
            Vector3 headerPos = textHeader.transform.position;
            headerPos.x = 0.0f;
            headerPos.y = 1f;
            textHeader.transform.position = headerPos;

            textHeader.Text = GetString(alertHeader);
        }

        if (alertBody != null && textBody != null)
        {
            Vector3 bodyPos = textBody.transform.position;
            bodyPos.x = 0.0f;
            bodyPos.y = 0.0f;
            textBody.transform.position = bodyPos;

            textBody.Text = GetString(alertBody);
        }

        if (alertButton)
        {
            // The button finds its handler by method name, so renaming AlertButton breaks this
            // link.
            alertButton.scriptWithMethodToInvoke = this;
            alertButton.methodToInvoke = "AlertButton";
        }

        loaded = true;
    }

    /// <summary>
    /// Reads the buttons without the extra true argument used in the intro. Any action, confirm or
    /// back press after loading leaves the alert, which quits the application.
    /// </summary>
    void UpdateStateAlert()
    {
        bool button_press = instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM);
        bool back = instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK);

        if (loaded)
        {
            if (inputGame.GetAction1() || button_press || back)
            {
                ChangeState(GAME_STATE.MENU);
            }
        }
    }

    /// <summary>
    /// Destroys the "LoadScreen"-tagged object named "AlertScreen" and then quits. Both AlertButton
    /// and UpdateStateAlert reach this through ChangeState(MENU).
    /// </summary>
    void ExitStateAlert()
    {
        GameObject[] tempManagers = GameObject.FindGameObjectsWithTag("LoadScreen");

        foreach (GameObject manager in tempManagers)
        {
            if (manager.name == "AlertScreen")
            {
                Destroy(manager);
            }
        }

        UnityEngine.Resources.UnloadUnusedAssets();
        // Application.Quit ends a built player; the menu load started by the following
        // EnterStateMenu call does not keep it running.
        Application.Quit();
    }
    #endregion

    #endregion

    #region string data

    /// <summary>
    /// Checks the per-level table first and then the global one, so it needs stringTable to have
    /// been found in DoneLoading.
    /// </summary>
    public bool StringExists(string stringID)
    {
        if (gameStringTable && gameStringTable.ContainsStringEntry(stringID))
        {
            return true;
        }

        return stringTable.ContainsStringEntry(stringID);
    }
        
    public string GetString(string stringID)
    {
        if (stringID == null)
        {
            stringID = "";
        }
        return GetString(stringID, 0);
    }

    /// <summary>
    /// The per-level table takes priority. A level can override a global ID, and any ID it lacks,
    /// including null turned into an empty ID, is looked up in the global stringTable.
    /// </summary>
    public string GetString(string stringID, int number)
    {
        if (stringID == null)
        {
            stringID = "";
        }

        // gameStringTable is null outside a level and during a transition, so lookups then go only
        // to the global table.
        if (gameStringTable && gameStringTable.ContainsStringEntry(stringID))
        {
            return gameStringTable.GetStringEntry(stringID, number);
        }

        return stringTable.GetStringEntry(stringID, number);
    }
    #endregion

    #region variable storage

    public void Set(string variable, string value)
	{
		globals[variable] = value;
	}

	/// <summary>
	/// Returns null for a variable that was never set. Callers treat anything other than exactly
	/// "1" as unset, so the null and length checks before their comparison add nothing.
	/// </summary>
	public string Get(string variable)
	{
        if (globals.Contains(variable))
        {
            return globals[variable] as string;
        }
        return null;
	}
    #endregion

    #region scene scripts

    public void SetGlobalScript(SceneBase sceneBase)
    {
        globalScript = sceneBase;
    }
    
    public void SetLevelScript(SceneBase sceneBase)
    {
        levelScript = sceneBase;
    }

    /// <summary>
    /// Runs the script in both the global and the level scene script when both have it, and logs an
    /// error only when neither reports finding it.
    /// </summary>
    public void RunSceneScript(GameObject caller, string scriptName)
    {
        bool found = false;

        if (globalScript && globalScript.RunScript(caller, scriptName))
        {
            found = true;
        }

        // Not an else: a successful global run does not stop the level script from running a
        // script of the same name.
        if (levelScript && levelScript.RunScript(caller, scriptName))
        {
            found = true;
        }

        if (found == false)
        {
            UnityEngine.Debug.LogError(caller.name + " tried to run non-existant script " + scriptName + " in ScriptMain.RunSceneScript");
        }
    }
    #endregion

    #region score-keeping

    /// <summary>
    /// Awards NewRoomPoints and unlocks the map entry only on the first visit to the current room.
    /// The key "RoomVisited_&lt;level&gt;_&lt;room&gt;" uses the 0-based current level, for example
    /// "RoomVisited_2_5".
    /// </summary>
    public void SetCurrentRoomVisited(string sceneName)
    {
        string value = instance.Get("RoomVisited_" + GetCurrentLevel() + "_" + currentRoom);

        if (value == null || value.Length <= 0 || value != "1")
        {
            ScriptMenuGame.instance.IncrementCompletion(NewRoomPoints);
            Set("RoomVisited_" + instance.GetCurrentLevel() + "_" + instance.currentRoom, "1");

            InfoMapButton.UnlockMapLevel(ref sceneName);
        }
    }

    /// <summary>
    /// Points are awarded only when the key is not yet "1", while the key is written every time, so
    /// repeated calls score once.
    /// </summary>
    public void SetCurrentRoomComplete()
    {
        string value = Get("RoomComplete_" + currentLevel + "_" + currentRoom);

        if (value == null || value.Length <= 0 || value != "1")
        {
            ScriptMenuGame.instance.IncrementCompletion(RoomCompletionPoints);
        }

        Set("RoomComplete_" + currentLevel + "_" + currentRoom, "1");
    }

    public bool GetCurrentRoomComplete()
    {
        string value = Get("RoomComplete_" + currentLevel + "_" + currentRoom);
        
        return value != null && value.Length > 0 && value == "1";
    }

    public void SetCurrentRoomSuccessDance()
    {
        Set("RoomSuccessDance_" + currentLevel + "_" + currentRoom, "1");
    }

    public bool GetCurrentRoomSuccessDance()
    {
        string value = Get("RoomSuccessDance_" + currentLevel + "_" + currentRoom);

        return value != null && value.Length > 0 && value == "1";
    }

	/// <summary>
	/// Takes a 1-based level and converts it to the 0-based index used by the current-room keys.
	/// SetRoomVisited(3, 5, name) checks and sets "RoomVisited_2_5", the same key
	/// SetCurrentRoomVisited writes when currentLevel is 2.
	/// </summary>
	public void SetRoomVisited(int level, int room, string sceneName)
	{
		--level;
		string value = instance.Get("RoomVisited_" + level + "_" + room);

		if (value == null || value.Length <= 0 || value != "1")
		{
			ScriptMenuGame.instance.IncrementCompletion(NewRoomPoints);
			Set("RoomVisited_" + level + "_" + room, "1");

			InfoMapButton.UnlockMapLevel(ref sceneName);
		}
	}

	/// <summary>
	/// Marks the room visited first, passing the unchanged 1-based level because SetRoomVisited
	/// decrements its own copy. For an unseen room this adds 2 + 8 = 10 points.
	/// </summary>
	public void SetRoomComplete(int level, int room, string sceneName)
	{
		SetRoomVisited(level, room, sceneName);

		// Converted only after the call above, so both keys use the same 0-based level.
		--level;
		string value = Get("RoomComplete_" + level + "_" + room);

		if (value == null || value.Length <= 0 || value != "1")
		{
			ScriptMenuGame.instance.IncrementCompletion(RoomCompletionPoints);
		}

		Set("RoomComplete_" + level + "_" + room, "1");
	}
    #endregion

    #region save block

    /// <summary>
    /// Cutscene nesting depth. While it is above zero, blockSaving and NonInteractive report a
    /// cutscene, unless saving is force-blocked.
    /// </summary>
    private int cutsceneCount = 0;
    private bool blockSaving = false;
    private bool forceBlockSaving = false;

    /// <summary>
    /// A forced block overrides the cutscene counter: while it is set, Increment and Decrement
    /// leave blockSaving and auto-save on exit untouched. Clearing it re-enables saving
    /// immediately, even during a cutscene.
    /// </summary>
    public void ForceBlockSaving(bool block)
    {
        forceBlockSaving = block;
        SaveGameMaster.instance.autoSaveOnExit = !block;
        blockSaving = block;
    }

    /// <summary>
    /// Each increment needs a matching DecrementCutsceneCount; saving stays blocked until the count
    /// returns to 0.
    /// </summary>
    public void IncrementCutsceneCount()
    {
        ++cutsceneCount;
        if(!forceBlockSaving) 
        {
            SaveGameMaster.instance.autoSaveOnExit = false;
            blockSaving = true;
        }
    }

    public void DecrementCutsceneCount()
    {
        // The result is the count minus one, clamped at zero: 2 becomes 1, and 0 stays 0.
        cutsceneCount = System.Math.Max( cutsceneCount -= 1, 0 );
        if( cutsceneCount == 0 && !forceBlockSaving )
        {
            blockSaving = false;
            SaveGameMaster.instance.autoSaveOnExit = true;
        }
    }

    /// <summary>
    /// Zeroes the count and then runs the decrement, so saving and auto-save on exit are re-enabled
    /// unless saving is force-blocked.
    /// </summary>
    public void ResetCutsceneCount()
    {
        cutsceneCount = 0;
        DecrementCutsceneCount();
    }

    /// <summary>
    /// True during any cutscene or while paused; the count is never negative because the decrement
    /// clamps it.
    /// </summary>
    public bool NonInteractive()
    { 
        return ( cutsceneCount != 0 || paused );
    }
    #endregion

    #region internal interface

	private bool loaded = false;
	
    private SceneBase globalScript = null;
    private SceneBase levelScript = null;

    private StringTable stringTable = null;
    private StringTable gameStringTable = null;
    private CompiledScriptsGame compiledScriptsGame = null;
	
	public ManagerAudio managerAudio = null;
    public InputGame inputGame = null;
    public DataGlobal dataGlobal = null;
    
    /// <summary>
    /// String-keyed game variables shared by the room scoring, the credits check and the post-game
    /// flag; Set overwrites existing values.
    /// </summary>
    public Hashtable globals = new Hashtable();
    
    /// <summary>
    /// Index into levelNames. Rooms start at 1 and have no upper bound here, and -1 in the last
    /// fields means there is no previous value.
    /// </summary>
    public int currentLevel = 0;
    public int currentRoom = 1;
    public int lastRoom = -1;
    public int lastLevel = -1;

    public bool paused = false;

	public bool levelTransitioning = false;

    public void UnlockPostGame()
    {
        Set("PostGame", "1");
        ScriptShopItems.UnlockItem( ScriptShopItems.SHOP_ITEM.TV );
    }

    /// <summary>
    /// Built once in Awake from the two music arrays; maps a track name to its substitute.
    /// </summary>
    private Hashtable m_sidHashTable = new Hashtable();        
    /// <summary>
    /// Returns the substitute track when one is mapped and the input name unchanged otherwise:
    /// "map" gives "sid_pausemenu", an unknown name comes back as is.
    /// </summary>
    public string GetSid( string music )
    {
        if( m_sidHashTable.Contains( music ) )
        {
            return m_sidHashTable[music] as string;
        }
        return music;
    }
    #endregion

    #region unity screen callbacks

    /// <summary>
    /// Inverts the current screen mode and stores the new value in dataGlobal, so the next save
    /// keeps it.
    /// </summary>
    public void ToggleFullscreen()
    {
        dataGlobal.fullScreen = !UnityEngine.Screen.fullScreen;
        UnityEngine.Screen.fullScreen = dataGlobal.fullScreen;
    }

    public void SetFullscreen(bool fullScreen)
    {
        dataGlobal.fullScreen = fullScreen;
        UnityEngine.Screen.fullScreen = fullScreen;
    }

    /// <summary>
    /// Records the final screen mode in dataGlobal when the application quits.
    /// </summary>
    public virtual void OnApplicationQuit()
	{	
        dataGlobal.fullScreen = UnityEngine.Screen.fullScreen;
	}
    #endregion

    #region alert info

    /// <summary>
    /// Together with alertBody, holds string-table IDs resolved in LoadAlertScreen. Awake sets both
    /// only alongside displayAlert, which is the flag DoneLoading actually checks.
    /// </summary>
    private string alertHeader = null; // If not null, show the alert at startup instead of the intro
    private string alertBody = null;
    private bool displayAlert = false;
    #endregion
}
