/*
 * Runs the in-game pause menu: a grid of buttons whose selection drives a status label, plus a
 * state machine that opens sub windows for options, achievements, map, evidence and comics.
 * ShowWindow hides cameras when pending content must be shown, enables map and evidence from
 * stored flags and starts DelayInit, which may jump straight into a sub window. Update drives the
 * state machine only once the panel has appeared. Most sub windows load as additive scenes, are
 * adopted, shown, then dismissed and destroyed on cancel.
 */
using System.Collections;
using UnityEngine;

public class ScriptMenuGameMain : ScriptUIWindow
{
	private static ScriptMenuGameMain s_Instance = null;
	/// <summary>
	/// Found on first use and cached; it stays null and is searched again while no such object
	/// exists.
	/// </summary>
	public static ScriptMenuGameMain instance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = FindObjectOfType(typeof(ScriptMenuGameMain)) as ScriptMenuGameMain;
			return s_Instance;
		}
	}
	
	public UIButton buyGame;
	/// <summary>
	/// Indexed by SELECTION values, so the array order must follow the enum: options, buttons, map,
	/// evidence, comics, profile.
	/// </summary>
	public UIButton[] buttons;
	public GameObject selector;
	public SpriteText statusText;
	
	public UIPanelManager subMenuManager;
	
	// sub windows
	public ScriptUIWindow scriptOptions;
	public ScriptUIWindow scriptAchievements;
	public ScriptUIWindow scriptMap;
	public ScriptUIWindow scriptEvidence;
	public ScriptUIWindow scriptComics;
	/// <summary>
	/// The sub window being loaded, shown or dismissed; set by ButtonConfirm before the state
	/// changes.
	/// </summary>
	private ScriptUIWindow subWindow;
	/// <summary>
	/// Set by LoadSubwindow once the scene is loaded and adopted, and polled by
	/// UpdateStateLoadSubwindow.
	/// </summary>
	private bool subwindowLoaded = false;
	/// <summary>
	/// Root object of the loaded sub window scene, kept so UnloadSubwindow can destroy it.
	/// </summary>
	private GameObject subwindowAssets;

	int selection = 0;
	/// <summary>
	/// Grid size handed to the input layer when it moves the selection.
	/// </summary>
	public int selectionRows = 2;
	public int selectionCols = 3;

    /// <summary>
    /// Stays false until MenuMainShown runs, so no input is read while the panel slides in.
    /// </summary>
    private bool initialised = false;
	
	private enum SELECTION
	{
		OPTIONS,
		BUTTONS,
		MAP,
		EVIDENCE,
		COMICS,
		PROFILE,
		NONE
	}
	
	/// <summary>
	/// State from the previous Update; each state handler compares it with the current state to
	/// detect its first frame.
	/// </summary>
	private STATE lastState = STATE.NONE;
	private STATE currentState = STATE.MAIN;
	private enum STATE
	{
		MAIN,
		SUBWINDOW,
		LOAD_SUBWINDOW,
		UNLOAD_SUBWINDOW,
		NONE
	}

	protected override void Awake()
	{	
		base.Awake();
		
        HighlightButton();
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	public override void ShowWindow(UIPanelManager panelManager)
	{
		// When a cutscene comic, art book, new evidence, new comic or new map is pending, both
		// cameras are turned off before the menu opens; DelayInit then jumps into the matching sub
		// window.
		if (ScriptMenuGame.instance.GetShowCutsceneComic() ||
			ScriptMenuGame.instance.GetShowArtBook() ||
			ScriptMenuGame.instance.GetNewEvidence() != ScriptEvidence.EVIDENCE.TOTAL ||
			ScriptMenuGame.instance.GetNewComic() != ScriptComic.COMIC.TOTAL ||
			ScriptMenuGame.instance.GetNewMap())
		{
			ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(false);
			ManagerGame.instance.gameCamera.gameObject.SetActiveRecursively(false);
		}
		
        initialised = false;

        HighlightButton();
		
		// check for secret enabled items
		
		string mapEnabled = ScriptMain.instance.Get("MenuMapEnabled");
		string evidenceEnabled = ScriptMain.instance.Get("MenuEvidenceEnabled");
		
		// A missing, empty or "0" flag disables and dims the map button; any other value enables
		// it at full colour.
		if (mapEnabled == null || mapEnabled.Length <= 0 || mapEnabled == "0")
		{
			buttons[(int)SELECTION.MAP].controlIsEnabled = false;
			buttons[(int)SELECTION.MAP].SetColor(new Color(0.25f, 0.25f, 0.25f, 0.25f));
			
		}
		else
		{
			buttons[(int)SELECTION.MAP].controlIsEnabled = true;
			buttons[(int)SELECTION.MAP].SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
		}
		
		// Demo builds hide the evidence button and show buyGame instead; ButtonBuy selects the
		// evidence slot, which in a demo opens the purchase page.
		if (ScriptMain.IsDemo())
		{
			//Locked and needs to be purchased
			buttons[(int)SELECTION.EVIDENCE].controlIsEnabled = false;
			buttons[(int)SELECTION.EVIDENCE].Hide(true);
			
			buyGame.controlIsEnabled = true;
			buyGame.Hide(false);
		}
		else if (evidenceEnabled == null || evidenceEnabled.Length <= 0 || evidenceEnabled == "0")
		{
			buttons[(int)SELECTION.EVIDENCE].controlIsEnabled = false;
			buttons[(int)SELECTION.EVIDENCE].SetColor(new Color(0.25f, 0.25f, 0.25f, 0.25f));
			
			buyGame.controlIsEnabled = false;
			buyGame.Hide(true);
		}
		else
		{
			buttons[(int)SELECTION.EVIDENCE].controlIsEnabled = true;
			buttons[(int)SELECTION.EVIDENCE].SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
			
			buyGame.controlIsEnabled = false;
			buyGame.Hide(true);
		}
		
		gameObject.SetActiveRecursively(true);
		
        StartCoroutine(DelayInit(panelManager));

        // The bag sound and pause music are skipped when the menu opens only for a cutscene comic
        // or art book; StopWindow applies the same test so pushes and pops stay paired.
        if (!ScriptMenuGame.instance.GetShowCutsceneComic() && !ScriptMenuGame.instance.GetShowArtBook())
		{
			ScriptMain.instance.managerAudio.PauseCurrentSFX();
			ScriptMain.instance.managerAudio.PlaySFX("sfx_bag_in");
			ScriptMain.instance.managerAudio.PushMusic("pausemenu");
		}
	}
	
	public override void StopWindow()
	{
		// Restores the game camera that ShowWindow or MenuMainShown turned off.
		ManagerGame.instance.gameCamera.gameObject.SetActiveRecursively(true);

        if (!ScriptMenuGame.instance.GetShowCutsceneComic() && !ScriptMenuGame.instance.GetShowArtBook())
		{
			ScriptMain.instance.managerAudio.PlaySFX("sfx_bag_out");
			ScriptMain.instance.managerAudio.PopMusic();
			ScriptMain.instance.managerAudio.UnpauseAllSFX();
		}
	}
	
	public override void HideWindow()
	{
	}

    private IEnumerator DelayInit(UIPanelManager panelManager)
    {
        // give it a frame to init the UI
        yield return true;

        HighlightButton();
		UpdateStatusText();

        if (ScriptMenuGame.instance.GetShowCutsceneComic())
        {
            ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(false);
			
			// Each pending item sets selection and confirms, so the state is already
			// LOAD_SUBWINDOW when Update starts. Priority order is cutscene comic, art book,
			// evidence, comic, then map.
			selection = (int)SELECTION.COMICS;
			ButtonConfirm();
        }
        else if (ScriptMenuGame.instance.GetShowArtBook())
        {
			// The comics window is switched to art book mode before its scene is loaded.
			ScriptMenuGameComics comicMenu = scriptComics.GetComponent<ScriptMenuGameComics>();
			
			if (comicMenu)
				comicMenu.type = ScriptMenuGameComics.TYPE.ARTBOOK;
			
            ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(false);
			
			selection = (int)SELECTION.COMICS;			
			ButtonConfirm();
        }
        else if (ScriptMenuGame.instance.GetNewEvidence() != ScriptEvidence.EVIDENCE.TOTAL)
        {
            ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(false);
			
			selection = (int)SELECTION.EVIDENCE;
			ButtonConfirm();
        }
        else if (ScriptMenuGame.instance.GetNewComic() != ScriptComic.COMIC.TOTAL)
        {
            ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(false);
			
			selection = (int)SELECTION.COMICS;
			ButtonConfirm();
        }
        else if (ScriptMenuGame.instance.GetNewMap())
        {
            ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(false);
			
			selection = (int)SELECTION.MAP;
			ButtonConfirm();
        }

		// The immediate path calls MenuMainShown at once; otherwise it runs as a one-off delegate
		// when the slide-in ends.
		if (ScriptMenuGame.instance.GetShowCutsceneComic() ||
			ScriptMenuGame.instance.GetShowArtBook() ||
			ScriptMenuGame.instance.GetNewEvidence() != ScriptEvidence.EVIDENCE.TOTAL ||
			ScriptMenuGame.instance.GetNewComic() != ScriptComic.COMIC.TOTAL ||
			ScriptMenuGame.instance.GetNewMap())
        {
            panelManager.BringInImmediate("MenuGameMain", UIPanelManager.MENU_DIRECTION.LEFT);
			MenuMainShown(panelManager.CurrentPanel, null);
        }
        else
        {
            panelManager.BringIn("MenuGameMain", UIPanelManager.MENU_DIRECTION.LEFT);
            panelManager.CurrentPanel.AddTempTransitionDelegate(this.MenuMainShown);
        }
    }
	
	/// <summary>
	/// Hides the game camera and lets Update start reading input.
	/// </summary>
	private void MenuMainShown(UIPanelBase panelDialog, EZTransition transition)
	{
		ManagerGame.instance.gameCamera.gameObject.SetActiveRecursively(false);
        initialised = true;
	}
	
	// Update is called once per frame
	void Update()
	{	
        if (initialised)
        {
            UpdateState();
        }
	}
	
	private void HighlightButton()
	{
		// Moves the selector onto the selected button; skipped if either is missing.
		UIButton highlighted = buttons[(int)selection];
		if (selector && highlighted)
		{
			selector.transform.position = highlighted.transform.position;
		}
	}
	
	public void ButtonOptions()
	{
		SelectButton(SELECTION.OPTIONS);
	}

	public void ButtonButtons()
	{
		SelectButton(SELECTION.BUTTONS);
	}

	public void ButtonMap()
	{
		SelectButton(SELECTION.MAP);
	}
	
	public void ButtonEvidence()
	{
		SelectButton(SELECTION.EVIDENCE);
	}

	public void ButtonComics()
	{
		SelectButton(SELECTION.COMICS);
	}

	public void ButtonProfile()
	{
		SelectButton(SELECTION.PROFILE);
	}
	
	/// <summary>
	/// Uses the evidence slot, which ButtonConfirm turns into the purchase page in demo builds.
	/// </summary>
	public void ButtonBuy()
	{
		SelectButton(SELECTION.EVIDENCE);
	}
	
	/// <summary>
	/// A click on the already selected button confirms it; a click on another only moves the
	/// selection, so opening from elsewhere takes two clicks.
	/// </summary>
	private void SelectButton(SELECTION select)
	{
		if (selection == (int)select)
		{
			ButtonConfirm();
		}
		else
		{
			ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
			
			selection = (int)select;
			HighlightButton();
			
			UpdateStatusText();
		}
	}

    public void ButtonConfirm()
    {
        // Disabled buttons do nothing, except the demo evidence slot, which is disabled but still
        // opens the purchase page.
        if (!buttons[selection].controlIsEnabled)
        {
            if (!ScriptMain.IsDemo() || selection != (int)SELECTION.EVIDENCE)
            {
                return;
            }
        }
		
        if (!ScriptMenuGame.instance.GetShowCutsceneComic())
		{
			ScriptMain.instance.managerAudio.PlayAudio ("sfx_screen_in");
		}
	
        // The selector stays visible in the demo buy case because no sub window opens;
        // SubPanelHidden shows it again otherwise.
        if (!ScriptMain.IsDemo() || selection != (int)SELECTION.EVIDENCE)
		{
			selector.SetActiveRecursively(false);
		}
		
        switch (currentState)
        {
            case STATE.MAIN:
                switch ((SELECTION)(selection))
                {
                    // Options already lives in the scene, so it skips loading and goes straight to
                    // SUBWINDOW; profile quits the game.
                    case SELECTION.OPTIONS:
                        Debug.Log("Options Menu");
                        subWindow = scriptOptions;
                        ChangeState(STATE.SUBWINDOW);
                        break;
                    case SELECTION.BUTTONS:
                        Debug.Log("Buttons Menu");
                        subWindow = scriptAchievements;
                        ChangeState(STATE.LOAD_SUBWINDOW);
                        break;
                    case SELECTION.MAP:
                        Debug.Log("Map Menu");
                        subWindow = scriptMap;
                        ChangeState(STATE.LOAD_SUBWINDOW);
                        break;
                    case SELECTION.EVIDENCE:
						if (ScriptMain.IsDemo())
						{
							Debug.Log("Buy Menu");
							Application.OpenURL(ScriptMain.BuyURL());
						}
						else
						{
	                        Debug.Log("Evidence Menu");
	                        subWindow = scriptEvidence;
	                        ChangeState(STATE.LOAD_SUBWINDOW);
						}
                        break;
                    case SELECTION.COMICS:
                        Debug.Log("Comics Menu");
                        subWindow = scriptComics;
                        ChangeState(STATE.LOAD_SUBWINDOW);
                        break;
                    case SELECTION.PROFILE:
                        Debug.Log("Profile Menu");
                        ScriptMenuGame.instance.QuitGame();
                        break;
                    default:
                        break;
                }
                break;
            // Confirm does nothing outside MAIN.
            case STATE.SUBWINDOW:
                break;
			case STATE.LOAD_SUBWINDOW:
				break;
			case STATE.UNLOAD_SUBWINDOW:	
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// In MAIN, back leaves the whole menu; in SUBWINDOW it starts unloading unless the sub window
    /// blocks input, as the evidence window does while an image loads. Ignored while loading or
    /// unloading.
    /// </summary>
    public void ButtonCancel()
    {
        switch (currentState)
        {
            case STATE.MAIN:
                ScriptMenuGame.instance.BackMenuMain();
                break;
            case STATE.SUBWINDOW:
                if (!subWindow.blockInput)
                {
                    ChangeState(STATE.UNLOAD_SUBWINDOW);
                }
                break;
			case STATE.LOAD_SUBWINDOW:
				break;
			case STATE.UNLOAD_SUBWINDOW:	
				break;
            default:
                break;
        }
    }

    private void UpdateStatusText()
    {
        // Disabled buttons show a generic message, with the same demo evidence exception as
        // ButtonConfirm.
        if (!buttons[selection].controlIsEnabled)
        {
            if (!ScriptMain.IsDemo() || selection != (int)SELECTION.EVIDENCE)
            {
                statusText.Text = ScriptMain.instance.GetString("option_disabled");
                return;
            }
        }

        switch ((SELECTION)(selection))
        {
            case SELECTION.OPTIONS:
                statusText.Text = ScriptMain.instance.GetString("options");
                break;
            case SELECTION.BUTTONS:
                statusText.Text = ScriptMain.instance.GetString("buttons");
                break;
            case SELECTION.MAP:
                statusText.Text = ScriptMain.instance.GetString("map");
                break;
            case SELECTION.EVIDENCE:
				if (ScriptMain.IsDemo())
				{
					statusText.Text = ScriptMain.instance.GetString("buygame");
				}
				else
				{
                	statusText.Text = ScriptMain.instance.GetString("evidence");
				}
                break;
            case SELECTION.COMICS:
                statusText.Text = ScriptMain.instance.GetString("comics");
                break;
            case SELECTION.PROFILE:
                statusText.Text = ScriptMain.instance.GetString("profile");
                break;
            default:
                break;
        }
    }
	
    /// <summary>
    /// lastState is captured before dispatch, so after a ChangeState each handler's first-frame
    /// branch runs once, on the next frame.
    /// </summary>
    private void UpdateState()
    {
        STATE oldState = currentState;

        switch (currentState)
        {
            case STATE.MAIN:
                UpdateStateMain();
                break;
            case STATE.SUBWINDOW:
                UpdateStateSubwindow();
                break;
			case STATE.LOAD_SUBWINDOW:
				UpdateStateLoadSubwindow();
				break;
			case STATE.UNLOAD_SUBWINDOW:
				UpdateStateUnloadSubwindow();
				break;
            default:
                break;

        }

        lastState = oldState;
    }
	
    private void ChangeState(STATE newState)
    {
        currentState = newState;
    }
	
	private void UpdateStateMain()
	{
		if (lastState != STATE.MAIN)
		{
		}
		else
		{
			// Back is handled before confirm, and navigation moves the selection last, so a
			// confirm in the same frame acts on the old index.
			bool back = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK, true);
			bool confirm = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true);
			int newSelection = ScriptMain.instance.inputGame.GetSelection(selection, selectionRows, selectionCols);

            if (back)
            {
                ButtonCancel();
            }
			
			if (confirm)
			{
				ButtonConfirm();
			}
			
			if (selection != newSelection)
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");

				selection = newSelection;
				HighlightButton();
				UpdateStatusText();
			}
		}
	}
	
	/// <summary>
	/// The first frame in SUBWINDOW shows the window through subMenuManager; later frames only
	/// watch for back.
	/// </summary>
	private void UpdateStateSubwindow()
	{
		if (lastState != STATE.SUBWINDOW)
		{
			subWindow.ShowWindow(subMenuManager);
		}
		else
		{
           bool back = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK, true);
           if (back)
           {
               ButtonCancel();
           }
		}
	}
	
	/// <summary>
	/// The first frame starts the load; later frames wait for subwindowLoaded and then switch to
	/// SUBWINDOW, which shows the window one frame later.
	/// </summary>
	private void UpdateStateLoadSubwindow()
	{
		if (lastState != STATE.LOAD_SUBWINDOW)
		{
			StartCoroutine(LoadSubwindow((SELECTION)(selection)));
		}
		else
		{
			if (subwindowLoaded)
			{
				ChangeState(STATE.SUBWINDOW);
			}
		 }
	}
	
	/// <summary>
	/// The selection parameter hides the field of the same name.
	/// </summary>
	private IEnumerator LoadSubwindow(SELECTION selection)
	{
        // Scene suffix comes from screen height: 320 gives _1, 640 gives _3, 1536 gives _5,
        // otherwise _4. Example: the map at height 640 loads Map_3.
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

		// Cleared first so UpdateStateLoadSubwindow keeps waiting during the load.
		subwindowLoaded = false;
		
        switch (selection)
        {
            case SELECTION.OPTIONS:
                break;
            case SELECTION.BUTTONS:
                yield return Application.LoadLevelAdditiveAsync("Achievements" + resolutionString);
                break;
            case SELECTION.MAP:
                yield return Application.LoadLevelAdditiveAsync("Map" + resolutionString);
                break;
            case SELECTION.EVIDENCE:
                yield return Application.LoadLevelAdditiveAsync("Evidence" + resolutionString);
                break;
            case SELECTION.COMICS:
                yield return Application.LoadLevelAdditiveAsync("Comics" + resolutionString);				
                break;
            case SELECTION.PROFILE:
                break;
            default:
                break;
		}
		
		// Of the objects tagged AssetManagerUI, the one named after the chosen sub window is kept;
		// if several match, the last one found wins.
		GameObject[] assetManagersUI = GameObject.FindGameObjectsWithTag("AssetManagerUI");
		
		subwindowAssets = null;
		foreach (GameObject assetManager in assetManagersUI)
		{
            switch (selection)
            {
                case SELECTION.OPTIONS:
                    break;
                case SELECTION.BUTTONS:
                    if (assetManager.name == "Achievements")
                    {
						subwindowAssets = assetManager;
                    }						
                    break;
                case SELECTION.MAP:
					if (assetManager.name == "Map")
                    {
						subwindowAssets = assetManager;
                    }						
                    break;
                case SELECTION.EVIDENCE:
					if (assetManager.name == "Evidence")
                    {
						subwindowAssets = assetManager;
                    }						
					break;
                case SELECTION.COMICS:
                    if (assetManager.name == "Comics")
                    {
						subwindowAssets = assetManager;
                    }						
                    break;
                case SELECTION.PROFILE:
                    break;
                default:
                    break;
            }
        }
		
		// Moves the loaded root beside the sub window and gives it the menu camera so it renders
		// with the UI.
		if (subwindowAssets != null)
		{	
			subwindowAssets.transform.parent = subWindow.transform.parent;
			Vector3 subwindowPos = subWindow.transform.position;

            subwindowAssets.transform.position = subwindowPos;

			ScriptMenuGame.instance.AssignCameraRecursive(subwindowAssets.transform);
		}
		
		// The scene's BackButton is pointed at this script so its click is handled here.
		Transform backButtonTransform = subwindowAssets.transform.FindChild("BackButton");
		if (backButtonTransform != null)
		{
			UIButton backbutton = backButtonTransform.GetComponent<UIButton>();
			backbutton.scriptWithMethodToInvoke = this;
		}
		
		subwindowLoaded = true;

		yield return false;
	}
	
	/// <summary>
	/// The first frame stops the sub window and dismisses its panel; the state stays
	/// UNLOAD_SUBWINDOW until SubPanelHidden, which runs at once for a forced visit or after the
	/// slide-out otherwise.
	/// </summary>
	private void UpdateStateUnloadSubwindow()
	{
		if (lastState != STATE.UNLOAD_SUBWINDOW)
		{
	        if (!ScriptMenuGame.instance.GetShowCutsceneComic())
			{
				ScriptMain.instance.managerAudio.PlayAudio ("sfx_screen_out");
			}
			
			subWindow.StopWindow();
			UIPanelBase panelDialog = subMenuManager.CurrentPanel;

            if (ScriptMenuGame.instance.GetShowCutsceneComic() || 
            	ScriptMenuGame.instance.GetMapChangeLevel() ||
				ScriptMenuGame.instance.GetShowArtBook() ||
				ScriptMenuGame.instance.GetNewEvidence() != ScriptEvidence.EVIDENCE.TOTAL ||
				ScriptMenuGame.instance.GetNewComic() != ScriptComic.COMIC.TOTAL ||
				ScriptMenuGame.instance.GetNewMap())
            {
                subMenuManager.DismissImmediate(UIPanelManager.MENU_DIRECTION.RIGHT);
				SubPanelHidden(panelDialog, null);
            }
            else
            {
                subMenuManager.Dismiss(UIPanelManager.MENU_DIRECTION.RIGHT);
                panelDialog.AddTempTransitionDelegate(this.SubPanelHidden);
            }
		}
	}
	
	/// <summary>
	/// Destroys the loaded scene root and releases assets it left unreferenced.
	/// </summary>
	private void UnloadSubwindow()
	{
		if (subwindowAssets != null)
		{			
			DestroyImmediate(subwindowAssets);
			
			Resources.UnloadUnusedAssets();
			subwindowAssets = null;
		}
	}
	
	/// <summary>
	/// Returns to MAIN, destroys the loaded scene and shows the selector again; when pending
	/// content or a map level change caused the visit, the whole menu closes through BackMenuMain.
	/// </summary>
	private void SubPanelHidden(UIPanelBase panelDialog, EZTransition transition)
	{
		subWindow.HideWindow();
		ChangeState(STATE.MAIN);
		
		UnloadSubwindow();
		
		selector.SetActiveRecursively(true);

        if (ScriptMenuGame.instance.GetShowCutsceneComic() || 
			ScriptMenuGame.instance.GetMapChangeLevel() ||
			ScriptMenuGame.instance.GetShowArtBook() ||
			ScriptMenuGame.instance.GetNewEvidence() != ScriptEvidence.EVIDENCE.TOTAL ||
			ScriptMenuGame.instance.GetNewComic() != ScriptComic.COMIC.TOTAL ||
			ScriptMenuGame.instance.GetNewMap())
		{
			ScriptMenuGame.instance.BackMenuMain();
		}
	}
	
	public bool ComicShown()
	{
		// Reports true when no comics window is set.
		if (scriptComics != null)
		{
			return scriptComics.WindowShown();
		}
		else
		{
			return true;
		}
	}
}
