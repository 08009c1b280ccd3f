/*
 * Runs the in-game HUD. Each physics step it polls input to open the quest log, the main menu, the
 * hint conversation, a room reset or commentary. It shows context-action icons, treasure and
 * health, whose values are kept as strings through ScriptMain's Get and Set. It also sequences
 * conversations, pause menus, alerts and short popups with coroutines. Flags such as
 * conversationRunning, showCutsceneComic and the show* fields are shared between the coroutines,
 * the menu callbacks and the public getters. Many routines follow the same order: record what is
 * pending, wait until ScriptMain stops reporting NonInteractive, open a menu, wait until it is
 * unpaused, then clear the pending value.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene-level HUD and menu controller reached through the static instance property. Most methods
/// read and write persistent string values through ScriptMain.instance, so they expect ScriptMain
/// to exist once play starts.
/// </summary>
public class ScriptMenuGame : ScriptBase
{
	/*************************************************************************************************/
	// Singleton code =========================================================
	private static ScriptMenuGame s_Instance = null;
	/// <summary>
	/// Looks up the component with FindObjectOfType on the first access and caches it. Unity's
	/// overloaded null test makes a destroyed instance compare equal to null, so a later access
	/// searches again. If no such component is in the scene, the result is null.
	/// </summary>
	public static ScriptMenuGame instance
	{
		get
		{
		    if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ScriptMenuGame)) as ScriptMenuGame;
			}

			return s_Instance;
		}
	}

	/*************************************************************************************************/
	// Public vars ============================================================

	// Misc
    public Camera UICamera;
	public CameraTransition cameraTransition;

	// UI Panels
	public UIPanelManager panelManager;
	public UIPanelBase panelHUD;
	public UIPanelBase panelConversation;
	public UIPanelBase panelMenuMain;
	public UIPanelBase panelMenuQuestlog;
	public UIPanelBase panelMenuUpsell;

	// Conversation
	public ScriptConversation scriptConversation;
	/// <summary>
	/// Set to true by StartConversation and cleared by EndConversationRoutine. While it is true,
	/// FixedUpdate ignores the menu, hint and reset inputs, and WaitCommentary and
	/// WaitHintConversation keep waiting.
	/// </summary>
	public bool conversationRunning = false;
	/// <summary>
	/// True from the start of a hint conversation until WaitHintConversation sees the conversation
	/// end. Only this script writes it; it is public so other code can read it.
	/// </summary>
	public bool hintConversationRunning = false;

	// Icons
	public GameObject iconsController;
	public GameObject iconsKeyboard;
	public GameObject iconsTouch;
	public GameObject iconsContext;
	public GameObject iconsHealth;
	public GameObject iconTreasure;
	public ParticleEmitter treasureFlyParticles;
	public SpriteText treasureCount;

	// Menu
	public ScriptUIWindow scriptMenuGameMain;
	public ScriptUIWindow scriptMenuQuestlog;
	public ScriptUIWindow scriptMenuUpsell;

	// Buttons
	public enum CONTEXT_ICONS
	{
		CHANGE,
		LOOK,
		PUSH_PULL,
		TALK,
		INTERACT,
		INTERACT2,
		DIG,
		DIVE,
		TALKWOLF,
		TOTAL
	}
	public UIButton hintButton;
	public UIButton resetButton;
	public UIButton questlogButton;
	public UIButton menuButton;
	public UIButton commentaryButton;

	// Dynamic Popups
	public GameObject infoDialog;
	public GameObject infoArrow;
	public GameObject infoPopup;
	public GameObject textAmulet;
	public GameObject textDynamic1;
	public GameObject textDynamic2;
	public GameObject textDynamic3;

	// Transitions
	public GameObject effectIris;

	// Tinting
	public PackedSprite tint;

	// Progress Bar
	public ScriptProgressBar progressBar;

	/*************************************************************************************************/
	// SP member vars =========================================================

	// SP icons
	private GameObject currentIcons;
	/// <summary>
	/// Found by child name under the selected controller or keyboard icon set in InitIcons. Each
	/// stays null when no child has the matching name.
	/// </summary>
	private GameObject iconAction1;
	private GameObject iconAction2;
	private GameObject iconhint;
	private GameObject iconReset;
	/// <summary>
	/// Refers to the same object as iconReset, because InitIcons assigns both from the "IconReset"
	/// child. Showing or hiding commentary therefore toggles the reset icon too.
	/// </summary>
	private GameObject iconCommentary;

	private GameObject textHint;
	private GameObject textReset;
	private GameObject textCommentary;

	/// <summary>
	/// Indexed by CONTEXT_ICONS. A slot stays null when no PackedSprite under iconsContext has the
	/// expected name.
	/// </summary>
	private GameObject[] contextIcons;
	private GameObject[] healthIcons;
	/// <summary>
	/// The request and state flags give context icons a one-step lifetime. FixedUpdate hides any
	/// group whose request flag is true and whose icon is showing, then sets both request flags to
	/// true. ShowContextIcon sets its group's request flag to false, so an icon stays up only while
	/// something calls ShowContextIcon again between consecutive steps.
	/// </summary>
	private bool hideContextIcon1;
	private bool contextIcon1Hidden = true;
	private bool hideContextIcon2;
	private bool contextIcon2Hidden = true;
	private bool showHealth;

	// SP cutscene comic
	private bool showCutsceneComic = false;
	private bool showArtBook = false;
	private bool mapChangeLevel = false;
	/// <summary>
	/// Records the comic passed to LoadCutsceneComic; GetCutsceneComic returns it.
	/// </summary>
	private ScriptComic.COMIC cutsceneComic;

	// SP buttons
	private ScriptQuestlog.QUESTMAIN showQuestMain = ScriptQuestlog.QUESTMAIN.TOTAL;
	private ScriptQuestlog.QUESTOPTIONAL showQuestOptional = ScriptQuestlog.QUESTOPTIONAL.TOTAL;
	private ScriptQuestlog.QUESTMAIN showQuestMainComplete = ScriptQuestlog.QUESTMAIN.TOTAL;
	private ScriptQuestlog.QUESTOPTIONAL showQuestOptionalComplete = ScriptQuestlog.QUESTOPTIONAL.TOTAL;
	/// <summary>
	/// TOTAL here, like false for showMap, means no reveal is pending. The ShowNew*Routine
	/// coroutines set these values, and they use them as a guard so only one reveal of each kind
	/// runs at a time.
	/// </summary>
	private ScriptInventory.INVENTORY showInventory = ScriptInventory.INVENTORY.TOTAL;
	private ScriptEvidence.EVIDENCE showEvidence = ScriptEvidence.EVIDENCE.TOTAL;
	private ScriptComic.COMIC showComic = ScriptComic.COMIC.TOTAL;
	private bool showMap = false;

	// SP dynamic popup
	private UIButton flashingButton;
	/// <summary>
	/// Together these act as a lock for FlashButton, so only one button flashes at a time. Both are
	/// set when a flash starts and cleared when it ends.
	/// </summary>
	private string flashButtonText;
	/// <summary>
	/// Works as a lock shared by the info dialog fade-in and fade-out routines, so only one fade
	/// runs at a time.
	/// </summary>
	private GameObject currentInfoDialog = null;
	private bool showArrow = false;
	/// <summary>
	/// popupNum is the next ticket to hand out and currentPopupNum is the ticket now allowed to
	/// display. This makes DisplayPopup calls play one after another in call order.
	/// </summary>
	private int popupNum = 0;
	private int currentPopupNum = 0;
	/// <summary>
	/// The text of the last popup shown in the current batch. A repeat of the same message is
	/// skipped until the queue empties and this is cleared.
	/// </summary>
	private string popupText;

	/*************************************************************************************************/
	// Init ===================================================================
	void Start()
	{
		// InitIcons must run first, because the Enable*Button calls use the icon and text objects
		// it finds. The Enable calls only apply the button state already stored; they do not
		// change it.
		InitIcons();
		UpdateTreasureCount();
		UpdateCompletion();
		EnableResetButton( true );
		EnableHintButton( true );
		EnableCommentaryButton( true );
	}

	/// <summary>
	/// Input is polled only while ScriptMain exists and the game is not paused. Quest log, menu and
	/// hint are exclusive, in that priority order. Reset and commentary share the RESET input:
	/// reset wins whenever its button is enabled, and commentary is checked only when it is not.
	/// </summary>
	void FixedUpdate()
	{
		if( ScriptMain.instance
		&& ! ScriptMain.instance.IsPaused() )
		{
			if( ! conversationRunning )
			{
				// Menu buttons
				if( ScriptMain.instance.inputGame.GetButton( InputGame.INPUT_TYPE.QUEST_LOG )
				&&  questlogButton
				&&  questlogButton.controlIsEnabled )
				{
					ButtonQuestLog();
				}
				else if( ScriptMain.instance.inputGame.GetButton( InputGame.INPUT_TYPE.MENU, true )
				&&  menuButton
				&&  menuButton.controlIsEnabled )
				{
					ButtonMainMenu();
				}
				else if( ScriptMain.instance.inputGame.GetButton( InputGame.INPUT_TYPE.HINT )
				&&  hintButton
				&&  hintButton.controlIsEnabled )
				{
					ButtonHint();
				}

				// Reset or Commentary buttons
				if( resetButton
				&&  resetButton.controlIsEnabled )
				{
					// The IsResetting check stops the input from starting a second reset while one
					// is still in progress.
					if( ManagerGame.instance
					&& !ManagerGame.instance.IsResetting()
					&&  ScriptMain.instance.inputGame.GetButton( InputGame.INPUT_TYPE.RESET ) )
					{
						ResetRoom();
					}
				}
				else if( commentaryButton
				&&       commentaryButton.controlIsEnabled
				&& ScriptMain.instance.inputGame.GetButton( InputGame.INPUT_TYPE.RESET ) )
				{
					ShowCommentary();
				}
			}

			// Hiding context icons
			HideContextIcons();
			hideContextIcon1 = true;
			hideContextIcon2 = true;
		}
	}

	/*************************************************************************************************/
	// Buttons ================================================================
	public void QuitGame()
	{
		scriptMain.ChangeState(ScriptMain.GAME_STATE.MENU);
	}

	/// <summary>
	/// Checks the resetting and paused state again, because this public method can be called
	/// directly and not only from FixedUpdate.
	/// </summary>
	public void ResetRoom()
	{
		if( ! ManagerGame.instance.IsResetting()
			&& !ScriptMain.instance.IsPaused() )
		{
			ManagerGame.instance.ResetRoom();
		}
	}

	/// <summary>
	/// Saves first, then raises the cutscene count and puts the player into CUTSCENE mode.
	/// WaitCommentary undoes the count and the mode once the conversation ends. The conversation id
	/// is "conv_commentary_" followed by the scene name returned by ManagerGame.
	/// </summary>
	public void ShowCommentary()
	{
		ObjectPlayer player = ManagerGame.instance.player;
		if( ! ScriptMain.instance.IsPaused()
			&& ! conversationRunning )
		{
			ScriptMain.instance.SaveGame();

			// Play cutscene
			ScriptMain.instance.IncrementCutsceneCount();
			player.SetMode(ObjectPlayer.MODE.CUTSCENE);

			string convName = "conv_commentary_" + ManagerGame.instance.GetSceneName();

			if( ManagerGame.instance.player.GetForm() == PLAYER_FORM.HUMAN )
			{
				// Only a stored value of exactly "1" selects the name-override pair. A missing or
				// empty value, or any other value, starts the conversation without overrides.
				string noAmulet = ScriptMain.instance.Get( "NoAmulet" );
				if( noAmulet != null
				&&  noAmulet.Length > 0
				&&  noAmulet == "1" )
				{
					StartConversation( convName, new string[] { "LUCAS", "LUCASNOAMULET" } );
				}
				else
				{
					StartConversation( convName, null );
				}
			}
			else
			{
				StartConversation( convName, null );
			}
			// Started after StartConversation has already set conversationRunning to true, so the
			// wait loop does not end on its first check.
			StartCoroutine( WaitCommentary() );
		}
	}

	/// <summary>
	/// Checks once per frame until the conversation flag clears, then restores the cutscene count
	/// and INTERACTIVE mode that ShowCommentary changed.
	/// </summary>
	IEnumerator WaitCommentary()
	{
		while( conversationRunning )
		{
			yield return true;
		}

		ScriptMain.instance.DecrementCutsceneCount();
		ObjectPlayer player = ManagerGame.instance.player;
		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
	}


	/*************************************************************************************************/
	// Dialogue ===============================================================
	public void StartConversation( string start, string[] nameOverride )
	{
		StartConversation( start, nameOverride, false, false );
	}

	/// <summary>
	/// The flag is set before the coroutine starts, so FixedUpdate and the wait coroutines see the
	/// conversation as running at once. The portrait flags go to scriptConversation before the
	/// panel is brought in.
	/// </summary>
	public void StartConversation( string start, string[] nameOverride, bool blockLeftPortrait, bool blockRightPortrait )
	{
		conversationRunning = true;
		scriptConversation.BlockPortraits( blockLeftPortrait, blockRightPortrait );
		StartCoroutine( StartConversationRoutine( start, nameOverride ) );
	}

	/// <summary>
	/// The order is PreInitConversation, then the panel transition, then InitConversation with the
	/// start id and name overrides. The routine ends after a single yield.
	/// </summary>
	IEnumerator StartConversationRoutine( string start, string[] nameOverride )
	{
		// Setup the stuff
		scriptConversation.PreInitConversation();

		// Show and animate in
		panelManager.BringIn( panelConversation, UIPanelManager.MENU_DIRECTION.Forwards );

		scriptConversation.InitConversation( start, nameOverride );

		yield return false;
	}

	public void EndConversation()
	{
		StartCoroutine( EndConversationRoutine() );
	}

	/// <summary>
	/// The delegate is attached before the dismiss it is meant to follow. conversationRunning
	/// becomes false only after the 0.5 second wait and the call to Dismiss. Code waiting on the
	/// flag therefore resumes only after the conversation panel has started leaving.
	/// </summary>
	IEnumerator EndConversationRoutine()
	{
		panelConversation.AddTempTransitionDelegate( UnloadConversationAssets );

		scriptConversation.FinaliseConversation();
		yield return new WaitForSeconds(0.5f);
		panelManager.Dismiss( UIPanelManager.MENU_DIRECTION.Backwards );
		conversationRunning = false;

		yield return false;
	}

	void UnloadConversationAssets( UIPanelBase panel, EZTransition transition )
	{
	}

	public void RunConversationLine( string lineID )
	{
		scriptConversation.RunConversationLine( lineID );
	}

	/*************************************************************************************************/
	// Misc ===================================================================
	private void InitIcons()
	{
		if( iconsTouch != null )
		{
			iconsTouch.SetActiveRecursively(false);
		}

		// Choose controller or keyboard icons
		bool hasJoystick = false;
		foreach( string name in Input.GetJoystickNames() )
		{
			if( name == InputGame.joystickStrings[(int)InputGame.JOYSTICK.MAC_PS3]
			||  name == InputGame.joystickStrings[(int)InputGame.JOYSTICK.PC_XBOX] 
			||  name == InputGame.joystickStrings[(int)InputGame.JOYSTICK.MAC_XBOX] )
			{
				hasJoystick = true;
				break;
			}
			else
			{
				Debug.LogWarning( "Detected joystick with name \"" + name + "\"" );
			}
		}

		if( hasJoystick )
		{
			if( iconsKeyboard != null )
			{
				iconsKeyboard.SetActiveRecursively(false);
			}
			currentIcons = iconsController;
		}
		else
		{
			if( iconsController != null )
			{
				iconsController.SetActiveRecursively(false);
			}
			currentIcons = iconsKeyboard;
		}

		if( currentIcons != null )
		{
			// Only direct children of the chosen icon set are searched. The same "IconReset" child
			// supplies both the reset and the commentary icon.
			foreach( Transform child in currentIcons.transform )
			{
				if( child.name == "IconAction1" )
				{
					iconAction1 = child.gameObject;
				}
				else if( child.name == "IconAction2" )
				{
					iconAction2 = child.gameObject;
				}
				else if( child.name == "IconHint" )
				{
					iconhint = child.gameObject;
				}
				else if( child.name == "IconReset" )
				{
					iconReset = child.gameObject;
					iconCommentary = child.gameObject;
				}
				else if( child.name == "TextUI_Hint" )
				{
					textHint = child.gameObject;
				}
				else if( child.name == "TextUI_Reset" )
				{
					textReset = child.gameObject;
				}
				else if( child.name == "TextUI_Commentary" )
				{
					textCommentary = child.gameObject;
				}
			}
		}

		if( iconAction1 )
		{
			iconAction1.SetActiveRecursively(false);
		}
		if( iconAction2 )
		{
			iconAction2.SetActiveRecursively(false);
		}

		// Init context icons
		if( iconsContext )
		{
			contextIcons = new GameObject[(int)CONTEXT_ICONS.TOTAL];
			PackedSprite[] childSprites = iconsContext.GetComponentsInChildren<PackedSprite>();
			foreach( PackedSprite sprite in childSprites )
			{
				if( sprite.gameObject.name == "SpriteIconChange" )
				{
					contextIcons[(int)CONTEXT_ICONS.CHANGE] = sprite.gameObject;
				}
				else if( sprite.gameObject.name == "SpriteIconLook" )
				{
					contextIcons[(int)CONTEXT_ICONS.LOOK] = sprite.gameObject;
				}
				else if( sprite.gameObject.name == "SpriteIconPushPull" )
				{
					contextIcons[(int)CONTEXT_ICONS.PUSH_PULL] = sprite.gameObject;
				}
				else if( sprite.gameObject.name == "SpriteIconTalk" )
				{
					contextIcons[(int)CONTEXT_ICONS.TALK] = sprite.gameObject;
				}
				else if( sprite.gameObject.name == "SpriteIconInteract" )
				{
					contextIcons[(int)CONTEXT_ICONS.INTERACT] = sprite.gameObject;
				}
				else if( sprite.gameObject.name == "SpriteIconInteract2" )
				{
					contextIcons[(int)CONTEXT_ICONS.INTERACT2] = sprite.gameObject;
				}
				else if( sprite.gameObject.name == "SpriteIconDig" )
				{
					contextIcons[(int)CONTEXT_ICONS.DIG] = sprite.gameObject;
				}
				else if( sprite.gameObject.name == "SpriteIconDive" )
				{
					contextIcons[(int)CONTEXT_ICONS.DIVE] = sprite.gameObject;
				}
				else if( sprite.gameObject.name == "SpriteIconTalkWolf" )
				{
					contextIcons[(int)CONTEXT_ICONS.TALKWOLF] = sprite.gameObject;
				}

				// Every PackedSprite under iconsContext is deactivated, matched or not, so all
				// context icons start hidden.
				sprite.gameObject.SetActiveRecursively(false);
			}
		}

		// Init health icons
		if( iconsHealth )
		{
			// The array length comes from the direct child count. The fill order follows
			// GetComponentsInChildren, and ShowHealth uses that order as the heart index.
			healthIcons = new GameObject[iconsHealth.transform.GetChildCount()];
			int counter = 0;
			PackedSprite[] childSprites = iconsHealth.GetComponentsInChildren<PackedSprite>();
			foreach( PackedSprite sprite in childSprites )
			{
				healthIcons[counter++] = sprite.gameObject;
				sprite.gameObject.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Works only when unpaused and in INTERACTIVE mode, which excludes starting during another
	/// cutscene. It resets the hint timer, saves, raises the cutscene count and plays the walkie
	/// sound before starting "conv_hint".
	/// </summary>
	public void ButtonHint()
	{
		ObjectPlayer player = ManagerGame.instance.player;
		if( ! ScriptMain.instance.IsPaused()
			&& player.GetMode() == ObjectPlayer.MODE.INTERACTIVE )
		{
			// Reset the hint timer
			ManagerGame.instance.ResetStrumpHintTimer();

			ScriptMain.instance.SaveGame();

			ScriptMain.instance.IncrementCutsceneCount();
			player.SetMode(ObjectPlayer.MODE.CUTSCENE);
			ScriptMain.instance.managerAudio.PlayAudio( "sfx_walkie_talkie_use_hint" );

			// In post-game, the fourth argument blocks the right portrait of the hint
			// conversation. Only exactly "1" counts as post-game.
			string postGame = ScriptMain.instance.Get( "PostGame" );
			bool isPostGame = ( postGame != null
				&&  postGame.Length > 0
				&&  postGame == "1" );

			if( ManagerGame.instance.player.GetForm() == PLAYER_FORM.HUMAN )
			{
				string noAmulet = ScriptMain.instance.Get( "NoAmulet" );
				if( noAmulet != null
				&&  noAmulet.Length > 0
				&&  noAmulet == "1" )
				{
					StartConversation( "conv_hint", new string[] { "LUCAS", "LUCASNOAMULET" }, false, isPostGame );
				}
				else
				{
					StartConversation( "conv_hint", null, false, isPostGame );
				}
			}
			else
			{
				// In a non-human form, LUCAS is always overridden with WOLFLUCAS, whatever the
				// amulet value is.
				StartConversation( "conv_hint", new string[] { "LUCAS", "WOLFLUCAS" }, false, isPostGame );
			}
			hintConversationRunning = true;
			StartCoroutine( WaitHintConversation() );
		}
	}

	/// <summary>
	/// After the conversation ends, this raises the stored walkie counter, stopping at 20. For
	/// example, "19" becomes 20, so the FIXATED stat is set to 20 and the achievement is unlocked.
	/// A missing or empty value counts as 0 and is stored as "1". A stored "20" stays 20 and the
	/// stat is not set again. Player control returns only after the counter is saved.
	/// </summary>
	IEnumerator WaitHintConversation()
	{
		while( conversationRunning )
		{
			yield return true;
		}

		ScriptMain.instance.DecrementCutsceneCount();
		hintConversationRunning = false;

		// Achievement for using walkie 20 times..
		string usedWalkieString = ScriptMain.instance.Get( "NumTimesUsedWalkie" );
		int usedWalkie = 0;
		if( usedWalkieString != null
		&&  usedWalkieString.Length > 0 )
		{
			usedWalkie = short.Parse( usedWalkieString );
		}
		if( usedWalkie < 20 )
		{
			usedWalkie++;
			ScriptAchievement.SetAchievementStat( ScriptAchievement.ACHIEVEMENT.FIXATED, usedWalkie );
			if( usedWalkie == 20 )
			{
				ScriptAchievement.SetAchievement( ScriptAchievement.ACHIEVEMENT.FIXATED );
			}
		}
		ScriptMain.instance.Set( "NumTimesUsedWalkie", "" + usedWalkie );

		ObjectPlayer player = ManagerGame.instance.player;
		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
	}

	/// <summary>
	/// Builds the set of hint choices for the current room. Post-game without "SeenStrumpHintGone"
	/// shows choices 5 and 6. A completed room shows 6, or 1 and 6 when not post-game. Otherwise
	/// the choices depend on whether any hand scanner door is closed, whether this is a tutorial
	/// level, and post-game. Choice 6 appears in every branch.
	/// </summary>
	public void HintChoices()
	{
		// The key has the form "RoomComplete_" + level + "_" + room, using the zero-based level
		// index from GetCurrentLevel.
		string complete = ScriptMain.instance.Get( "RoomComplete_" + ScriptMain.instance.GetCurrentLevel() + "_" + ScriptMain.instance.GetCurrentRoom() );

		scriptConversation.ClearChoices();

		// Special override if you're in post game
		if( ScriptMain.instance.Get( "PostGame" ) == "1"
		&&  ScriptMain.instance.Get( "SeenStrumpHintGone" ) != "1" )
		{
			scriptConversation.On( new string[] { "choice_hint_5", "choice_hint_6" } );
		}
		else if( complete != null
		&&       complete.Length > 0
		&&       complete == "1" )
		{
			if( ScriptMain.instance.Get( "PostGame" ) == "1" )
			{
				scriptConversation.On( new string[] { "choice_hint_6" } );
			}
			else
			{
				scriptConversation.On( new string[] { "choice_hint_1", "choice_hint_6" } );
			}
		}
		else
		{
			// Are there hand scanner doors?
			ArrayList handScannerDoors = ManagerGame.instance.handScannerDoors;
			int handScannerDoorCount = handScannerDoors.Count;
			bool foundHandScannerDoors = false;
			if( handScannerDoorCount > 0 )
			{
				for( int i = 0; i < handScannerDoorCount; ++i )
				{
					if( ((ObjectGameHandScannerDoor)handScannerDoors[i]).currentState == ObjectGameHandScannerDoor.STATE.CLOSED )
					{
						foundHandScannerDoors = true;
						break;
					}
				}
			}

			int level = ScriptMain.instance.GetCurrentLevel();
			int room = ScriptMain.instance.GetCurrentRoom();

			// This should only return true when its room 1_5 where this door does exist
			string noAmulet = ScriptMain.instance.Get( "NoAmulet" );
			// A null, empty or "0" value counts as having the amulet; any other value, such as
			// "1", counts as not having it.
			bool hasAmulet = ( noAmulet == null
			               || noAmulet.Length <= 0
			               || noAmulet == "0" );
			// For example, at level 0 room 5 with a closed door but NoAmulet set to "1", the door
			// is ignored. Choices then come from the tutorial or default branch instead of the
			// door branch.
			if( foundHandScannerDoors
			&&  level == 0
			&&  room == 5
			&&  ! hasAmulet )
			{
				foundHandScannerDoors = false;
			}

			if( foundHandScannerDoors )
			{
				if( level == 0
				&&  room == 5 )
				{
					scriptConversation.On( new string[] { "choice_hint_1", "choice_hint_3", "choice_hint_6" } );
				}
				else if( ScriptMain.instance.Get( "PostGame" ) == "1" )
				{
					scriptConversation.On( new string[] { "choice_hint_3", "choice_hint_4", "choice_hint_6" } );
				}
				else
				{
					scriptConversation.On( new string[] { "choice_hint_1", "choice_hint_3", "choice_hint_4", "choice_hint_6" } );
				}
			}
			else if( ManagerGame.instance.IsTutorialLevel() )
			{
				if( ScriptMain.instance.Get( "PostGame" ) == "1" )
				{
					scriptConversation.On( new string[] { "choice_hint_2", "choice_hint_6" } );
				}
				else
				{
					scriptConversation.On( new string[] { "choice_hint_1", "choice_hint_2", "choice_hint_6" } );
				}
			}
			else
			{
				if( ScriptMain.instance.Get( "PostGame" ) == "1" )
				{
					scriptConversation.On( new string[] { "choice_hint_6" } );
				}
				else
				{
					scriptConversation.On( new string[] { "choice_hint_1", "choice_hint_6" } );
				}
			}
		}
		scriptConversation.GotoChoices();
	}

	/// <summary>
	/// Picks an idle hint conversation from the current completion amount. For example, 3 gives
	/// "conv_hint_idle1", and 5 or more gives "conv_hint_idle2".
	/// </summary>
	public void HintChoiceIdle()
	{
		int completionAmount = ScriptMain.instance.GetCurrentCompletionAmount();
		int index = 0;
		if( completionAmount < 5 )
		{
			index = 1;
		}
		else
		{
			index = 2;
		}
		scriptConversation.Goto( "conv_hint_idle" + index );
	}

	public void HintChoiceTutorial()
	{
		// The level is shown one-based and both numbers are zero-padded. For example, level index
		// 0 and room 5 give "conv_tutorial_01_05".
		string tutorialConv = string.Format( "conv_tutorial_{0:00}_{1:00}", ScriptMain.instance.GetCurrentLevel() + 1, ScriptMain.instance.GetCurrentRoom() );
		// The conversation id is also used as a saved key. The first visit stores "1" under it and
		// goes to the "_init" variant; later visits go to the plain id.
		string played = ScriptMain.instance.Get( tutorialConv );
		if( played == null
		||  played.Length <= 0
		||  played != "1" )
		{
			ScriptMain.instance.Set( tutorialConv , "1"  );
			scriptConversation.Goto( tutorialConv + "_init" );
		}
		else
		{
			scriptConversation.Goto( tutorialConv );
		}
	}

	public void HintChoiceHint()
	{
		// Built the same way as the tutorial id, for example "conv_hint_01_05". Every call also
		// records "UsedStrumpHint" as "1", whether the hint was seen before or not.
		string hintConv = string.Format( "conv_hint_{0:00}_{1:00}", ScriptMain.instance.GetCurrentLevel() + 1, ScriptMain.instance.GetCurrentRoom() );
		string played = ScriptMain.instance.Get( hintConv );
		ScriptMain.instance.Set( "UsedStrumpHint", "1" );
		if( played == null
		||  played.Length <= 0
		||  played != "1" )
		{
			ScriptMain.instance.Set( hintConv , "1"  );
			scriptConversation.Goto( hintConv + "_init" );
		}
		else
		{
			scriptConversation.Goto( hintConv );
		}
	}

	/// <summary>
	/// Moves every hand scanner door currently in CLOSED to SCAN_SUCCESS. Doors in any other state
	/// are left alone.
	/// </summary>
	public void UnlockRoomDoor()
	{
		// Are there hand scanner doors?
		ArrayList handScannerDoors = ManagerGame.instance.handScannerDoors;
		int handScannerDoorCount = handScannerDoors.Count;
		if( handScannerDoorCount > 0 )
		{
			for( int i = 0; i < handScannerDoorCount; ++i )
			{
				ObjectGameHandScannerDoor doorScript = (ObjectGameHandScannerDoor)handScannerDoors[i];
				if( doorScript.currentState == ObjectGameHandScannerDoor.STATE.CLOSED )
				{
					doorScript.ChangeState( (int)ObjectGameHandScannerDoor.STATE.SCAN_SUCCESS );
				}
			}
		}
	}

	/*************************************************************************************************/
	// Button functions =======================================================
	public void ButtonQuestLog()
	{
		if( ! conversationRunning
		&&  ! ScriptMain.instance.IsPaused() )
		{
			ScriptMain.instance.managerAudio.PlayAudio( "sfx_button_click" );

			// Set state to PAUSED
			ScriptMain.instance.SetPaused(true);

			// Pop window into view
			scriptMenuQuestlog.ShowWindow(panelManager);
		}
	}

	/// <summary>
	/// Does nothing during a conversation or while paused, so the callers that rely on it to open
	/// the menu have no effect at those times. The click sound is left out for cutscene comics.
	/// </summary>
	public void ButtonMainMenu()
	{
		Debug.Log("MenuMain");
		if( ! conversationRunning
		&&  ! ScriptMain.instance.IsPaused() )
		{
			// Cutscene controls the audio so that sound fades correctly
			if( ! showCutsceneComic )
			{
				ScriptMain.instance.managerAudio.PlayAudio( "sfx_button_click" );
			}

			// Set state to PAUSED
			ScriptMain.instance.SetPaused( true );

			// Pop window into view
			scriptMenuGameMain.ShowWindow(panelManager);
		}
	}

	/// <summary>
	/// When a cutscene comic, art book, map level change or new evidence, comic or map is pending,
	/// the panel is dismissed at once and MenuMainHidden runs in the same call. Otherwise
	/// MenuMainHidden runs as a transition delegate after the dismiss animation. The current panel
	/// is captured before Dismiss so the delegate attaches to the panel that is leaving.
	/// </summary>
	public void BackMenuMain()
	{
		Debug.Log("BackMenuMain");
		scriptMenuGameMain.StopWindow();

		// Override so that quest log shows straight away
		UIPanelBase currentPanel = panelManager.CurrentPanel;
		// The ShowNew*Routine coroutines keep their values set until the game is unpaused. Since
		// unpausing happens later, in MenuMainHidden, these getters still report the pending
		// reveal at this point.
		if( showCutsceneComic
		||  showArtBook
		||  mapChangeLevel
		||  instance.GetNewEvidence() != ScriptEvidence.EVIDENCE.TOTAL
		||  instance.GetNewComic() != ScriptComic.COMIC.TOTAL
		||  instance.GetNewMap() )
		{
			panelManager.DismissImmediate( UIPanelManager.MENU_DIRECTION.Backwards );
			MenuMainHidden( currentPanel, null );
		}
		else
		{
			panelManager.Dismiss( UIPanelManager.MENU_DIRECTION.Backwards );
			currentPanel.AddTempTransitionDelegate(MenuMainHidden);
		}
	}

	/// <summary>
	/// Also used as a transition delegate, which is why it takes a panel and a transition; on the
	/// direct call from BackMenuMain the transition is null. Unpausing here is what lets the
	/// waiting ShowNew*Routine coroutines clear their pending values.
	/// </summary>
	void MenuMainHidden( UIPanelBase panelDialog, EZTransition transition )
	{
		scriptMenuGameMain.HideWindow();

		// Set state back to ACTIVE
		ScriptMain.instance.SetPaused( false );

		showCutsceneComic = false;
		showArtBook = false;
		mapChangeLevel = false;
	}

	public void BackMenuQuestlog()
	{
		Debug.Log("BackMenuQuestlog");
		scriptMenuQuestlog.StopWindow();

		// Animate out
		UIPanelBase currentPanel = panelManager.CurrentPanel;
		panelManager.Dismiss( UIPanelManager.MENU_DIRECTION.Backwards );
		currentPanel.AddTempTransitionDelegate(QuestlogHidden);
	}

	void QuestlogHidden( UIPanelBase panelDialog, EZTransition transition )
	{
		scriptMenuQuestlog.HideWindow();

		// Set state back to ACTIVE
		ScriptMain.instance.SetPaused( false );
	}

	/// <summary>
	/// Unlike the other Back methods, this hides the window and unpauses at once, without waiting
	/// for the dismiss transition to finish.
	/// </summary>
	public void BackMenuUpsell()
	{
		Debug.Log("BackMenuUpsell");
		scriptMenuUpsell.StopWindow();

		// Animate out
		panelManager.Dismiss( UIPanelManager.MENU_DIRECTION.Backwards );

		// Hide the window immediately
		scriptMenuUpsell.HideWindow();

		// Set state back to ACTIVE
		ScriptMain.instance.SetPaused( false );
	}

	/*************************************************************************************************/
	// OTHER menu code ========================================================
	public void ShowUpsell()
	{
		if( ! conversationRunning )
		{
			// Set state to PAUSED
			ScriptMain.instance.SetPaused( true );

			// Pop window into view
			panelManager.BringIn( panelMenuUpsell, UIPanelManager.MENU_DIRECTION.Forwards );
			scriptMenuUpsell.ShowWindow(panelManager);
		}
	}

	/// <summary>
	/// Returns true when no upsell window is assigned, so callers treat a missing window as already
	/// shown.
	/// </summary>
	public bool UpsellShown()
	{
		if( scriptMenuUpsell != null ) return scriptMenuUpsell.WindowShown();
		return true;
	}

	/// <summary>
	/// Sets the comic to page 0, marks the cutscene comic as pending and opens the main menu. If
	/// ButtonMainMenu refuses because of a conversation or pause, showCutsceneComic stays true
	/// until the next MenuMainHidden.
	/// </summary>
	public void LoadCutsceneComic( ScriptComic.COMIC comic )
	{
		ScriptComic.SetComic( comic, 0, false );
		showCutsceneComic = true;
		cutsceneComic = comic;

		Resources.UnloadUnusedAssets();

		ButtonMainMenu();
	}

	public void ShowNewQuest( ScriptQuestlog.QUESTMAIN quest )
	{
		showQuestMain = quest;
	}

	public void ShowNewQuest( ScriptQuestlog.QUESTOPTIONAL quest )
	{
		showQuestOptional = quest;
	}

	public void ShowNewQuestComplete( ScriptQuestlog.QUESTMAIN quest )
	{
		showQuestMainComplete = quest;
	}

	public void ShowNewQuestComplete( ScriptQuestlog.QUESTOPTIONAL quest )
	{
		showQuestOptionalComplete = quest;
	}

	public ScriptQuestlog.QUESTMAIN GetNewQuestMain()
	{
		return showQuestMain;
	}

	public ScriptQuestlog.QUESTOPTIONAL GetNewQuestOptional()
	{
		return showQuestOptional;
	}

	public ScriptQuestlog.QUESTMAIN GetNewQuestMainComplete()
	{
		return showQuestMainComplete;
	}

	public ScriptQuestlog.QUESTOPTIONAL GetNewQuestOptionalComplete()
	{
		return showQuestOptionalComplete;
	}

	/// <summary>
	/// Puts all four quest markers back to the TOTAL sentinel, so the getters report nothing new.
	/// </summary>
	public void ResetNewQuests()
	{
		showQuestMain = ScriptQuestlog.QUESTMAIN.TOTAL;
		showQuestOptional = ScriptQuestlog.QUESTOPTIONAL.TOTAL;
		showQuestMainComplete = ScriptQuestlog.QUESTMAIN.TOTAL;
		showQuestOptionalComplete = ScriptQuestlog.QUESTOPTIONAL.TOTAL;
	}

	public ScriptInventory.INVENTORY GetNewInventory()
	{
		return showInventory;
	}

	public void ShowNewInventory( ScriptInventory.INVENTORY inventory )
	{
		StartCoroutine( ShowNewInventoryRoutine( inventory ) );
	}

	/// <summary>
	/// Runs only when no inventory reveal is pending; a second call while one is pending ends at
	/// once and is dropped. It waits until the game is interactive, opens the quest log, then holds
	/// the value until the game is unpaused so the quest log can read it through GetNewInventory.
	/// </summary>
	IEnumerator ShowNewInventoryRoutine( ScriptInventory.INVENTORY inventory )
	{
		if( showInventory == ScriptInventory.INVENTORY.TOTAL )
		{
			showInventory = inventory;
			while( ScriptMain.instance.NonInteractive() )
			{
				yield return true;
			}
			ButtonQuestLog();
			while( ScriptMain.instance.paused )
			{
				yield return true;
			}
			showInventory = ScriptInventory.INVENTORY.TOTAL;
		}
	}

	public ScriptEvidence.EVIDENCE GetNewEvidence()
	{
		return showEvidence;
	}

	public void ShowNewEvidence( ScriptEvidence.EVIDENCE evidence )
	{
		StartCoroutine( ShowNewEvidenceRoutine( evidence ) );
	}

	/// <summary>
	/// Follows the same guard and waits as the inventory routine, but unloads unused assets and
	/// opens the main menu. While the value is pending, BackMenuMain closes the menu immediately.
	/// </summary>
	IEnumerator ShowNewEvidenceRoutine( ScriptEvidence.EVIDENCE evidence )
	{
		if( showEvidence == ScriptEvidence.EVIDENCE.TOTAL )
		{
			showEvidence = evidence;
			while( ScriptMain.instance.NonInteractive() )
			{
				yield return true;
			}

			Resources.UnloadUnusedAssets();
			ButtonMainMenu();
			while( ScriptMain.instance.paused )
			{
				yield return true;
			}
			showEvidence = ScriptEvidence.EVIDENCE.TOTAL;
		}
	}

	public ScriptComic.COMIC GetNewComic()
	{
		return showComic;
	}

	public void ShowNewComic( ScriptComic.COMIC comic )
	{
		StartCoroutine( ShowNewComicRoutine( comic ) );
	}

	IEnumerator ShowNewComicRoutine( ScriptComic.COMIC comic )
	{
		if( showComic == ScriptComic.COMIC.TOTAL )
		{
			showComic = comic;
			while( ScriptMain.instance.NonInteractive() )
			{
				yield return true;
			}

			Resources.UnloadUnusedAssets();
			ButtonMainMenu();
			while( ScriptMain.instance.paused )
			{
				yield return true;
			}
			showComic = ScriptComic.COMIC.TOTAL;
		}
	}

	public bool GetNewMap()
	{
		return showMap;
	}

	/// <summary>
	/// The guard checks showMap, and the routine sets it on its first, synchronous step, so
	/// overlapping calls start only one routine.
	/// </summary>
	public void ShowNewMap()
	{
		if( ! showMap )
		{
			StartCoroutine( ShowNewMapRoutine() );
		}
	}

	IEnumerator ShowNewMapRoutine()
	{
		showMap = true;
		while( ScriptMain.instance.NonInteractive() )
		{
			yield return true;
		}

		Resources.UnloadUnusedAssets();
		ButtonMainMenu();

		while( ScriptMain.instance.paused )
		{
			yield return true;
		}
		showMap = false;
	}

	/// <summary>
	/// Unloads unused assets and marks the art book so BackMenuMain dismisses without animating.
	/// The menu opens only if ButtonMainMenu's conditions allow it.
	/// </summary>
	public void LoadArtBook()
	{
		Resources.UnloadUnusedAssets();
		showArtBook = true;

		ButtonMainMenu();
	}

	public bool GetShowCutsceneComic()
	{
		return showCutsceneComic;
	}

	public bool GetShowArtBook()
	{
		return showArtBook;
	}

	public void SetMapChangeLevel( bool changeLevel )
	{
		mapChangeLevel = changeLevel;
	}

	public bool GetMapChangeLevel()
	{
		return mapChangeLevel;
	}

	public ScriptComic.COMIC GetCutsceneComic()
	{
		return cutsceneComic;
	}

	public void ShowMenuShop()
	{
		Debug.Log("MenuShop");
		// All three Show* methods only log and hand off to scriptConversation's matching menu
		// method.
		scriptConversation.ShowMenuShop();
	}

	public void ShowMenuRecordPlayer()
	{
		Debug.Log("MenuRecordPlayer");
		scriptConversation.ShowMenuRecordPlayer();
	}

	public void ShowMenuSidPlayer()
	{
		Debug.Log("MenuSidPlayer");
		scriptConversation.ShowMenuSidPlayer();
	}

	public void HideShop()
	{
		Debug.Log("BackMenuShop");
		// Lets the conversation continue before the overlay is hidden. The record player and sid
		// player variants make the same two calls.
		scriptConversation.ContinueConversation();
		scriptConversation.HideMenuShop();
	}

	public void HideRecordPlayer()
	{
		Debug.Log("BackMenuRecordPlayer");
		scriptConversation.ContinueConversation();
		scriptConversation.HideMenuShop();
	}

	public void HideSidPlayer()
	{
		Debug.Log("BackMenuSidPlayer");
		scriptConversation.ContinueConversation();
		scriptConversation.HideMenuShop();
	}

	/*************************************************************************************************/
	// SP misc code ===========================================================
	public void ShowContextIcon( CONTEXT_ICONS icon )
	{
		GameObject contextIcon = contextIcons[(int)icon];
		if( contextIcon != null )
		{
			switch( icon )
			{
			case CONTEXT_ICONS.CHANGE :
			case CONTEXT_ICONS.LOOK :
			case CONTEXT_ICONS.TALK :
			case CONTEXT_ICONS.INTERACT :
			case CONTEXT_ICONS.DIG :
			case CONTEXT_ICONS.DIVE :
			case CONTEXT_ICONS.TALKWOLF :
				HideContext1Icons();
				contextIcon.SetActiveRecursively( true );
				if( iconAction1 != null )
				{
					iconAction1.SetActiveRecursively( true );
				}
				hideContextIcon1 = false;
				contextIcon1Hidden = false;
				break;
			case CONTEXT_ICONS.PUSH_PULL :
			case CONTEXT_ICONS.INTERACT2 :
				HideContext2Icons();
				contextIcon.SetActiveRecursively( true );
				if( iconAction2 != null )
				{
					iconAction2.SetActiveRecursively( true );
				}
				hideContextIcon2 = false;
				contextIcon2Hidden = false;
				break;
			}
		}
	}

	/// <summary>
	/// Hides the given icon and its group's action prompt at once. The group's hidden flag is not
	/// updated, so the next HideContext1Icons or HideContext2Icons still runs its pass.
	/// </summary>
	public void HideContextIcon( CONTEXT_ICONS icon )
	{
		GameObject contextIcon = contextIcons[(int)icon];
		if( contextIcon != null )
		{
			contextIcon.SetActiveRecursively( false );
			switch( icon )
			{
			case CONTEXT_ICONS.CHANGE :
			case CONTEXT_ICONS.LOOK :
			case CONTEXT_ICONS.TALK :
			case CONTEXT_ICONS.INTERACT :
			case CONTEXT_ICONS.DIG :
			case CONTEXT_ICONS.DIVE :
			case CONTEXT_ICONS.TALKWOLF :
				if( iconAction1 != null )
				{
					iconAction1.SetActiveRecursively( false );
				}
				break;
			case CONTEXT_ICONS.PUSH_PULL :
			case CONTEXT_ICONS.INTERACT2 :
				if( iconAction2 != null )
				{
					iconAction2.SetActiveRecursively( false );
				}
				break;
			}
		}
	}

	/// <summary>
	/// Skips the work unless the group is marked for hiding and something in it is showing. It
	/// deactivates every group-one slot and the first action prompt, then records the group as
	/// hidden.
	/// </summary>
	public void HideContext1Icons()
	{
		if( hideContextIcon1 && !contextIcon1Hidden )
		{
			for( int i = (int)CONTEXT_ICONS.TOTAL - 1; i >= 0; --i )
			{
				GameObject changeObject = contextIcons[i];
				switch( (CONTEXT_ICONS)i )
				{
				case CONTEXT_ICONS.CHANGE :
				case CONTEXT_ICONS.LOOK :
				case CONTEXT_ICONS.TALK :
				case CONTEXT_ICONS.INTERACT :
				case CONTEXT_ICONS.DIG :
				case CONTEXT_ICONS.DIVE :
				case CONTEXT_ICONS.TALKWOLF :
					changeObject.SetActiveRecursively( false );
					break;
				}
			}
			if( iconAction1 )
			{
				iconAction1.SetActiveRecursively( false );
			}
			contextIcon1Hidden = true;
		}
	}

	/// <summary>
	/// The same as the first group, but only for the PUSH_PULL and INTERACT2 slots and the second
	/// action prompt.
	/// </summary>
	public void HideContext2Icons()
	{
		if( hideContextIcon2 && !contextIcon2Hidden )
		{
			for( int i = (int)CONTEXT_ICONS.TOTAL - 1; i >= 0; --i )
			{
				GameObject pushObject = contextIcons[i];
				switch( (CONTEXT_ICONS)i )
				{
				case CONTEXT_ICONS.PUSH_PULL :
				case CONTEXT_ICONS.INTERACT2 :
					pushObject.SetActiveRecursively( false );
					break;
				}
			}
			if( iconAction2 )
			{
				iconAction2.SetActiveRecursively( false );
			}
			contextIcon2Hidden = true;
		}
	}

	public void HideContextIcons()
	{
		HideContext1Icons();
		HideContext2Icons();
	}

	/// <summary>
	/// Meant to be run as a coroutine. It clones the treasure icon under the same parent and places
	/// it at the level-offset location. Over one second it flies the clone to the world position of
	/// the original icon, then adds the treasure. Without an iconTreasure, the amount is added at
	/// once and there is no animation.
	/// </summary>
	public IEnumerator PlayTreasureAnimation( int amountToAdd, Vector3 treasureLocation )
	{
		GameObject newIconTreasure  = null;
		ParticleEmitter newTreasureFlyParticles = null;

		if( iconTreasure )
		{
			// Make treasure icon
			newIconTreasure = Instantiate( iconTreasure ) as GameObject;
			newIconTreasure.transform.parent = iconTreasure.transform.parent;

			// Add fly particles
			if( treasureFlyParticles != null )
			{
				newTreasureFlyParticles = Instantiate( treasureFlyParticles ) as ParticleEmitter;
				newTreasureFlyParticles.transform.parent = newIconTreasure.transform;
				Vector3 particlePos = newIconTreasure.transform.position;
				// The particles are placed at a fixed z of -1 on the clone's position.
				particlePos.z = -1;
				newTreasureFlyParticles.transform.position = particlePos;
			}

			// Offset the treasure location
			treasureLocation.x -= ManagerGame.levelOffset.x;
			treasureLocation.y -= ManagerGame.levelOffset.y;

			// Get end position
			Vector3 endPos = iconTreasure.transform.position;

			// Move treasure icon
			newIconTreasure.transform.localPosition = treasureLocation;
			Vector3 startPos = newIconTreasure.transform.position;
			MovementScripted iconMover =  newIconTreasure.AddComponent<MovementScripted>();
			iconMover.moveTime = 1f;
			iconMover.UseLocalTransform();
			iconMover.JumpToPosition( startPos );
			iconMover.MoveToPosition( endPos );

			// Wait until its in place before adding treasure
			ScriptMain.instance.managerAudio.PlayAudio( "sfx_treasure_fly" );
			while( iconMover.IsMoving() )
			{
				yield return true;
			}
			ScriptMain.instance.managerAudio.PlayAudio( "sfx_treasure_land" );
		}

		// Add treasure to total
		AddTreasure( amountToAdd );

		// Destroy the cloned treasure icon
		StartCoroutine( DestroyTreasureParticles( newIconTreasure, newTreasureFlyParticles ) );
	}

	/// <summary>
	/// Stops particle emission and waits 2 seconds so the existing particles can finish, then
	/// destroys the cloned icon. The particle object is its child, so Unity destroys it along with
	/// the icon.
	/// </summary>
	public IEnumerator DestroyTreasureParticles( GameObject newIconTreasure, ParticleEmitter newTreasureFlyParticles )
	{
		if( newTreasureFlyParticles )
		{
			newTreasureFlyParticles.emit = false;
			yield return new WaitForSeconds( 2 );
		}
		if( newIconTreasure )
		{
			Destroy( newIconTreasure );
		}
	}

	/// <summary>
	/// A missing or empty stored count becomes the amount itself. Otherwise the amount is added to
	/// it; for example, "12" plus 5 is stored as "17". The display is refreshed afterwards.
	/// </summary>
	public void AddTreasure( int amount )
	{
		if( ScriptMain.instance )
		{
			string treasureCountString = ScriptMain.instance.Get( "TreasureCount" );
			if( treasureCountString == null
			|| treasureCountString.Length <= 0 )
			{
				ScriptMain.instance.Set( "TreasureCount", "" + amount );
			}
			else
			{
				// The treasure count is stored as a string; a non-numeric value throws.
				int count = int.Parse( treasureCountString );
				ScriptMain.instance.Set( "TreasureCount", "" + (count + amount) );
			}

			UpdateTreasureCount();
		}
	}

	/// <summary>
	/// Limits the result to zero; for example, "3" minus 5 is stored as "0". When there is no
	/// stored count, nothing is written, but the display is still refreshed.
	/// </summary>
	public void RemoveTreasure( int amount )
	{
		if( ScriptMain.instance )
		{
			string treasureCountString = ScriptMain.instance.Get( "TreasureCount" );
			if( treasureCountString != null
			&& treasureCountString.Length > 0 )
			{
				int count = int.Parse( treasureCountString );
				count = Math.Max( 0, count - amount );
				ScriptMain.instance.Set( "TreasureCount", "" + count );
			}

			UpdateTreasureCount();
		}
	}

	public void SetTreasureCount( int treasureCount )
	{
		if( ScriptMain.instance )
		{
			ScriptMain.instance.Set( "TreasureCount", "" + treasureCount );
			UpdateTreasureCount();
		}
	}

	/// <summary>
	/// Needs both the text object and ScriptMain. A missing or empty value shows 0. The value is
	/// parsed with short.Parse, so it must fit in the short range.
	/// </summary>
	public void UpdateTreasureCount()
	{
		if( treasureCount
		&&  ScriptMain.instance )
		{
			int count = 0;

			string treasureCountString = ScriptMain.instance.Get( "TreasureCount" );
			if( treasureCountString != null
			&&  treasureCountString.Length > 0 )
			{
				count = short.Parse( treasureCountString );
			}

			// Set treasure count
			treasureCount.Text = "" + count;
		}
	}

	/// <summary>
	/// Both completion methods update ScriptMain first and then refresh the progress bar through
	/// UpdateCompletion.
	/// </summary>
	public void SetCompletion( int completionAmount )
	{
		if( ScriptMain.instance )
		{
			ScriptMain.instance.SetCurrentCompletionAmount( completionAmount );
			UpdateCompletion();
		}
	}

	public void IncrementCompletion( int completionAmount )
	{
		if( ScriptMain.instance )
		{
			ScriptMain.instance.IncrementCurrentCompletionAmount( completionAmount );
			UpdateCompletion();
		}
	}

	public void UpdateCompletion()
	{
		if( progressBar )
		{
			progressBar.UpdateCompletion();
		}
	}

	/// <summary>
	/// Returns 0 when ScriptMain is missing or the value is missing or empty. GetTotalHealth reads
	/// "TotalHealth" the same way.
	/// </summary>
	public int GetHealth()
	{
		int currentHealth = 0;
		if( ScriptMain.instance )
		{
			string currentHealthString = ScriptMain.instance.Get( "CurrentHealth" );
			if( currentHealthString != null
			&&  currentHealthString.Length > 0 )
			{
				currentHealth = short.Parse( currentHealthString );
			}
		}
		return currentHealth;
	}

	public int GetTotalHealth()
	{
		int totalHealth = 0;
		if( ScriptMain.instance )
		{
			string totalHealthString = ScriptMain.instance.Get( "TotalHealth" );
			if( totalHealthString != null
			&&  totalHealthString.Length > 0 )
			{
				totalHealth = short.Parse( totalHealthString );
			}
		}
		return totalHealth;
	}

	/// <summary>
	/// Current health is not allowed below zero; for example, 2 minus 5 is stored as 0.
	/// </summary>
	public void RemoveHealth( int amount )
	{
		int health = GetHealth();
		health = Math.Max( 0, health - amount );
		if( ScriptMain.instance )
		{
			ScriptMain.instance.Set( "CurrentHealth", "" + health );
		}
		UpdateHealth();
	}

	/// <summary>
	/// Capped at the stored total; for example, current 2, total 3, adding 5 stores 3.
	/// </summary>
	public void AddHealth( int amount )
	{
		int totalHealth = GetTotalHealth();
		int health = GetHealth();
		health = Math.Min( health + amount, totalHealth );
		if( ScriptMain.instance )
		{
			ScriptMain.instance.Set( "CurrentHealth", "" + health );
		}
		UpdateHealth();
	}

	/// <summary>
	/// Total health is not allowed below zero, and current health is not lowered with it. If
	/// current is now above the total, ShowHealth logs an error and shows only as many hearts as
	/// the total.
	/// </summary>
	public void RemoveTotalHealth( int amount )
	{
		int totalHealth = GetTotalHealth();
		totalHealth = Math.Max( 0, totalHealth - amount );
		if( ScriptMain.instance )
		{
			ScriptMain.instance.Set( "TotalHealth", "" + totalHealth );
		}
		UpdateHealth();
	}

	public void AddTotalHealth( int amount )
	{
		int totalHealth = GetTotalHealth();
		totalHealth += amount;
		if( ScriptMain.instance )
		{
			ScriptMain.instance.Set( "TotalHealth", "" + totalHealth );
		}
		UpdateHealth();
	}

	public void RestoreHealth()
	{
		if( ScriptMain.instance )
		{
			// Copies the stored total string unchanged, including a missing value.
			ScriptMain.instance.Set( "CurrentHealth", ScriptMain.instance.Get( "TotalHealth" ) );
		}
		UpdateHealth();
	}

	public void ClearHealth()
	{
		if( ScriptMain.instance )
		{
			ScriptMain.instance.Set( "CurrentHealth", "0" );
		}
		UpdateHealth();
	}

	/// <summary>
	/// Hides every heart and turns showHealth off, so later UpdateHealth calls leave the hearts
	/// hidden until ShowHealth is called.
	/// </summary>
	public void HideHealth()
	{
		foreach( GameObject heart in healthIcons )
		{
			heart.SetActiveRecursively( false );
		}
		showHealth = false;
	}

	/// <summary>
	/// Heart i is shown only when i is below both the total and the current health. For example,
	/// with 5 icons, total 3 and current 2, hearts 0 and 1 are shown and hearts 2 to 4 are hidden.
	/// </summary>
	public void ShowHealth()
	{
		int totalHealth = GetTotalHealth();
		int currentHealth = GetHealth();
		if( currentHealth > totalHealth )
		{
			Debug.LogError( "Current Health (" + currentHealth + ") is greater than total health (" + totalHealth + ")!" );
		}

		int counter = 0;
		foreach( GameObject heart in healthIcons )
		{
			if( counter < totalHealth
			&&  counter < currentHealth )
			{
				heart.SetActiveRecursively( true );
			}
			else
			{
				heart.SetActiveRecursively( false );
			}
			counter++;
		}
		showHealth = true;
	}

	public void UpdateHealth()
	{
		if( showHealth )
		{
			ShowHealth();
		}
	}

	/// <summary>
	/// Stores "1" or "0" and applies it. The first time the button is ever enabled, recorded under
	/// "FirstTimeHintButtonEnabled", the button flashes with its alert text.
	/// </summary>
	public void SetHintButtonEnabled( bool enabled )
	{
		if( enabled )
		{
			ScriptMain.instance.Set( "HintButtonEnabled", "1" );
		}
		else
		{
			ScriptMain.instance.Set( "HintButtonEnabled", "0" );
		}
		EnableHintButton( enabled );

		if( enabled )
		{
			string firstTimeEnabled = ScriptMain.instance.Get( "FirstTimeHintButtonEnabled" );
			if( firstTimeEnabled == null
			||  firstTimeEnabled.Length <= 0
			||  firstTimeEnabled == "0" )
			{
				ScriptMain.instance.Set( "FirstTimeHintButtonEnabled" , "1" );
				StartCoroutine( FlashButton( hintButton, "alert_hint_button" ) );
			}
		}
	}

	/// <summary>
	/// The stored value is checked first. Missing, empty or "1" lets the enabled argument decide,
	/// while any other value, such as "0", keeps the button hidden and inactive whatever is passed.
	/// </summary>
	public void EnableHintButton( bool enabled )
	{
		string buttonEnabled = ScriptMain.instance.Get( "HintButtonEnabled" );
		if( buttonEnabled == null
		||  buttonEnabled.Length <= 0
		||  buttonEnabled == "1" )
		{
			if( enabled )
			{
				hintButton.Hide( false );
				hintButton.controlIsEnabled = true;
				if( iconhint )
				{
					iconhint.SetActiveRecursively( true );
				}
				if( textHint )
				{
					textHint.SetActiveRecursively( true );
				}
			}
			else
			{
				hintButton.Hide( true );
				hintButton.controlIsEnabled = false;
				if( iconhint )
				{
					iconhint.SetActiveRecursively( false );
				}
				if( textHint )
				{
					textHint.SetActiveRecursively( false );
				}
			}
		}
		else
		{
			hintButton.Hide( true );
			hintButton.controlIsEnabled = false;
			if( iconhint )
			{
				iconhint.SetActiveRecursively( false );
			}
			if( textHint )
			{
				textHint.SetActiveRecursively( false );
			}
		}
	}

	/// <summary>
	/// A stored "ResetButtonDisabled" of "1" overrides the request. For example, asking to enable
	/// stores "0", hides the button and skips the first-time flash.
	/// </summary>
	public void SetResetButtonEnabled( bool enabled )
	{
		string resetButtonDisabled = ScriptMain.instance.Get( "ResetButtonDisabled" );
		bool resetButtonAllowed = ( resetButtonDisabled != "1" );

		enabled = enabled && resetButtonAllowed;

		if( enabled )
		{
			ScriptMain.instance.Set( "ResetButtonEnabled", "1" );
		}
		else
		{
			ScriptMain.instance.Set( "ResetButtonEnabled", "0" );
		}
		EnableResetButton( enabled );

		if( enabled )
		{
			string firstTimeEnabled = ScriptMain.instance.Get( "FirstTimeResetButtonEnabled" );
			if( firstTimeEnabled == null
			||  firstTimeEnabled.Length <= 0
			||  firstTimeEnabled == "0" )
			{
				ScriptMain.instance.Set( "FirstTimeResetButtonEnabled" , "1" );
				StartCoroutine( FlashButton( resetButton, "alert_reset_button" ) );
			}
		}
	}

	/// <summary>
	/// Does nothing at all while ManagerGame is missing or transitioning, so the button keeps its
	/// current state. Otherwise it follows the same stored-value rule as EnableHintButton.
	/// </summary>
	public void EnableResetButton( bool enabled )
	{
		string buttonEnabled = ScriptMain.instance.Get( "ResetButtonEnabled" );
		if( ManagerGame.instance
		&& !ManagerGame.instance.IsTransitioning() )
		{
			if( buttonEnabled == null
			||  buttonEnabled.Length <= 0
			||  buttonEnabled == "1" )
			{
				if( enabled )
				{
					resetButton.Hide( false );
					resetButton.controlIsEnabled = true;
					if( iconReset )
					{
						iconReset.SetActiveRecursively( true );
					}
					if( textReset )
					{
						textReset.SetActiveRecursively( true );
					}
					print( "SetReset icon true" );
				}
				else
				{
					resetButton.Hide( true );
					resetButton.controlIsEnabled = false;
					if( iconReset )
					{
						iconReset.SetActiveRecursively( false );
					}
					if( textReset )
					{
						textReset.SetActiveRecursively( false );
					}
					print( "SetReset icon false" );
				}
			}
			else
			{
				resetButton.Hide( true );
				resetButton.controlIsEnabled = false;
				if( iconReset )
				{
					iconReset.SetActiveRecursively( false );
				}
				if( textReset )
				{
					textReset.SetActiveRecursively( false );
				}
				print( "SetReset icon false" );
			}
		}
	}

	public void SetCommentaryButtonEnabled( bool enabled )
	{
		if( enabled )
		{
			ScriptMain.instance.Set( "CommentaryButtonEnabled", "1" );
		}
		else
		{
			ScriptMain.instance.Set( "CommentaryButtonEnabled", "0" );
		}
		EnableCommentaryButton( enabled );

		if( enabled )
		{
			string firstTimeEnabled = ScriptMain.instance.Get( "FirstTimeCommentaryButtonEnabled" );
			if( firstTimeEnabled == null
				||  firstTimeEnabled.Length <= 0
				||  firstTimeEnabled == "0" )
			{
				ScriptMain.instance.Set( "FirstTimeCommentaryButtonEnabled" , "1" );
				StartCoroutine( FlashButton( commentaryButton, "alert_commentary_button" ) );
			}
		}
	}

	/// <summary>
	/// The default here is the reverse of the hint and reset buttons. The button shows only when
	/// the stored value is exactly "1" and enabled is true. A missing value hides it. The
	/// transition guard is the same as for reset.
	/// </summary>
	public void EnableCommentaryButton( bool enabled )
	{
		if( ManagerGame.instance
		&& !ManagerGame.instance.IsTransitioning() )
		{
			string buttonEnabled = ScriptMain.instance.Get( "CommentaryButtonEnabled" );
			if( buttonEnabled != null
			&&  buttonEnabled.Length > 0
			&&  buttonEnabled == "1"
			&&  enabled )
			{
				commentaryButton.Hide( false );
				commentaryButton.controlIsEnabled = true;
				if( iconCommentary )
				{
					iconCommentary.SetActiveRecursively( true );
				}
				if( textCommentary )
				{
					textCommentary.SetActiveRecursively( true );
				}
				print( "SetCommentary icon true" );
			}
			else
			{
				commentaryButton.Hide( true );
				commentaryButton.controlIsEnabled = false;
				if( iconCommentary )
				{
					iconCommentary.SetActiveRecursively( false );
				}
				if( textCommentary )
				{
					textCommentary.SetActiveRecursively( false );
				}
				print( "SetCommentary icon false" );
			}
		}
	}

	/// <summary>
	/// Dims the buttons by scaling white by 0.25, giving (0.25, 0.25, 0.25, 0.25), alpha included,
	/// and turns their controls off. Reset, commentary and hint are only changed when their stored
	/// value is missing, empty or "1". The quest log and menu buttons are always changed. Any
	/// on-screen arrow is hidden.
	/// </summary>
	public void BeginCutscene()
	{
		string resetEnabled = ScriptMain.instance.Get( "ResetButtonEnabled" );
		string hintEnabled = ScriptMain.instance.Get( "HintButtonEnabled" );
		string commentaryEnabled = ScriptMain.instance.Get( "CommentaryButtonEnabled" );
		Color spriteColor = 0.25f * new Color( 1, 1, 1, 1 );
		if( resetEnabled == null
		||  resetEnabled.Length <= 0
		||  resetEnabled == "1" )
		{
			resetButton.controlIsEnabled = false;
			resetButton.color = spriteColor;
		}
		if( commentaryEnabled == null
		||  commentaryEnabled.Length <= 0
		||  commentaryEnabled == "1" )
		{
			commentaryButton.controlIsEnabled = false;
			commentaryButton.color = spriteColor;
		}
		if( hintEnabled == null
		||  hintEnabled.Length <= 0
		||  hintEnabled == "1" )
		{
			hintButton.controlIsEnabled = false;
			hintButton.color = spriteColor;
		}

		questlogButton.controlIsEnabled = false;
		questlogButton.color = spriteColor;
		menuButton.controlIsEnabled = false;
		menuButton.color = spriteColor;

		// Turn off any on-screen info
		HideArrow();
	}

	/// <summary>
	/// The stored values are read before the Enable calls. Hint is re-enabled, then commentary if
	/// the room is complete, otherwise reset. Full white is restored on the buttons that
	/// BeginCutscene would have dimmed. The quest log and menu controls are always turned back on.
	/// </summary>
	public void EndCutscene()
	{
		string resetEnabled = ScriptMain.instance.Get( "ResetButtonEnabled" );
		string hintEnabled = ScriptMain.instance.Get( "HintButtonEnabled" );
		string commentaryEnabled = ScriptMain.instance.Get( "CommentaryButtonEnabled" );
		Color spriteColor = Color.white;

		EnableHintButton( true );
		if( ScriptMain.instance.GetCurrentRoomComplete() )
		{
			EnableCommentaryButton( true );
		}
		else
		{
			EnableResetButton( true );
		}

		if( resetEnabled == null
		||  resetEnabled.Length <= 0
		||  resetEnabled == "1" )
		{
			resetButton.color = spriteColor;
		}
		if( commentaryEnabled == null
		||  commentaryEnabled.Length <= 0
		||  commentaryEnabled == "1" )
		{
			commentaryButton.color = spriteColor;
		}
		if( hintEnabled == null
		||  hintEnabled.Length <= 0
		||  hintEnabled == "1" )
		{
			hintButton.color = spriteColor;
		}

		questlogButton.controlIsEnabled = true;
		questlogButton.color = spriteColor;
		menuButton.controlIsEnabled = true;
		menuButton.color = spriteColor;
	}

	/// <summary>
	/// Walks all descendants depth-first, but not the given transform itself. It sets UICamera on
	/// any PackedSprite, UIButton or UISlider it finds.
	/// </summary>
	public void AssignCameraRecursive( Transform transform )
	{
		foreach( Transform child in transform )
		{
			PackedSprite sprite = child.GetComponent<PackedSprite>();
			UIButton button = child.GetComponent<UIButton>();
			UISlider slider = child.GetComponent<UISlider>();
			if( sprite )
			{
				sprite.SetCamera( UICamera );
			}
			if( button )
			{
				button.SetCamera( UICamera );
			}
			if( slider )
			{
				slider.SetCamera( UICamera );
			}

			AssignCameraRecursive( child );
		}
	}

	// Screen shake
	public void ScreenShake( float time, float maxX, float maxY )
	{
		if( cameraTransition )
		{
			StartCoroutine( cameraTransition.Shake( UICamera.gameObject, time, maxX, maxY ) );
		}
	}

	public void DialogShake( float time, float maxX, float maxY )
	{
		if( cameraTransition )
		{
			StartCoroutine( cameraTransition.Shake( panelConversation.gameObject, time, maxX, maxY ) );
		}
	}

	/// <summary>
	/// The quest log and inventory alerts flash the quest log button. The evidence, achievement and
	/// comic alerts only show a popup.
	/// </summary>
	public void UpdatedQuest()
	{
		StartCoroutine( FlashButton( questlogButton, "alert_updated_questlog" ) );
	}

	public void UpdatedInventory()
	{
		StartCoroutine( FlashButton( questlogButton, "alert_new_inventory" ) );
	}

	public void UpdatedEvidence()
	{
		DisplayPopup( "alert_new_evidence" );
	}

	public void UpdatedAchievement()
	{
		DisplayPopup( "alert_new_achievement" );
	}

	public void UpdatedComic()
	{
		DisplayPopup( "alert_new_comic" );
	}

	/// <summary>
	/// A request for the button that is already flashing ends at once. Otherwise the routine waits
	/// for any other flash to finish, takes the lock, waits until the game is interactive and shows
	/// the popup. It then makes six quarter-second steps, switching between 0.75 and full scale
	/// with a sound on each shrink, three in all. Scale is reset and the lock released at the end.
	/// </summary>
	IEnumerator FlashButton( UIButton button, string popupText )
	{
		if( flashingButton != button )
		{
			while( flashingButton != null )
			{
				yield return true;
			}
	
			if( popupText != flashButtonText )
			{
				flashingButton = button;
				flashButtonText = popupText;
	
				bool flash = false;
				int flashCounter = 0;
				while( ScriptMain.instance.NonInteractive() )
				{
					yield return true;
				}
				DisplayPopup( flashButtonText );
				while( flashCounter++ < 6 )
				{
					if( button == null ) break;
					flash = ! flash;
					Vector3 flashScale = Vector3.one;
					if( flash ) flashScale = new Vector3( 0.75f, 0.75f, 1 );
					if( flash )
					{
						ScriptMain.instance.managerAudio.PlaySFX( "sfx_button_flash" );
					}
					button.transform.localScale = flashScale;
					yield return new WaitForSeconds( 0.25f );
				}
				if( button != null )
				{
					button.transform.localScale = Vector3.one;
				}
				flashingButton = null;
				flashButtonText = null;
			}
		}
		else
		{
			yield return false;
		}
	}

	/// <summary>
	/// Runs one dialog fade at a time and waits while another is in progress. The title and body
	/// keys are looked up through ScriptMain.GetString. They go into children named
	/// "TextUIDynamic_Title" and "TextUIDynamic_Body", and the dialog is faded from alpha 0 to 1
	/// over one second. It stays visible until HideInfoDialog is called.
	/// </summary>
	public void DisplayInfoDialog( Vector3 position, string title, string body )
	{
		StartCoroutine( DisplayInfoDialogRoutine( position, title, body ) );
	}

	IEnumerator DisplayInfoDialogRoutine( Vector3 position, string title, string body )
	{
		if( infoDialog )
		{
			while( currentInfoDialog != null )
			{
				yield return true;
			}

			currentInfoDialog = infoDialog;

			PackedSprite dialogSprite = infoDialog.GetComponentInChildren<PackedSprite>();
			SpriteText[] texts = infoDialog.GetComponentsInChildren<SpriteText>();
			SpriteText titleText = null;
			SpriteText bodyText = null;
			foreach( SpriteText text in texts )
			{
				if( text.name == "TextUIDynamic_Title" )
				{
					titleText = text;
				}
				else if( text.name == "TextUIDynamic_Body" )
				{
					bodyText = text;
				}
			}

			titleText.Text = ScriptMain.instance.GetString( title );
			bodyText.Text = ScriptMain.instance.GetString( body );
			infoDialog.transform.localPosition = position;

			Color dialogColor = new Color( 1, 1, 1, 0 );
			Color textColor = new Color( 0, 0, 0, 0 );
			float fadeTimer = 0f;
			while( fadeTimer < 1f )
			{
				// The timer is capped at 1 so the last frame lands exactly on full alpha.
				fadeTimer = Mathf.Min( fadeTimer + Time.deltaTime, 1f );
				float newAlpha = fadeTimer * 1f;
				dialogColor.a = newAlpha;
				textColor.a = newAlpha;
				dialogSprite.SetColor( dialogColor );
				foreach( SpriteText text in texts )
				{
					text.SetColor( textColor );
				}

				yield return true;
			}

			currentInfoDialog = null;
		}
		yield return false;
	}

	public void HideInfoDialog()
	{
		StartCoroutine( HideInfoDialogRoutine() );
	}

	/// <summary>
	/// Waits for any running fade, then fades every sprite and text out over half a second using
	/// alpha = 1 - 2t. For example, t = 0.25 gives 0.5. Afterwards the dialog is moved to (-20,
	/// -20, 0) to take it off view.
	/// </summary>
	IEnumerator HideInfoDialogRoutine()
	{
		if( infoDialog )
		{
			while( currentInfoDialog != null )
			{
				yield return true;
			}
	
			currentInfoDialog = infoDialog;

			PackedSprite[] sprites = infoDialog.GetComponentsInChildren<PackedSprite>();
			SpriteText[] texts = infoDialog.GetComponentsInChildren<SpriteText>();

			Color dialogColor = new Color( 1, 1, 1, 1 );
			Color textColor = new Color( 0, 0, 0, 1 );
			float fadeTimer = 0f;
			while( fadeTimer < 0.5f )
			{
				fadeTimer = Mathf.Min( fadeTimer + Time.deltaTime, 0.5f );
				float newAlpha = 1f - fadeTimer * 2f;
				dialogColor.a = newAlpha;
				textColor.a = newAlpha;
				foreach( PackedSprite sprite in sprites )
				{
					sprite.SetColor( dialogColor );
				}
				foreach( SpriteText text in texts )
				{
					text.SetColor( textColor );
				}

				yield return true;
			}

			currentInfoDialog = null;
		}
		if( infoDialog )
		{
			Vector3 outtaTheWay = new Vector3( -20f, -20f, 0f );
			infoDialog.transform.localPosition = outtaTheWay;
		}
		yield return false;
	}

	/// <summary>
	/// Waits until the level is not transitioning and not in MENU mode. Only one arrow runs at a
	/// time: if one is already showing, the new request ends without moving it.
	/// </summary>
	public void ShowArrow( Vector3 position, float rotation )
	{
		print( "ShowArrow" );
		StartCoroutine( ShowArrowRoutine( position, rotation ) );
	}

	IEnumerator ShowArrowRoutine( Vector3 position, float rotation )
	{
		while( ManagerGame.instance.IsTransitioning()
		  	|| ManagerGame.instance.GetMode() == ManagerGame.MODE.MENU )
		{
			yield return true;
		}

		if( infoArrow  && ! showArrow )
		{
			showArrow = true;

			// Offset the arrow location
			position.x -= ManagerGame.levelOffset.x;
			position.y -= ManagerGame.levelOffset.y;

			infoArrow.transform.localPosition = position;
			infoArrow.transform.localRotation = Quaternion.Euler( 0, 0, -rotation );

			// The pulse starts with pulseOut false and the timer at 0, so the first frame clamps
			// to 0 and switches to pulsing out. The timer then rises to 1 over a second and falls
			// back over a second.
			float pulseTimer = 0f;
			bool pulseOut = false;
			Vector3 arrowOffset = Vector3.zero;
			while( showArrow )
			{
				if( pulseOut )
				{
					pulseTimer += Time.deltaTime;
					if( pulseTimer >= 1f )
					{
						pulseTimer = 1f;
						pulseOut = false;
					}
				}
				else
				{
					pulseTimer -= Time.deltaTime;
					if( pulseTimer <= 0f )
					{
						pulseTimer = 0f;
						pulseOut = true;
					}
				}
				float timeDelta = pulseTimer * 1f;
				// Smoothstep easing, 3t^2 - 2t^3. For example, t = 0.5 gives 0.5 and t = 0.25
				// gives 0.15625. This eases the arrow's offset, up to 0.5 units, back along its
				// own rotated x axis.
				timeDelta = 3 * (timeDelta * timeDelta) - 2 * (timeDelta * timeDelta * timeDelta);

				arrowOffset.x = 0.5f * timeDelta;

				infoArrow.transform.localPosition = position - Quaternion.Euler( 0, 0, -rotation ) * arrowOffset;

				yield return true;
			}

			// Reached once HideArrow clears the flag. The arrow is parked at (-20, -20, 0) on the
			// routine's next frame, not at the moment HideArrow is called.
			Vector3 outtaTheWay = new Vector3( -20f, -20f, 0f );
			infoArrow.transform.localPosition = outtaTheWay;
		}
		yield return false;
	}

	public void HideArrow()
	{
		print( "HideArrow" );
		showArrow = false;
	}

	public void DisplayPopup( string message )
	{
		StartCoroutine( DisplayPopupRoutine( message ) );
	}

	/// <summary>
	/// Each call takes a ticket and waits until its number comes up, so popups play in call order.
	/// For example, three calls get tickets 0, 1 and 2. When the third finishes, currentPopupNum
	/// equals popupNum at 3, both reset to 0 and popupText is cleared.
	/// </summary>
	IEnumerator DisplayPopupRoutine( string message )
	{
		Vector3 moveStart = new Vector3( -3.7f, 6.0f, -1f );
		Vector3 moveEnd = new Vector3( -3.7f, 4.0f, -1f );

		// Update and store the popup number
		int thisPopupNum = popupNum++;
		while( thisPopupNum != currentPopupNum )
		{
			yield return true;
		}

		if( infoPopup != null )
		{
			SpriteText text = infoPopup.GetComponentInChildren<SpriteText>();
			MovementScripted movement = infoPopup.GetComponent<MovementScripted>();
			string popupMessage = ScriptMain.instance.GetString( message );
			// A popup whose localized text matches the last one shown in the current batch is
			// skipped, but it still advances the queue below.
			if( text
			&&  popupText != popupMessage )
			{
				popupText = popupMessage;

				// The mover is added once on first use and set up for local-space moves lasting
				// 0.5 seconds.
				if( movement == null )
				{
					movement = infoPopup.AddComponent<MovementScripted>();
					movement.UseLocalTransform();
					movement.moveTime = 0.5f;
				}

				text.Text = popupText;
				while( ScriptMain.instance.NonInteractive() )
				{
					yield return true;
				}
				// The popup slides from y 6 to y 4, stays for 2 seconds, then slides back to y 6.
				movement.JumpToLocalPosition( moveStart );
				movement.MoveToLocalPosition( moveEnd );
				while( movement.IsMoving() )
				{
					yield return true;
				}
				yield return new WaitForSeconds( 2f );
				movement.MoveToLocalPosition( moveStart );
				while( movement.IsMoving() )
				{
					yield return true;
				}
			}
		}

		// Increment and reset popup number logic
		if( ++currentPopupNum == popupNum )
		{
			currentPopupNum = popupNum = 0;
			popupText = null;
		}

		yield return false;
	}

	public void DisplayText( Vector3 position, string message, bool amulet, bool waitInteractive )
	{
		StartCoroutine( DisplayTextRoutine( position, message, amulet, waitInteractive ) );
	}

	/// <summary>
	/// When waitInteractive is set, display waits until the game is interactive. The amulet form
	/// places the localized text between two small amulet sprites. The plain form uses only
	/// textDynamic1. Both fade in over a second, wait 4 seconds counted from the start of the
	/// fade-in, then fade out over a second.
	/// </summary>
	IEnumerator DisplayTextRoutine( Vector3 position, string message, bool amulet, bool waitInteractive )
	{
		while( waitInteractive
		    && ScriptMain.instance.NonInteractive() )
		{
			yield return true;
		}

		if( amulet )
		{
			if( textAmulet )
			{
				PackedSprite[] amuletSprites = textAmulet.GetComponentsInChildren<PackedSprite>();
				SpriteText text = textAmulet.GetComponentInChildren<SpriteText>();
				PackedSprite amuletRight = null;
				PackedSprite amuletLeft = null;
				foreach( PackedSprite amuletSprite in amuletSprites )
				{
					if( amuletSprite.name == "SpriteIconAmuletSmall_Left" )
					{
						amuletLeft = amuletSprite;
					}
					else if( amuletSprite.name == "SpriteIconAmuletSmall_Right" )
					{
						amuletRight = amuletSprite;
					}
				}

				text.Text = ScriptMain.instance.GetString( message );
				textAmulet.transform.localPosition = position;

				// The amulets are placed by the text's width plus one. For example, bounds from -2
				// to 2 give a width of 5, which puts the left amulet at -2.5 and the right at 2.5.
				float width = text.BottomRight.x - text.TopLeft.x + 1;

				Vector3 amuletLeftPos = amuletLeft.transform.localPosition;
				Vector3 amuletRightPos = amuletRight.transform.localPosition;
				amuletLeftPos.x = -width * 0.5f;
				amuletRightPos.x =  width * 0.5f;
				amuletLeft.transform.localPosition = amuletLeftPos;
				amuletRight.transform.localPosition = amuletRightPos;

				Color spriteColor = amuletLeft.color;
				Color textColor = text.color;
				spriteColor.a = 0;
				textColor.a = 0;
				text.SetColor( textColor );
				amuletLeft.SetColor( spriteColor );
				amuletRight.SetColor( spriteColor );

				StartCoroutine( ScriptEffect.FadeIn( amuletLeft, 1 ) );
				StartCoroutine( ScriptEffect.FadeIn( amuletRight, 1 ) );
				StartCoroutine( ScriptEffect.FadeIn( text, 1 ) );

				yield return new WaitForSeconds( 4 );

				StartCoroutine( ScriptEffect.FadeOut( amuletLeft, 1 ) );
				StartCoroutine( ScriptEffect.FadeOut( amuletRight, 1 ) );
				StartCoroutine( ScriptEffect.FadeOut( text, 1 ) );
			}
		}
		else
		{
			GameObject textDynamic = null;
			if( textDynamic1 )
			{
				textDynamic = textDynamic1;
			}

			if( textDynamic )
			{
				SpriteText text = textDynamic.GetComponentInChildren<SpriteText>();
				text.Text = ScriptMain.instance.GetString( message );
				textDynamic.transform.localPosition = position;

				Color textColor = text.color;
				textColor.a = 0;
				text.SetColor( textColor );

				StartCoroutine( ScriptEffect.FadeIn( text, 1 ) );

				yield return new WaitForSeconds( 4 );

				StartCoroutine( ScriptEffect.FadeOut( text, 1 ) );
			}
		}
		yield return false;
	}

	public void DisplayIris( Vector3 position )
	{
		StartCoroutine( DisplayIrisRoutine( position ) );
	}

	/// <summary>
	/// Activates the iris at the level-offset position with z fixed at 4. The first Scale call uses
	/// (40, 1.5, 0.25) and the wait lasts 1.25 seconds in total. The reverse call uses (1.5, 40,
	/// 0.5) and is followed by a 0.5 second wait, after which the iris is deactivated.
	/// </summary>
	public IEnumerator DisplayIrisRoutine( Vector3 position )
	{
		if( effectIris )
		{
			effectIris.SetActiveRecursively( true );

			// Offset the iris location
			position.x -= ManagerGame.levelOffset.x;
			position.y -= ManagerGame.levelOffset.y;

			position.z = 4f;

			effectIris.transform.localPosition = position;

			StartCoroutine( ScriptEffect.Scale( effectIris, 40f, 1.5f, 0.25f ) );
			yield return new WaitForSeconds( 1.25f );
			StartCoroutine( ScriptEffect.Scale( effectIris, 1.5f, 40f, 0.5f ) );
			yield return new WaitForSeconds( 0.5f );

			effectIris.SetActiveRecursively( false );
		}
	}

	/// <summary>
	/// The tint is shown by moving its x to 0 and hidden by TurnOffTint, which moves x to -30.
	/// </summary>
	public void TurnOnTint()
	{
		Vector3 position = tint.transform.position;
		position.x = 0;
		tint.transform.position = position;
	}

	/// <summary>
	/// Places the tint on view and fades it from the given color at alpha 0 to the given color,
	/// taking the given number of seconds.
	/// </summary>
	public void FadeOnTint( Color tintColor, float time )
	{
		Vector3 position = tint.transform.position;

		Color tintStartColor = tintColor;
		Color tintEndColor = tintColor;
		tintStartColor.a = 0;

		position.x = 0;
		tint.transform.position = position;

		TurnOnTint();
		StartCoroutine( ScriptEffect.ColorTransition( tint, tintStartColor, tintEndColor, time )  );
	}

	public void FadeOffTint( float time )
	{
		StartCoroutine( FadeOffTintRoutine( time ) );
	}

	/// <summary>
	/// Waits for the fade from the tint's current color to alpha 0 to finish before moving the tint
	/// off view. Nothing happens when no tint is assigned.
	/// </summary>
	IEnumerator FadeOffTintRoutine( float time )
	{
		if( tint != null )
		{
			Color tintEndColor = tint.color;
			Color tintStartColor = tintEndColor;
			tintEndColor.a = 0.0f;

			yield return StartCoroutine( ScriptEffect.ColorTransition( tint, tintStartColor, tintEndColor, time ) );

			TurnOffTint();
		}
	}

	public void TurnOffTint()
	{
		Vector3 position = tint.transform.position;
		position.x = -30f;
		tint.transform.position = position;
	}
}
