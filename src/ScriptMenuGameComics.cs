/*
 * Shows a page viewer for owned comics or for art book pages. DelayInit puts the indices of owned
 * items into comicList and picks a starting page, either a cutscene comic or a new comic. It then
 * slides the panel in and switches to LOADING. Entering LOADING starts the LoadComic coroutine,
 * which loads the page scene additively at the screen-size variant, finds the object tagged
 * ComicPage, places it in a scroll list item and sets comicLoaded. Update then moves to MAIN,
 * which handles flipping between pages, vertical scrolling, hiding and showing controls, and the
 * transition animation of a cutscene comic. HideWindow destroys the loaded page.
 */
using UnityEngine;
using System.Collections;

public class ScriptMenuGameComics : ScriptUIWindow
{
	private enum STATE
	{
		INACTIVE,
		LOADING,
		MAIN,
		
		NONE
	};
	
	/// <summary>
	/// StopWindow sets this back to COMICBOOK, so the art book must be chosen again before each
	/// ShowWindow.
	/// </summary>
	public enum TYPE
	{
		COMICBOOK,
		ARTBOOK
	};
	
	public 	TYPE 			type					= TYPE.COMICBOOK;
	
	public	UIButton		buttonLeft				= null;
	public	UIButton		buttonRight				= null;
	public	UIButton		buttonUp				= null;
	public	UIButton		buttonDown				= null;
	
	public	SpriteManager	spriteManagerUI			= null;
	private GameObject		infoPanel				= null;
	
	private SpriteText		statusTextBody			= null;
	private SpriteText		statusTextTitle			= null;
	public	SpriteTextExt	textStatus				= null;
	
	/// <summary>
	/// Position in comicList, not a comic id; comicList[selection] + 1 is the 1-based number used
	/// in scene names and text keys.
	/// </summary>
	private int				selection				= 0;
	
	private STATE			currentState			= STATE.INACTIVE;
	private STATE			lastState				= STATE.NONE;
	
	/// <summary>
	/// Number of filled entries at the front of comicList; the slots after it stay 0.
	/// </summary>
	private int				comicCount				= 0;
	private int[]			comicList				= null;
	/// <summary>
	/// Stays false while LoadComic runs; the LOADING state waits on it, and while it is false
	/// HighlightButton disables every arrow.
	/// </summary>
	private bool			comicLoaded				= false;
	
	/// <summary>
	/// Scroll fraction per second: holding down for 0.5 s at 1.0 moves ScrollPosition by 0.5, half
	/// of the range from 0 to 1.
	/// </summary>
	private float 			scrollSpeed				= 1.0f;
	
	private bool			hideControls			= false;
	private ComicPage		comicPage				= null;
	private UIScrollList	scrollList				= null;
	
	/// <summary>
	/// Text objects that were active on the first HideControls call, so ShowControls turns on
	/// exactly those; cleared in HideWindow so the next use scans again.
	/// </summary>
	private ArrayList		activeText				= null;
	
	/// <summary>
	/// Stays false until the first MAIN frame after ShowWindow, and WindowShown reports it.
	/// </summary>
	private bool			windowShown				= false;
	
	
	//-------------------------------------------------------------------------
	// LIFECYCLE
	//-------------------------------------------------------------------------
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	private void Start ()
	{	
		
	}
	
	public override void ShowWindow(UIPanelManager panelManager)
	{
		windowShown = false;
		StartCoroutine(DelayInit(panelManager));
	}
	
	public override void StopWindow()
	{
		ChangeState(STATE.INACTIVE);
		type = TYPE.COMICBOOK;
	}
	
	public override void HideWindow()
	{
		if (comicLoaded)
		{
			// Passing true also frees unused assets once the window goes away.
			UnloadComic(true);
		}
		
		activeText = null;
		windowShown = false;
	}
	
	public override bool WindowShown()
	{
		return windowShown;
	}
	
	IEnumerator DelayInit(UIPanelManager panelManager)
	{
		yield return true;
		
		SetupScreen();
		HighlightButton();
		
		comicCount = 0;
		
		if (type == TYPE.COMICBOOK)
		{
			int maxComics = 14;
			comicList = new int[maxComics];
			
			ScriptComic.COMIC newComic = ScriptMenuGame.instance.GetNewComic();
			bool showCutsceneComic = ScriptMenuGame.instance.GetShowCutsceneComic();
			ScriptComic.COMIC cutsceneComic = ScriptMenuGame.instance.GetCutsceneComic();
			
			for (int i = 0; i < maxComics; i++)
			{
				if ( ScriptComic.HasComic( (ScriptComic.COMIC)i ) != ScriptComic.COMIC_STATE.NONE )
				{
					// selection becomes the item's position in the compacted list: owning comics
					// 0, 2 and 5 with new comic 5 gives selection 2.
					if (showCutsceneComic && (ScriptComic.COMIC)i == cutsceneComic)
					{
						selection = comicCount;
					}
					else if ((ScriptComic.COMIC)i == newComic)
					{
						selection = comicCount;
					}
						
					comicList[comicCount] = i;
					comicCount++;
				}
			}
		}
		else
		{
			int maxComics = 25;
			comicList = new int[maxComics];
			
			for (int i = 0; i < maxComics; i++)
			{
				// Art pages get no preselection, so selection keeps its earlier value and is
				// clamped below.
				if ( ScriptArtPage.HasArtPage( (ScriptArtPage.ART_PAGE)i ) == true )
				{
					comicList[comicCount++] = i;
				}
			}
		}
		
		if (selection >= comicCount)
		{
			// This clamps to the last filled slot, and to 0 when the list is empty.
			selection = Mathf.Max(0, comicCount - 1);
		}
		
		// when showing a cutscene comic or a newly added comic, open directly to it
		if ( ScriptMenuGame.instance.GetShowCutsceneComic() || ScriptMenuGame.instance.GetNewComic() != ScriptComic.COMIC.TOTAL )
		{
			panelManager.BringInImmediate( "PanelComics", UIPanelManager.MENU_DIRECTION.RIGHT );
		}
		else
		{
			panelManager.BringIn( "PanelComics", UIPanelManager.MENU_DIRECTION.RIGHT );
		}
		
		ShowControls();
		
		// From here LOADING loads the page at selection.
		ChangeState( STATE.LOADING );
	}
	
	private void Update ()
	{
		UpdateState();
	}
	
	/// <summary>
	/// Added as an input delegate on the page's list item, so the arrow states follow the page
	/// while it is dragged.
	/// </summary>
	public void ScreenScrolled( ref POINTER_INFO ptr )
	{
		HighlightButton();
	}
	
	private void HighlightButton()
	{
		if (!comicLoaded)
		{
			buttonLeft.controlIsEnabled = false;
			buttonRight.controlIsEnabled = false;
			buttonUp.controlIsEnabled = false;
			buttonDown.controlIsEnabled = false;
			
			return;
		}
		
		// A cutscene comic shows only one page, so the left and right arrows are turned off
		// entirely.
		if (ScriptMenuGame.instance.GetShowCutsceneComic())
		{
			buttonLeft.gameObject.SetActiveRecursively(false);
			buttonRight.gameObject.SetActiveRecursively(false);
		}
		else
		{
			buttonLeft.gameObject.SetActiveRecursively(true);
			buttonRight.gameObject.SetActiveRecursively(true);
			
			// Checks run in order: with fewer than 2 pages both are off; on the last page only
			// left is on; on the first page only right is on. For comicCount 3 and selection 2,
			// right is off.
			if (comicCount < 2)
			{
				buttonLeft.controlIsEnabled = false;
				buttonRight.controlIsEnabled = false;
			}
			else if (selection + 1 == comicCount)
			{
				buttonRight.controlIsEnabled = false;
				buttonLeft.controlIsEnabled = true;
	    	}
			else if (selection == 0)
			{
				buttonRight.controlIsEnabled = true;
				buttonLeft.controlIsEnabled = false;
			}
			else
			{
				buttonLeft.controlIsEnabled = true;
				buttonRight.controlIsEnabled = true;
			}
		}
		
		if (comicPage != null &&
			scrollList != null &&
			!comicPage.singleScreen)
		{
			// Only pages taller than one screen scroll: down stays on until ScrollPosition reaches
			// 1, up until it drops to 0.
			buttonDown.controlIsEnabled = scrollList.ScrollPosition < 1.0f;
			buttonUp.controlIsEnabled = scrollList.ScrollPosition > 0.0f;
		}
		else
		{
			buttonUp.controlIsEnabled = false;
			buttonDown.controlIsEnabled = false;
		}
	}
	
	public void ButtonConfirm()
	{
		ButtonHideShow();
	}
	
	public void ButtonCancel()
	{
	}
	
	public void ButtonRight()
	{
		// At the last page selection stays put, but the sound still plays and the same page loads
		// again; ButtonLeft behaves the same way at page 0.
		if (selection + 1 < comicCount)
		{
			selection++;
		}
		
		ScriptMain.instance.managerAudio.PlayAudio("sfx_page_flip_forward");
		ChangeState(STATE.LOADING);
	}
	
	public void ButtonLeft()
	{
		if (selection > 0)
		{
			selection--;
		}
		
		ScriptMain.instance.managerAudio.PlayAudio("sfx_page_flip_back");
		ChangeState(STATE.LOADING);
	}
	
	public void ButtonUp()
	{
		if (comicPage != null &&
			scrollList != null)
		{
			// Called once per frame while held, so the step is scaled by the frame time and
			// clamped at 0.
			scrollList.ScrollPosition = Mathf.Max(0.0f, scrollList.ScrollPosition - (scrollSpeed * Time.deltaTime));
		}
		
		HighlightButton();
	}
	
	public void ButtonDown()
	{
		if (comicPage != null)
		{
			// Clamped at 1, the bottom of the page.
			scrollList.ScrollPosition = Mathf.Min(1.0f, scrollList.ScrollPosition + (scrollSpeed * Time.deltaTime));
		}
		
		HighlightButton();
	}
	
	public void ButtonHideShow()
	{
		if (hideControls)
		{
			ShowControls();
		}
		else
		{
			HideControls();
		}
	}
	
	public void HideControls()
	{
		hideControls = true;
		
		if (spriteManagerUI)
		{
			// The scan runs only once per window showing, so text turned off by an earlier hide is
			// not captured as inactive later.
			if (activeText == null)
			{
				activeText = new ArrayList();
				
				SpriteText[] textOLD = transform.parent.transform.GetComponentsInChildren<SpriteText>();
				SpriteTextExt[] text = transform.parent.transform.GetComponentsInChildren<SpriteTextExt>();
				
				foreach (SpriteText c in textOLD)
				{
					if (c.gameObject.active)
					{
						activeText.Add(c.gameObject);
					}
				}
				
				foreach (SpriteTextExt c in text)
				{
					if (c.gameObject.active)
					{
						activeText.Add(c.gameObject);
					}
				}
			}
			
			if (activeText != null)
			{
				for (int i = 0; i < activeText.Count; i++)
				{
					((GameObject)activeText[i]).SetActiveRecursively(false);
				}
			}
			
			// Controls are hidden only when spriteManagerUI is set, but hideControls is set to
			// true either way.
			spriteManagerUI.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void ShowControls()
	{
		hideControls = false;
		
		if (spriteManagerUI)
		{
			if (activeText != null)
			{
				for (int i = 0; i < activeText.Count; i++)
				{
					((GameObject)activeText[i]).SetActiveRecursively(true);
				}
			}
			
			spriteManagerUI.gameObject.SetActiveRecursively(true);
		}
	}
	
	private void UpdateStatusText()
	{
		if (ScriptMain.instance)
		{
			if (textStatus != null)
			{
				if (!comicLoaded)
				{
					// comicLoaded is read here before the new load starts, so while a page changes
					// this can still show "blank".
					textStatus.Text = "loading_comic";
				}
				else
				{
					if (comicCount == 0)
					{
						textStatus.Text = "no_comics";
					}
					else
					{
						textStatus.Text = "blank";
					}
				}
			}
			
			if (type == TYPE.ARTBOOK)
			{
				// Example: comicList[selection] of 4 gives "artbook_title_05" and
				// "artbook_body_05".
				string titleKey = string.Format("artbook_title_{0:00}", comicList[selection] + 1);
				string bodyKey = string.Format("artbook_body_{0:00}", comicList[selection] + 1);
				
				if (statusTextTitle)
				{
					statusTextTitle.Text = ScriptMain.instance.GetString(titleKey);
				}
				
				if (statusTextBody)
				{
					statusTextBody.Text = ScriptMain.instance.GetString(bodyKey);
				}
			}
		}
	}
	
	void UpdateState()
	{
		STATE oldState = currentState;
		
		switch( currentState )
		{
		case STATE.LOADING:
			UpdateStateLoading();
			break;
		case STATE.MAIN:
			UpdateStateMain();
			break;
		}
		
		// lastState stores the state at the start of this update, so LOADING and MAIN can detect
		// the frame they were entered.
		lastState = oldState;
	}
	
	void ChangeState( STATE newState )
	{
		currentState = newState;
	}
	
	void UpdateStateMain()
	{
		if (lastState != STATE.MAIN)
		{
			// Runs once per entry into MAIN. For a cutscene comic with a transition clip it hides
			// the controls and plays the clip on the page's camera, adding an Animation component
			// when there is none.
			windowShown = true;
			
			if (ScriptMenuGame.instance.GetShowCutsceneComic())
			{
				ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(true);
				
				Camera camera = comicPage.comicCamera;
				
				if (comicPage && comicPage.animTransition != null)
				{
					HideControls();
					
					if (camera.animation == null)
					{
						camera.gameObject.AddComponent("Animation");
						camera.animation.playAutomatically = false;
					}
					
					camera.animation.AddClip(comicPage.animTransition, comicPage.animTransition.name);
					camera.animation.Play(comicPage.animTransition.name);
				}
			}
			else if ( ScriptMenuGame.instance.GetCutsceneComic() != ScriptComic.COMIC.TOTAL )
			{
				ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(true);
			}
			else if ( ScriptMenuGame.instance.GetShowArtBook() )
			{
				ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(true);
			}
			
			UpdateStatusText();
			HighlightButton();
		}
		else if (ScriptMenuGame.instance.GetShowCutsceneComic() &&
				 comicPage != null &&
				 comicPage.animTransition != null)
		{
			// When the transition clip finishes, the viewer closes through the main menu's cancel.
			if (!comicPage.comicCamera.animation.isPlaying)
			{
				ScriptMenuGameMain.instance.ButtonCancel();
			}
		}
		else
		{
			// The helper gets 1 and comicCount as the grid size, so pages are stepped as a single
			// row of comicCount entries.
			int newSelection = ScriptMain.instance.inputGame.GetSelection(selection, 1, comicCount, false);
			
			bool bActivate = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true);
			bool bUp = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.SELECT_UP);
			bool bDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.SELECT_DOWN);
			float selectY = ScriptMain.instance.inputGame.GetAxis(InputGame.INPUT_TYPE.SELECT_VERTICAL) + ScriptMain.instance.inputGame.GetAxis(InputGame.INPUT_TYPE.SELECT_VERTICAL_ALT);
			 
			// The two vertical axes are added together; a sum of 1 or more counts as up and -1 or
			// less as down. Up wins when both button flags are set.
			if (selectY >= 1.0f)
			{
				bUp = true;
			}
			else if (selectY <= -1.0f)
			{
				bDown = true;
			}
			
			if (bUp)
			{
				ButtonUp();
			}
			else if (bDown)
			{
				ButtonDown();
			}
			
			// Page changes are ignored during a cutscene comic; otherwise a new page reloads
			// through LOADING.
			if (!ScriptMenuGame.instance.GetShowCutsceneComic() && selection != newSelection )
			{
				selection = newSelection;
				ChangeState(STATE.LOADING);
			}
			
			if (bActivate)
			{
				ButtonConfirm();
			}
		}
	}
	
	void UpdateStateLoading()
	{
		// On entry: destroy the old page, update the status, start the load, then refresh the
		// arrows. StartCoroutine runs LoadComic up to its first yield, which clears comicLoaded,
		// so HighlightButton here disables every arrow.
		if (lastState != STATE.LOADING)
		{
			UnloadComic(false);
			UpdateStatusText();
			
			StartCoroutine( LoadComic( comicList[selection] + 1 ) );
			HighlightButton();
		}
		else if (comicLoaded)
		{
			// Later frames wait until the coroutine sets comicLoaded, then switch to MAIN.
			ChangeState(STATE.MAIN);
		}
	}
	
	IEnumerator LoadComic(int comicNum)
	{
		blockInput = true;
		
		comicLoaded = false;
		AsyncOperation async;
		
		if (type == TYPE.COMICBOOK)
		{
			// comicNum is 1-based, so 1 is subtracted to get back the enum value; a comic owned
			// only in PIECES loads the "_Pieces" scene.
			string pieces = ScriptComic.HasComic( (ScriptComic.COMIC)(comicNum - 1) ) == ScriptComic.COMIC_STATE.PIECES ? "_Pieces" : string.Empty;
			
			// The scene prefix follows screen height: 320 gives "_1_", 640 gives "_3_", 1536 gives
			// "_5_", and any other height gives "_4_". Comic 3 in pieces at 640 loads
			// "Comic_3_3_Pieces".
			if (UIManager.SCREEN_HEIGHT == 320)
			{
				async = Application.LoadLevelAdditiveAsync("Comic_1_" + comicNum + pieces);
			}
			else if (UIManager.SCREEN_HEIGHT == 640)
			{
				async = Application.LoadLevelAdditiveAsync("Comic_3_" + comicNum + pieces);
			}
			else if (UIManager.SCREEN_HEIGHT == 1536)
			{
				async = Application.LoadLevelAdditiveAsync("Comic_5_" + comicNum + pieces);
			}
			else
			{
				async = Application.LoadLevelAdditiveAsync("Comic_4_" + comicNum + pieces);
			}
			
			yield return async;
		}
		else
		{
			if (UIManager.SCREEN_HEIGHT == 320)
			{
				async = Application.LoadLevelAdditiveAsync("ArtPage_1_" + comicNum);
			}
			else if (UIManager.SCREEN_HEIGHT == 640)
			{
				async = Application.LoadLevelAdditiveAsync("ArtPage_3_" + comicNum);
			}
			else if (UIManager.SCREEN_HEIGHT == 1536)
			{
				async = Application.LoadLevelAdditiveAsync("ArtPage_5_" + comicNum);
			}
			else
			{
				async = Application.LoadLevelAdditiveAsync("ArtPage_4_" + comicNum);
			}
			
			yield return async;
		}
		
		// The first object tagged ComicPage that has a ComicPage component becomes the current
		// page.
		GameObject[] comics = GameObject.FindGameObjectsWithTag("ComicPage");
		
		foreach (GameObject comic in comics)
		{
			comicPage = comic.GetComponent<ComicPage>();
			
			if (comicPage != null)
			{
				break;
			}
		}
		
		// A cutscene comic with a transition clip is left where it loaded for the camera
		// animation; every other page is moved into the scroll list.
		if (!ScriptMenuGame.instance.GetShowCutsceneComic() ||
			comicPage.animTransition == null)
		{
			comicPage.transform.parent = transform.parent;
			Vector3 comicPos = transform.position;
			// Places the page one unit lower in z than this window.
			comicPos.z--;
			comicPage.transform.position = comicPos;
			comicPage.SetCamera(ScriptMenuGame.instance.UICamera);
			comicPage.SetupPosition();
			
			Transform comicScrollListTransform = transform.parent.transform.FindChild("Comics/ComicScrollList");
			Transform comicListItemTransform = transform.parent.transform.FindChild("Comics/ComicListItem");
			
			UIListItem comicListItem = null;
			
			if (comicScrollListTransform)
			{
				scrollList = comicScrollListTransform.GetComponent<UIScrollList>();
				
				if (scrollList)
				{
					scrollList.scriptWithMethodToInvoke = this;
					scrollList.methodToInvokeOnSelect	= "SelectList";
				}
			}
			
			if (comicListItemTransform)
			{
				comicListItem = comicListItemTransform.GetComponent<UIListItem>();
			}
			
			if (scrollList && comicListItem)
			{
				// The template item is sized to the page and cloned into the list, and the page is
				// parented under the clone. The template is then set back to zero size.
				comicListItem.SetSize(comicPage.GetComicWidth(), comicPage.GetComicHeight());
				
				UIListItem newItem =  (UIListItem)scrollList.CreateItem(comicListItem.gameObject);
				comicPage.transform.parent = newItem.transform;
				newItem.AddInputDelegate(ScreenScrolled);
				
				comicListItem.SetSize(0, 0);
			}
			
			ScriptMain.instance.managerAudio.PlaySFX( "sfx_paper_join" );
		}
		
		Resources.UnloadUnusedAssets();
		
		// Setting this is what lets UpdateStateLoading move on to MAIN.
		comicLoaded = true;
		blockInput = false;
	}
	
	void UnloadComic(bool unloadAssets)
	{
		GameObject[] comics = GameObject.FindGameObjectsWithTag("ComicPage");
		
		if (scrollList)
		{
			// Each load adds at most one list item, so item 0 is the current page's container.
			scrollList.RemoveItem( 0, true );
		}
		
		foreach (GameObject comic in comics)
		{
			DestroyImmediate(comic);
		}
		
		if (unloadAssets)
		{
			Resources.UnloadUnusedAssets();
		}
		
		// With comicPage null, HighlightButton turns off the up and down arrows until the next
		// page loads.
		comicPage = null;
	}
	
	/// <summary>
	/// Finds the UI objects by path under the parent. Only the handler object of each arrow is set
	/// here, so the method names come from the scene. Art books hide the up and down arrows, and
	/// comic books hide the info panel.
	/// </summary>
	private void SetupScreen()
	{
		Transform tempObject = transform.parent.transform.FindChild("Comics/TextUI_Loading");
		Transform tempObject2 = transform.parent.transform.FindChild("Comics/SpriteManagerUI");
		Transform tempObjectUp = transform.parent.transform.FindChild("Comics/ButtonArrowUp");
		Transform tempObjectDown = transform.parent.transform.FindChild("Comics/ButtonArrowDown");
		Transform tempObjectLeft = transform.parent.transform.FindChild("Comics/ButtonArrowLeft");
		Transform tempObjectRight = transform.parent.transform.FindChild("Comics/ButtonArrowRight");
		
		Transform tempObject3 = transform.parent.transform.FindChild("Comics/InfoPanel");
		Transform tempText = transform.parent.transform.FindChild("Comics/InfoPanel/Text_Body");
		Transform tempText2 = transform.parent.transform.FindChild("Comics/InfoPanel/Text_Title");
		
		if (tempObject != null)
		{
			textStatus = tempObject.gameObject.GetComponent<SpriteTextExt>();
		}
		
		if (tempObject2 != null)
		{
			spriteManagerUI = tempObject2.gameObject.GetComponent<SpriteManager>();
		}
		
		if (tempObjectUp != null)
		{
			buttonUp = tempObjectUp.gameObject.GetComponent<UIButton>();
			buttonUp.scriptWithMethodToInvoke = this;
			
			if (type == TYPE.ARTBOOK)
			{
				buttonUp.gameObject.SetActiveRecursively(false);
			}
		}
		
		if (tempObjectDown != null)
		{
			buttonDown = tempObjectDown.gameObject.GetComponent<UIButton>();
			buttonDown.scriptWithMethodToInvoke = this;
			
			if (type == TYPE.ARTBOOK)
			{
				buttonDown.gameObject.SetActiveRecursively(false);
			}
		}
		
		if (tempObjectLeft != null)
		{
			buttonLeft = tempObjectLeft.gameObject.GetComponent<UIButton>();
			buttonLeft.scriptWithMethodToInvoke = this;
		}
		
		if (tempObjectRight != null)
		{
			buttonRight = tempObjectRight.gameObject.GetComponent<UIButton>();
			buttonRight.scriptWithMethodToInvoke = this;
		}
		
		if (tempText != null)
		{
			statusTextBody = tempText.GetComponent<SpriteText>();
		}
		
		if (tempText2 != null)
		{
			statusTextTitle	= tempText2.GetComponent<SpriteText>();
		}
		
		if (tempObject3 != null)
		{
			infoPanel = tempObject3.gameObject;
			
			if (type == TYPE.COMICBOOK)
			{
				infoPanel.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Registered as the scroll list's select callback in LoadComic: tapping the page toggles the
	/// controls, except during a cutscene comic.
	/// </summary>
	public void SelectList()
	{
		if ( !ScriptMenuGame.instance.GetShowCutsceneComic() )
		{
			ButtonHideShow();
		}
	}
}
