using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Map pause screen; only unlocked markers take input, and pressing the selected marker again
/// travels to it.
/// </summary>
public class ScriptMenuGameMap : ScriptUIWindow
{
	public GameObject selector;
	public SpriteText statusText;
	
	private enum STATE
	{
		INACTIVE = 0,
		MAIN,
		
		NONE,
	};
	
	private STATE currentState;
	private STATE lastState=STATE.NONE;
	
	private UIButton selectedButton;
	
	protected override void Awake()
	{
		base.Awake();	
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Show this window
	public override void ShowWindow(UIPanelManager panelManager)
	{
		// Trigger the map music
		ScriptMain.instance.managerAudio.PushMusic("map");
		
		// Setup is deferred one frame in DelayInit, so the marker buttons and panel exist before
		// they are looked up.
		StartCoroutine(DelayInit(panelManager));
	}
	
	public override void StopWindow()
	{
		ChangeState(STATE.INACTIVE);
		
		// Kill the music
		ScriptMain.instance.managerAudio.PopMusic();		
	}
	
	public override void HideWindow()
	{
	}
	
	// Delayed initialization
	IEnumerator DelayInit(UIPanelManager panelManager)
	{	
		// Do nothing for one frame
		yield return true;
		
		// Setup the screen
		SetupScreen();

		// Highlight the selected button
		HighlightButton();
		
		// Update the status text
		UpdateStatusText();

		// If you just got a new map, reveal it immediately
		if (ScriptMenuGame.instance.GetNewMap())
		{
			// With a new map the panel appears at once instead of sliding in, so the reveal fade
			// plays on a panel that is already visible.
			panelManager.BringInImmediate("PanelMap", UIPanelManager.MENU_DIRECTION.CENTER);		
		}
		else
		{
			panelManager.BringIn("PanelMap", UIPanelManager.MENU_DIRECTION.CENTER);
		}

		// Start main state
		ChangeState(STATE.MAIN);	
	}
	
	// Update is called once per frame
	void Update () {
		UpdateState();
	}
	
	// Highlight button
	void HighlightButton()
	{
	}
	
	// An option has been pressed
	void MapButtonPressed(ref POINTER_INFO ptr)
	{
		if (ptr.targetObj != null && ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			UIButton button = ptr.targetObj as UIButton;
			if (button != null)
			{
				// Pressing same button again = fast travel
				if (button == selectedButton)
				{
					ButtonConfirm();
				}
				// New button!
				else
				{
					selectedButton = button;
					ButtonSelected();	// highlight this new button
				}
			}
		}		
	}
	
	// Confirm Button
	public void ButtonConfirm()
	{
		// Assumes selectedButton was set in SetupScreen; if no marker matched the player's
		// position, this throws.
		InfoMapButton info = selectedButton.GetComponent<InfoMapButton>();
		
		if (info)
		{
			// Get current position name
			string markerPlayer = ManagerGame.instance.GetSceneName();
			// The player's marker is looked up from the scene name and compared with the button's
			// object name, so marker names must match those positions.
			string posPlayer = InfoMapButton.GetMarkerPosition(markerPlayer);
		
			// Get Button name
			string markerButton = selectedButton.name;
			
			// Turn off teleport tint
			ScriptMain.instance.Set("10_TintOn", "0");
			
			// Travel
			if (posPlayer != markerButton)
			{
				// Set the level/room to the details in the component
				ScriptMain.instance.SetCurrentLevel(info.lastLevelNum - 1);
				// The previous level index goes in as lastLevelNum - 1, so that field is
				// one-based.
				ScriptMain.instance.SetCurrentRoom(info.lastRoomNum);				
				
	            int nRoomNumber = info.roomNum;
	            int levelNumber = info.levelNum;
				
				// Fast travel to the location
				ObjectPlayer player = ManagerGame.instance.player;
				// A roomNum of -1 marks a marker that cannot be travelled to; pressing it only
				// turns the tint off.
				if (nRoomNumber != -1 && player != null)
				{
					// Set reset info
					ScriptMain.instance.Set("UsedMapToTravel", "1");
					
					// Resume
					ScriptMenuGame.instance.SetMapChangeLevel(true);
					// The menu is closed before the level change starts, and the flag above tells
					// the menu code this resume is due to a map change.
					ScriptMenuGameMain.instance.ButtonCancel();
					
					// Go to a new level
					player.SetMode(ObjectPlayer.MODE.CUTSCENE);
					// Level numbers are one-based here too; for example, levelNum 3 loads level
					// index 2.
					ManagerGame.instance.GotoNextLevel(levelNumber-1, nRoomNumber);
				}
			}
			// Go back to the game if this is the marker we're on
			else
			{
				// Resume
				ScriptMenuGame.instance.SetMapChangeLevel(true);
				ScriptMenuGameMain.instance.ButtonCancel();
			}
		}
	}
	
	// Cancel Button
	public void ButtonCancel()
	{
	}
	
	// Selected another button
	public void ButtonSelected()
	{
		// Play the beep noise
		ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
		
		// Move the selector
		Vector3 pos = selectedButton.transform.position;
		// Moving one unit toward the camera keeps the selector drawn in front of the button.
		pos.z-=1;
		selector.transform.position = pos;
		
		// Change status text
		UpdateStatusText();
	}
	
	// Update the status text
	void UpdateStatusText()
	{
		// Get the marker info
		InfoMapButton info = selectedButton.GetComponent<InfoMapButton>();
		// Markers without InfoMapButton leave the previous status text in place.
		if (info)
		{
			// Update text
			statusText.Text = ScriptMain.instance.GetString(info.buttonName);	
		}		
	}	
	
	/// <summary>
	/// lastState holds the state from the previous frame, so a state handler can spot its own first
	/// frame.
	/// </summary>
	void UpdateState()
	{
		// Store last state
		STATE storeLastState = currentState;
		
		switch (currentState)
		{
			case STATE.MAIN: UpdateStateMain(); break;
		}
		
		lastState = storeLastState;
	}
	
	void ChangeState(STATE newState)
	{
		// Switch it up
		currentState = newState;
	}
	
	/// <summary>
	/// The first MAIN frame is spent turning on the UI camera when a new map was picked up, and
	/// takes no input, so the press that opened the menu is not read again.
	/// </summary>
	void UpdateStateMain()
	{
		// First frame of the state
		if (lastState != STATE.MAIN)
		{
			// First pickup new map
			if (ScriptMenuGame.instance.GetNewMap())
			{
				ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(true);
			}
			
			return;
		}
		
		// Scroll through maps
		InputGame.SELECTION selection = ScriptMain.instance.inputGame.GetSelection();
		
		// Fast travel
		bool confirm = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true);
		// Confirm is handled before navigation, so on a frame with both, travel uses the marker
		// selected before the move.
		if (confirm) ButtonConfirm();	
		if (selection != InputGame.SELECTION.NONE)
		{
			// get linker
			UIButtonLinker linker = selectedButton.GetComponent<UIButtonLinker>();
			if (linker)
			{
				UIButton newButton = null;
				switch (selection)
				{
					case InputGame.SELECTION.UP: 
						// Disabled neighbours are locked markers; the selection stays put instead
						// of jumping over them.
						if (linker.up && linker.up.controlIsEnabled) newButton = linker.up; 
						break;
					case InputGame.SELECTION.DOWN: 
						if (linker.down && linker.down.controlIsEnabled) newButton = linker.down; 
						break;
					case InputGame.SELECTION.LEFT: 
						if (linker.left && linker.left.controlIsEnabled) newButton = linker.left; 
						break;
					case InputGame.SELECTION.RIGHT: 
						if (linker.right && linker.right.controlIsEnabled) newButton = linker.right; 
						break;
				
				}
				
				// Only select buttons that are enabled
				if (newButton != null)
				{
					selectedButton = newButton;
					
					// Show the new selection
					ButtonSelected();
				}
			}
		}
	}
	
	// Setup the screen
	void SetupScreen()
	{
		// Get the marker parent node
        Transform markerParent = transform.parent.transform.FindChild("Map/MapMarkers");
		Transform overlayParent = transform.parent.transform.FindChild("Map/MapOverlays");
		
		Transform statusNode = transform.parent.transform.FindChild("Map/InterfaceGeneral/TextUIDynamic_Status");
		Transform selectorNode = transform.parent.transform.FindChild("Map/LucasSprite");
		Transform selectButtonNode = transform.parent.transform.FindChild("Map/SelectButton");
		
		// Status node
		if (statusNode != null)
		{
			statusText = statusNode.GetComponent<SpriteText>();
		}
		
		// Selector node
		if (selectorNode != null)
		{
			selector = selectorNode.gameObject;
		}
		
		// Select button
		if (selectButtonNode != null)
		{
			UIButton selectButton = selectButtonNode.gameObject.GetComponent<UIButton>();
        	selectButton.scriptWithMethodToInvoke = this;
        	selectButton.methodToInvoke = "ButtonConfirm";
		}
		
		// Add delegates to the maps
		if (markerParent != null)
		{
			// Get my current position
			string position = InfoMapButton.GetMarkerPosition(ManagerGame.instance.GetSceneName());
			
			// Every child of MapMarkers must carry a UIButton, since both branches use it without
			// a null check.
			foreach (Transform child in markerParent)
			{
				UIButton button = child.GetComponent<UIButton>();
				
				// Is this unlocked?
				bool discover = false;
				// Unlocked markers get the press delegate; locked ones are disabled and hidden,
				// which also stops linker navigation onto them.
				if (InfoMapButton.MapNodeUnlocked(child.name, ref discover))
				{
					// Add a delegate
					button.AddInputDelegate(new EZInputDelegate(MapButtonPressed));
				
					// Highlight me
					if (button.name == position)
					{
						selectedButton = button;
						ButtonSelected();
					}	
				}
				else
				{
					button.controlIsEnabled = false;
					button.Hide(true);
				}
			}
		}
		
		// Show/Hide overlay nodes
		if (overlayParent != null)
		{
			foreach (Transform child in overlayParent)
			{
				// Check whether the area is unlocked
				bool discover = false;
				// Overlays cover areas; an unlocked area's overlay is faded out if just
				// discovered, otherwise turned off at once.
				bool unlocked = InfoMapButton.MapLevelUnlocked(child.name, ref discover);
				
				// Clear the overlay if the area is unlocked
				if (unlocked)
				{
					// If you just found the node, unlock it slowly
					if (discover)
					{
						StartCoroutine(RevealNewLocation(child));
					}
					// Just remove (we're on the new map)
					else
					{
						child.gameObject.SetActiveRecursively(false);	
					}
				}			
			}
		}
	}
	
	// Reveal the new location
	IEnumerator RevealNewLocation(Transform mapOverlay)
	{
		float timer = 0;
		float mod = 0.5f;
		
		// Get overlay sprite
		PackedSprite overlaySprite = mapOverlay.GetComponent<PackedSprite>();
		ScriptMain.instance.managerAudio.PlaySFX("sfx_area_unlock");
		
		// If it exist, slowly fade in
		if (overlaySprite != null)
		{
			while (timer < 2.0f)
			{
				// Alpha drops by 0.5 per second: 1 at the start, 0.5 at one second, 0 at two
				// seconds.
				overlaySprite.SetColor(new Color(1,1,1,1-(timer*mod)));
				timer += Time.deltaTime;
				
				// The overlay is left active at alpha 0 instead of deactivated.
				yield return true;
			}
			
			// Full fade now
			overlaySprite.SetColor(new Color(1,1,1,0));
		}
	}
}
