/*
 * Shows the achievements screen as a grid of icons with a movable selector and a title/body text
 * panel. ShowWindow only starts DelayInit. On the next frame, DelayInit finds the icons, selector
 * and text objects under the parent, hides icons that are not earned, slides the panel in and
 * switches to MAIN. Update then runs the state machine. Input in MAIN, from the directional
 * buttons or from clicks routed to the SelectButtonN methods, moves the selection only onto
 * unlocked achievements. Confirm hands control back to the main menu through its ButtonCancel.
 */
using UnityEngine;
using System.Collections;

public class ScriptMenuGameAchievements : ScriptUIWindow
{
	/// <summary>
	/// NONE is only the starting value of lastState, so the first MAIN update counts as entering
	/// the state.
	/// </summary>
	private enum STATE
	{
		INACTIVE,
		MAIN,
		
		NONE
	}
	
	private GameObject		selector;
	
	/// <summary>
	/// Grid size given to the input helper for directional moves; 3 rows by 6 columns is 18 cells,
	/// the same count InitAchievements walks.
	/// </summary>
	public 	int				selectionRows 		= 3;
	public 	int				selectionCols 		= 6;
	
	private SpriteText		statusTextBody		= null;
	private SpriteText		statusTextTitle		= null;
	
	/// <summary>
	/// Slot i holds the i-th child that has a PackedSprite and stands for achievement enum value i
	/// and for the method SelectButton i.
	/// </summary>
	private PackedSprite[]	achievementIcons	= null;
	private int				selection			= 0;
	
	private STATE currentState = STATE.INACTIVE;
	private STATE lastState = STATE.NONE;
	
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
		StartCoroutine(DelayInit(panelManager));
	}
	
	public override void StopWindow()
	{
		ChangeState(STATE.INACTIVE);
	}
	
	public override void HideWindow()
	{
		
	}
	
	IEnumerator DelayInit(UIPanelManager panelManager)
	{
		yield return true;
		
		// SetupScreen must run first, because HighlightButton and InitAchievements index into the
		// achievementIcons array it builds.
		SetupScreen();
		HighlightButton();
		InitAchievements();
		
		UpdateStatusText();
		
		panelManager.BringIn( "PanelAchievements", UIPanelManager.MENU_DIRECTION.RIGHT );
		
		ChangeState( STATE.MAIN );
	}
	
	private void Update ()
	{
		UpdateState();
	}
	
	private void SetupScreen()
	{
		Transform tempTransform = transform.parent.transform.FindChild("Achievements/IconsAchievement");
		
		if (tempTransform != null)
		{
			int count = tempTransform.GetChildCount();
			int index = 0;
			
			// The array is sized by every child, but index only advances for children with a
			// PackedSprite, so trailing slots stay null when some children lack one.
			achievementIcons = new PackedSprite[count];
			
			foreach (Transform child in tempTransform)
			{
				PackedSprite sprite = child.GetComponent<PackedSprite>();
				
				if (sprite)
				{
					sprite.SetCamera( ScriptMenuGame.instance.UICamera );
					achievementIcons[index] = sprite;
					
					UIButton button = sprite.GetComponentInChildren<UIButton>();
					
					if (button)
					{
						button.scriptWithMethodToInvoke = this;
						// The button finds its handler by name, so index 4 binds to
						// "SelectButton4"; each such public wrapper below must exist for every
						// icon index.
						button.methodToInvoke = "SelectButton" + index;
					}
					
					index++;
				}
			}
		}
		
		Transform	tempObject = transform.parent.transform.FindChild("Achievements/SpriteIconSelectorAchievement");
		
		if (tempObject != null)
		{
			selector		= tempObject.gameObject;
		}
		
		Transform	tempTransform2 = transform.parent.transform.FindChild("Achievements/Text_Body");
		
		if (tempTransform2 != null)
		{
			statusTextBody = tempTransform2.GetComponent<SpriteText>();
		}
		
		Transform	tempTransform3 = transform.parent.transform.FindChild("Achievements/Text_Title");
		
		if (tempTransform3 != null)
		{
			statusTextTitle	= tempTransform3.GetComponent<SpriteText>();
		}
	}
	
	private void InitAchievements()
	{
		int count = 18;
		
		for (int i = 0; i < count; i++)
		{
			PackedSprite sprite = achievementIcons[i];
			
			if (sprite)
			{
				// An icon plays "On" only when its achievement is both unlocked and held; in every
				// other case it is hidden.
				if (ScriptAchievement.AchievementUnlocked( (ScriptAchievement.ACHIEVEMENT)i ) == true)
				{
					if (ScriptAchievement.HasAchievement( (ScriptAchievement.ACHIEVEMENT)i ) == true)
					{
						sprite.PlayAnim( "On" );
					}
					else
					{
						sprite.Hide( true );
					}
				}
				else
				{
					sprite.Hide( true );
				}
			}
		}
	}
	
	private void HighlightButton()
	{
		PackedSprite sprite = achievementIcons[selection];
		
		if (selector && sprite)
		{
			selector.transform.position = sprite.transform.position;
		}
	}
	
	public void SelectButton0()
	{
		SelectButton(0);
	}
	
	public void SelectButton1()
	{
		SelectButton(1);
	}
	
	public void SelectButton2()
	{
		SelectButton(2);
	}
	
	public void SelectButton3()
	{
		SelectButton(3);
	}
	
	public void SelectButton4()
	{
		SelectButton(4);
	}
	
	public void SelectButton5()
	{
		SelectButton(5);
	}
	
	public void SelectButton6()
	{
		SelectButton(6);
	}
	
	public void SelectButton7()
	{
		SelectButton(7);
	}
	
	public void SelectButton8()
	{
		SelectButton(8);
	}
	
	public void SelectButton9()
	{
		SelectButton(9);
	}
	
	public void SelectButton10()
	{
		SelectButton(10);
	}
	
	public void SelectButton11()
	{
		SelectButton(11);
	}
	
	public void SelectButton12()
	{
		SelectButton(12);
	}
	
	public void SelectButton13()
	{
		SelectButton(13);
	}
	
	public void SelectButton14()
	{
		SelectButton(14);
	}
	
	public void SelectButton15()
	{
		SelectButton(15);
	}
	
	public void SelectButton16()
	{
		SelectButton(16);
	}
	
	public void SelectButton17()
	{
		SelectButton(17);
	}
	
	public void SelectButton18()
	{
		SelectButton(18);
	}
	
	void SelectButton(int buttonNum)
	{
		Debug.Log("select button " + buttonNum);
		
		// Clicking the icon that is already selected acts as confirm; clicking a different
		// unlocked one moves the selector and text; clicking a locked one does nothing.
		if (selection == buttonNum)
		{
			ButtonConfirm();
		}
		else if (ScriptAchievement.AchievementUnlocked( (ScriptAchievement.ACHIEVEMENT)buttonNum ) == true)
		{
			ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
			
			selection = buttonNum;
			HighlightButton();
			UpdateStatusText();
		}
	}
	
	public void ButtonConfirm()
	{
		// The screen has no confirm action of its own, so it leaves through the main menu's
		// cancel.
		ScriptMenuGameMain.instance.ButtonCancel();
	}
	
	public void ButtonCancel()
	{
	}
	
	private void UpdateStatusText()
	{
		if (ScriptMain.instance)
		{
			string titleKey;
			string bodyKey;
			
			if ( ScriptAchievement.HasAchievement( (ScriptAchievement.ACHIEVEMENT)selection ) == true )
			{
				// The "00" format pads the 1-based number, so selection 0 gives
				// "achievement_earned_title_01" and selection 11 gives "..._12".
				titleKey = string.Format( "achievement_earned_title_{0:00}", selection + 1 );
				bodyKey = string.Format( "achievement_earned_body_{0:00}", selection + 1 );
			}
			else
			{
				titleKey = string.Format( "achievement_unearned_title_{0:00}", selection + 1 );
				bodyKey = string.Format( "achievement_unearned_body_{0:00}", selection + 1 );
			}
			
			if (statusTextTitle)
			{
				statusTextTitle.Text = ScriptMain.instance.GetString( titleKey );
			}
			
			if (statusTextBody)
			{
				statusTextBody.Text = ScriptMain.instance.GetString( bodyKey );
			}
		}
	}
	
	void UpdateState()
	{
		// The state from the start of this update is saved into lastState afterwards, so a handler
		// can tell whether it also ran last frame.
		STATE oldState = currentState;
		
		switch( currentState )
		{
		case STATE.MAIN:
			UpdateStateMain();
			break;		
		}
		
		lastState = oldState;
	}
	
	void ChangeState( STATE newState )
	{
		currentState = newState;
	}
	
	void UpdateStateMain()
	{
		// The frame that enters MAIN reads no input, so a press that opened the screen is not
		// handled again here.
		if (lastState != STATE.MAIN)
		{
		}
		else
		{
			InputGame.SELECTION direction = ScriptMain.instance.inputGame.GetSelection();
			// The input helper gets the direction, the current index and the grid size, and
			// returns the index that the direction reaches.
			int newSelection = ScriptMain.instance.inputGame.GetSelection(direction, selection, selectionRows, selectionCols, true);
			
			bool bActivate = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true);
			
			if (bActivate)
			{
				ButtonConfirm();
			}
			
			if (selection != newSelection)
			{
				// Repeats the same step in the same direction until it lands on an unlocked
				// achievement, so locked cells are skipped over.
				while (ScriptAchievement.AchievementUnlocked( (ScriptAchievement.ACHIEVEMENT)newSelection ) == false)
				{
					newSelection = ScriptMain.instance.inputGame.GetSelection(direction, newSelection, selectionRows, selectionCols, true);
				}
				
				ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
				
				selection = newSelection;
				HighlightButton();
				UpdateStatusText();
			}
		}
	}
}
