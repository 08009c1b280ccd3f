using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Options pause screen. Selection 0 is music, 1 is sound and 2 is fullscreen; HighlightButton and
/// OnMoveSlider both rely on this order.
/// </summary>
public class ScriptMenuGameOptions : ScriptUIWindow
{
	public GameObject selector;
	
	public UISlider sliderMusic;
	public UISlider sliderSound;
	public UIStateToggleBtn buttonFullscreen;
	public SpriteTextExt textFullscreen;
	
	public float sliderSpeed = 3.0f;
	
	private int selection = 0;
	
	private enum STATE
	{
		INACTIVE = 0,
		MAIN,
		
		NONE,
	};
	
	private STATE currentState;
	private STATE lastState=STATE.NONE;
	
	protected override void Awake()
	{
		base.Awake();	
		
		// Needs all three controls assigned, since HighlightButton reads them without null checks.
		HighlightButton();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Show this window
	public override void ShowWindow(UIPanelManager panelManager)
	{
		// Highlight the initial button
		HighlightButton();
		
		// Delay init
		StartCoroutine(DelayInit(panelManager));
	}
	
	public override void StopWindow()
	{
		ChangeState(STATE.INACTIVE);
	}
	
	public override void HideWindow()
	{
	}
	
	// Delayed initialization
	IEnumerator DelayInit(UIPanelManager panelManager)
	{	
		// Do nothing for one frame
		yield return true;
		
		// Open the panel
		panelManager.BringIn("PanelOptions", UIPanelManager.MENU_DIRECTION.CENTER);
		
		// Set sound volume
		if (sliderSound)
		{
			// Sliders are set from the audio manager each time the screen opens, so they match
			// volumes changed elsewhere.
			sliderSound.Value = ScriptMain.instance.managerAudio.SfxVolume;
		}
		
		// Set music volume
		if (sliderMusic)
		{
			sliderMusic.Value = ScriptMain.instance.managerAudio.MusicVolume;
		}
		
		// Set fullscreen
		if (buttonFullscreen)
		{
			buttonFullscreen.SetToggleState(Screen.fullScreen ? "Checked" : "Unchecked");
		}
		
		// Highlight the selected button
		HighlightButton();
		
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
		GameObject button = null;
		if (selection == 0) button = sliderMusic.gameObject;
		else if (selection == 1) button = sliderSound.gameObject;
		else if (selection == 2) button = buttonFullscreen.gameObject;
		
		if (selector && button)
		{
			Vector3 pos = selector.transform.position;
			// Only the height follows the control; the selector keeps its own x and z.
			pos.y = button.transform.position.y;
			selector.transform.position = pos;							
		}
	}
	
	// Confirm Button
	public void ButtonConfirm()
	{
		ScriptMenuGameMain.instance.ButtonCancel();
	}
	
	// Cancel Button
	public void ButtonCancel()
	{
	}
	
	void OnMoveSlider(float amount)
	{
		// Move music
		if (selection == 0)
		{
			sliderMusic.Value += amount;
			OnMoveSliderMusic();
		}
		// Move sfx
		else if (selection == 1)
		{
			sliderSound.Value += amount;
			OnMoveSliderSound();
		}
		// Move fullscreen
		else if (selection == 2)
		{
			// Fullscreen has no slider: holding right turns it on and holding left turns it off,
			// on every frame the key is held.
			if (amount > 0)
			{
				SetFullscreen(true);
			}
			else
			{
				SetFullscreen(false);
			}
		}
	}
	
	// Move the music slider, update volume
	public void OnMoveSliderMusic()
	{
		// A mouse drag on a slider also moves the keyboard selection to that slider.
		if (selection != 0)
		{
			selection = 0;
			HighlightButton();
		}
		
		ScriptMain.instance.managerAudio.MusicVolume = sliderMusic.Value;
	}

	// Move the sfx slider, update volume
	public void OnMoveSliderSound()
	{
		if (selection != 1)
		{
			selection = 1;
			HighlightButton();
		}
		
		ScriptMain.instance.managerAudio.SfxVolume = sliderSound.Value;
	}	
	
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
	
	void UpdateStateMain()
	{
		// Skip the first frame of the state
		if (lastState != STATE.MAIN)
		{
			return;
		}
		
		// Selection moves through the 3 options; the meaning of the last argument lies in
		// InputGame.
		int newSelection = ScriptMain.instance.inputGame.GetSelection(selection, 3, 1);
		
		bool moveLeft = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.SELECT_LEFT);
		bool moveRight = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.SELECT_RIGHT);
		
		// Both horizontal axes are added, so either one at full tilt, or both at half, counts as a
		// left or right press.
		float left = ScriptMain.instance.inputGame.GetAxis(InputGame.INPUT_TYPE.SELECT_HORIZONTAL) + 
			ScriptMain.instance.inputGame.GetAxis(InputGame.INPUT_TYPE.SELECT_HORIZONTAL_ALT);

		bool confirm = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true);
		if (confirm) ButtonConfirm();	
		
		if (left <= -1) moveLeft = true;
		else if (left >= 1) moveRight = true;
		
		// Check new selection			
		if (selection != newSelection)
		{
			selection = newSelection;
			HighlightButton();
		}
		
		// Move the slider
		if (moveLeft)
		{
			// The step is scaled by frame time, so with sliderSpeed 3 a held key moves the slider
			// 3 units per second.
			OnMoveSlider(-sliderSpeed * Time.deltaTime);
		}
		else if (moveRight)
		{
			OnMoveSlider(sliderSpeed * Time.deltaTime);
		}
	}
	
	// Toggle Fullscreen
	public void ToggleFullscreen()
	{
		// Toggle button
		if (buttonFullscreen)
		{
			// The toggle shows the inverse of the current mode, since that is the mode the toggle
			// below switches to.
			buttonFullscreen.SetToggleState(!Screen.fullScreen ? "Checked" : "Unchecked");
		}
		
		// Toggle game (to fullscreen)
		ScriptMain.instance.ToggleFullscreen();
	}
	
	// Set Fullscreen
	public void SetFullscreen(bool fullScreen)
	{
		// Toggle button
		if (buttonFullscreen)
		{
			buttonFullscreen.SetToggleState(fullScreen ? "Checked" : "Unchecked");
		}
		
		// Toggle game (to fullscreen)
		ScriptMain.instance.SetFullscreen(fullScreen);
	}
}
