/*
 * Runs a three-page journal window: active quests, held inventory items and completed quests. The
 * window loads a layout scene that matches the screen height, builds its lists from quest and
 * inventory state, and lets the player page through them. ShowWindow starts DelayInit, which loads
 * the layout, picks the opening page from the pending new markers, fills the three lists and
 * brings the panel in. Update then hands each frame to the handler for currentState, once
 * assetsLoaded is set. Arrow buttons, row taps and directional input all end in ChangeSelection,
 * which turns pages and redraws the selector and the detail text. StopWindow parks the state at
 * NONE, and HideWindow destroys the loaded layout.
 */
using UnityEngine;
using System.Collections;

public class ScriptMenuQuestlog : ScriptUIWindow
{
	/// <summary>
	/// SetupScreen fills these from children of the loaded layout. questList and inventoryList are
	/// templates: they are copied into the per-page rows and then destroyed. HighlightButton moves
	/// the two selectors onto the highlighted row.
	/// </summary>
	private GameObject selectorInventory;
	private GameObject selectorText;
	private GameObject inventoryList;
	private GameObject questList;
	
	/// <summary>
	/// These are the large item picture and its frame on the detail side of the inventory page.
	/// spriteInventory is null-checked before every use.
	/// </summary>
	private PackedSprite spriteInventory;
	private PackedSprite inventoryFrame;
	
	/// <summary>
	/// title1 carries the page heading, and subTitle1 also serves as questTitle[0]. subTitle2 shows
	/// the selected entry's title, with body2 (quests) or inventoryBody (items) beneath it.
	/// </summary>
	private SpriteText title1;
	private SpriteText title2;
	private SpriteText subTitle1;
	private SpriteText subTitle2;
	private SpriteText body2;
	private SpriteText inventoryBody;
	
	/// <summary>
	/// HighlightButton enables up and down only when the current list has entries; left and right
	/// are enabled on every page.
	/// </summary>
	private UIButton buttonUp;
	private UIButton buttonDown;
	private UIButton buttonLeft;
	private UIButton buttonRight;
	
	/// <summary>
	/// currentState picks the handler that Update runs. lastState is the state from the previous
	/// UpdateState call, and a mismatch between the two starts a page's layout pass. resumeState is
	/// set in DelayInit and in StopWindow.
	/// </summary>
	private STATE currentState = STATE.NONE;
	private STATE lastState = STATE.NONE;
	private STATE resumeState;
	
	/// <summary>
	/// These are the three journal pages, in the order ButtonRight cycles through them. NONE is
	/// used while the window is closed, and UpdateState matches no case for it.
	/// </summary>
	enum STATE
	{
		QUESTLOG,
		INVENTORY,
		QUESTCOMPLETE,
		NONE,
	}
	
	//Quests
	private int questTitlesPerPage = 2;
	/// <summary>
	/// This is the number of rows per quest page, shared by the active and completed lists.
	/// SetupScreen wires row buttons through a switch with twelve cases, so any row past the
	/// twelfth gets no method name.
	/// </summary>
	private int questsPerPage = 11;
	/// <summary>
	/// This indexes the combined active list, main quests first and then optional ones. It is kept
	/// between openings; SetupQuests resets it to 0 only when it falls at or past the end.
	/// </summary>
	private int questSelection;
	/// <summary>
	/// These are vertical gaps in local units. Rows step down 0.5 per slot, and each section
	/// heading drawn on a page takes 0.41 more.
	/// </summary>
	private float questSpacingY = -0.5f;
	private float questTitleSpacingY = -0.41f;
	/// <summary>
	/// These are the two section headings. Index 0 is subTitle1 itself and index 1 is a copy;
	/// LoadQuestPage1 uses them for the main and optional headings.
	/// </summary>
	private SpriteText[] questTitle;
	private GameObject[] questListItems;
	/// <summary>
	/// Awake sizes these to every enum value. Only the first questMainCount and questOptionalCount
	/// entries are valid, and they hold active quests in enum order.
	/// </summary>
	private ScriptQuestlog.QUESTMAIN[] questMainList;
	private ScriptQuestlog.QUESTOPTIONAL[] questOptionalList;
	/// <summary>
	/// This is the zero-based page now drawn. With 11 per page, page 1 shows indexes 11 to 21.
	/// </summary>
	private int questPageNum;
	private int questMainCount;
	private int questOptionalCount;
	private int questCountTotal;
	
	//Inventory
	private int inventoryItemsPerPage = 8;
	/// <summary>
	/// The inventory fields mirror the quest fields with a single list, eight rows per page and
	/// rows 0.8 apart.
	/// </summary>
	private int inventorySelection;
	private float inventorySpacingY = -0.8f;
	private GameObject[] inventoryListItems;
	private ScriptInventory.INVENTORY[] inventoryItemList;
	private int inventoryPageNum;
	private int inventoryCount;
	
	//QuestsComplete
	private int questCompleteSelection;
	/// <summary>
	/// SetupCompleteQuests fills these lists. They reuse the quest rows, headings, spacing and text
	/// selector.
	/// </summary>
	private ScriptQuestlog.QUESTMAIN[] questCompleteMainList;
	private ScriptQuestlog.QUESTOPTIONAL[] questCompleteOptionalList;
	private int questCompletePageNum;
	private int questCompleteMainCount;
	private int questCompleteOptionalCount;
	private int questCompleteCountTotal;
	
	//Assets
	private bool assetsLoaded;
	/// <summary>
	/// This is the root of the layout loaded by LoadAssets. Templates are found as its direct
	/// children and their copies are parented beside them, so destroying this root in UnloadAssets
	/// removes every row.
	/// </summary>
	private GameObject questlogAssets;
	
	/**
	 * On Awake.
	 */
	protected override void Awake()
	{
		//Parent Call.
		base.Awake();
		
		//Initialize.
		questMainList = new ScriptQuestlog.QUESTMAIN[ (int)ScriptQuestlog.QUESTMAIN.TOTAL ];
		// Each array has one slot per enum value before TOTAL, enough for the case where every
		// quest or item qualifies. The Setup methods overwrite them from index 0 on each opening.
		questOptionalList = new ScriptQuestlog.QUESTOPTIONAL[ (int)ScriptQuestlog.QUESTOPTIONAL.TOTAL ];
		inventoryItemList = new ScriptInventory.INVENTORY[ (int)ScriptInventory.INVENTORY.TOTAL ];
		questCompleteMainList = new ScriptQuestlog.QUESTMAIN[ (int)ScriptQuestlog.QUESTMAIN.TOTAL ];
		questCompleteOptionalList = new ScriptQuestlog.QUESTOPTIONAL[ (int)ScriptQuestlog.QUESTOPTIONAL.TOTAL ];
	}
	
	/**
	 * On Start.
	 */
	void Start()
	{
	}
	
	/**
	 * Show this Window.
	 */
	public override void ShowWindow(UIPanelManager panelManager)
	{
		//Show the Window.
		gameObject.SetActiveRecursively(true);
		
		//Initialize.
		StartCoroutine(DelayInit(panelManager));
	}
	
	/**
	 * Stop showing this Window.
	 */
	public override void StopWindow()
	{
		// Restores the game camera that QuestlogShown turned off, stores the open page in
		// resumeState and parks at NONE. DelayInit assigns resumeState on every path, so the next
		// opening page comes from the new markers.
		ScriptMain.instance.managerAudio.PlayAudio("sfx_journal_close");
		ManagerGame.instance.gameCamera.gameObject.SetActiveRecursively(true);
		resumeState = currentState;
		ChangeState(STATE.NONE);
	}
	
	/**
	 * On Hide
	 */
	public override void HideWindow()
	{
		// assetsLoaded stays true after this, so Update keeps calling UpdateState, which does
		// nothing while currentState is NONE.
		UnloadAssets();
	}
	
	/**
	 * Delayed Init.
	 */
	private IEnumerator DelayInit(UIPanelManager panelManager)
	{
		//Load questlog pages at same time as panel transition.
		yield return true;
		
		//Load Assets.
		yield return StartCoroutine(LoadAssets());
		
		//Dermine panel that pops up.
		if (ScriptMenuGame.instance.GetNewInventory() != ScriptInventory.INVENTORY.TOTAL)
		{
			// The opening page is chosen in this order: a new item opens the inventory, then a new
			// active quest opens the quest log, then a newly completed quest opens the completed
			// page. With nothing pending, the window opens on the quest log.
			resumeState = STATE.INVENTORY;
		}
		else if (ScriptMenuGame.instance.GetNewQuestMain() != ScriptQuestlog.QUESTMAIN.TOTAL ||
			ScriptMenuGame.instance.GetNewQuestOptional() != ScriptQuestlog.QUESTOPTIONAL.TOTAL)
		{
			resumeState = STATE.QUESTLOG;
		}
		else if (ScriptMenuGame.instance.GetNewQuestMainComplete() != ScriptQuestlog.QUESTMAIN.TOTAL ||
			ScriptMenuGame.instance.GetNewQuestOptionalComplete() != ScriptQuestlog.QUESTOPTIONAL.TOTAL)
		{
			resumeState = STATE.QUESTCOMPLETE;
		}
		else
		{
			resumeState = STATE.QUESTLOG;
		}
		
		//Setup Quests.
		SetupQuests();
		
		//Setup Inventory.
		SetupInventory();
		
		//Setup Complete Quests.
		SetupCompleteQuests();
		
		//Reset new quests.
		ScriptMenuGame.instance.ResetNewQuests();
		
		//Resume page.
		if (currentState == STATE.NONE)
		{
			// The page is entered only when the window is parked at NONE, and its layout pass runs
			// on the first Update after assetsLoaded is set. The three Setup calls above read the
			// same new markers, which is why they run before ResetNewQuests.
			ChangeState(resumeState);
		}
		
		//Start Sound
		ScriptMain.instance.managerAudio.PlayAudio("sfx_journal_open");
		
		//Start Screen.
		panelManager.BringIn("MenuQuestlog", UIPanelManager.MENU_DIRECTION.Forwards);
		// When the panel transition ends, QuestlogShown turns the game camera off; StopWindow
		// turns it back on.
		panelManager.CurrentPanel.AddTempTransitionDelegate(QuestlogShown);
	}
	
	/**
	 * Panel transition in is complete.
	 */
	private void QuestlogShown(UIPanelBase panelDialog, EZTransition transition)
	{
		ManagerGame.instance.gameCamera.gameObject.SetActiveRecursively(false);
	}
	
	/**
	 * On Update.
	 */
	private void Update()
	{
		// The handlers use the row copies and text objects that SetupScreen creates, so they wait
		// until LoadAssets has finished.
		if (assetsLoaded)
		{
			UpdateState();
		}
	}
	
	/**
	 * Highlight Button.
	 */
	private void HighlightButton()
	{
		// Sets the arrow buttons for the current page and moves the matching selector to the
		// selected entry's row. The row is the selection modulo the page size: questSelection 13
		// with 11 per page lands on row 2. A selection at or past the end of the list hides the
		// selector.
		switch(currentState)
		{
			case STATE.QUESTLOG:
				if (questCountTotal > 0)
				{
					buttonUp.controlIsEnabled = true;
					buttonDown.controlIsEnabled = true;
				}
				else
				{
					buttonUp.controlIsEnabled = false;
					buttonDown.controlIsEnabled = false;
				}
				buttonLeft.controlIsEnabled = true;
				buttonRight.controlIsEnabled = true;
				if (questSelection < questCountTotal)
				{
					Vector3 temp = selectorText.transform.localPosition;
					// The selector takes the row's y as set by the last page load, so it follows
					// heading offsets as well.
					temp.y = questListItems[questSelection%questsPerPage].transform.localPosition.y;
					selectorText.transform.localPosition = temp;
					selectorText.SetActiveRecursively(true);
				}
				else
				{
					selectorText.SetActiveRecursively(false);
				}
				break;
			case STATE.INVENTORY:
				if (inventoryCount > 0)
				{
					buttonUp.controlIsEnabled = true;
					buttonDown.controlIsEnabled = true;
				}
				else
				{
					buttonUp.controlIsEnabled = false;
					buttonDown.controlIsEnabled = false;
				}
				buttonLeft.controlIsEnabled = true;
				buttonRight.controlIsEnabled = true;
				if (inventorySelection < inventoryCount)
				{
					Vector3 temp = selectorInventory.transform.localPosition;
					temp.y = inventoryListItems[inventorySelection%inventoryItemsPerPage].transform.localPosition.y;
					selectorInventory.transform.localPosition = temp;
					selectorInventory.SetActiveRecursively(true);
				}
				else
				{
					selectorInventory.SetActiveRecursively(false);
				}
				break;
			case STATE.QUESTCOMPLETE:
				if (questCompleteCountTotal > 0)
				{
					buttonUp.controlIsEnabled = true;
					buttonDown.controlIsEnabled = true;
				}
				else
				{
					buttonUp.controlIsEnabled = false;
					buttonDown.controlIsEnabled = false;
				}
				buttonLeft.controlIsEnabled = true;
				buttonRight.controlIsEnabled = true;
				if (questCompleteSelection < questCompleteCountTotal)
				{
					Vector3 temp = selectorText.transform.localPosition;
					// Completed quests share the quest rows and the text selector.
					temp.y = questListItems[questCompleteSelection%questsPerPage].transform.localPosition.y;
					selectorText.transform.localPosition = temp;
					selectorText.SetActiveRecursively(true);
				}
				else
				{
					selectorText.SetActiveRecursively(false);
				}
				break;
		}
	}
	
	/**
	 * Button Down.
	 */
	public void ButtonDown()
	{
		// Jumps to the top of the next page by adding one page and rounding down to a multiple of
		// the page size. With 25 quests and 11 per page, 5 gives 16 then 11, and 14 gives 25 then
		// 22. Past the end, a longer list wraps to 0 (23 gives 33, then 0). A list shorter than
		// one page takes its last entry (with 7 quests, 3 goes to 6).
		switch(currentState)
		{
			case STATE.QUESTLOG:
				//Go to next highest page.
				questSelection += questsPerPage;
				//Get top of the page.
				questSelection = (questSelection/questsPerPage)*questsPerPage;
				//Go to next page as long as not at end.
				if (questSelection >= questCountTotal)
				{
					if (questCountTotal < questsPerPage)
					{
						// With zero quests this gives -1. ChangeSelection then keeps page 0, since
						// -1/11 truncates to 0, and the selector and detail text are hidden.
						questSelection = questCountTotal - 1;
					}
					else
					{
						questSelection = 0;
					}
				}
				break;
			case STATE.INVENTORY:
				//Go to next highest page.
				inventorySelection += inventoryItemsPerPage;
				//Get top of the page.
				inventorySelection = (inventorySelection/inventoryItemsPerPage)*inventoryItemsPerPage;
				//Go to next page as long as not at end.
				if (inventorySelection >= inventoryCount)
				{
					if (inventoryCount < inventoryItemsPerPage)
					{
						inventorySelection = inventoryCount - 1;
					}
					else
					{
						inventorySelection = 0;
					}
				}
				break;
			case STATE.QUESTCOMPLETE:
				//Go to next highest page.
				questCompleteSelection += questsPerPage;
				//Get top of the page.
				questCompleteSelection = (questCompleteSelection/questsPerPage)*questsPerPage;
				//Go to next page as long as not at end.
				if (questCompleteSelection >= questCompleteCountTotal)
				{
					if (questCompleteCountTotal < questsPerPage)
					{
						questCompleteSelection = questCompleteCountTotal - 1;
					}
					else
					{
						questCompleteSelection = 0;
					}
				}
				break;
		}
		ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_down");
		
		ChangeSelection();
	}
	
	/**
	 * Button Up.
	 */
	public void ButtonUp()
	{
		// Jumps to the bottom of the previous page. The compound subtraction changes the field
		// before the test, so the else branch works on the reduced value: with 25 quests, 14 gives
		// 3, then (0+1)*11-1 = 10. Going below 0 wraps to the last entry if the list spans more
		// than one page (5 goes to 24); otherwise it stays at 0.
		switch(currentState)
		{
			case STATE.QUESTLOG:
				//Go to back page.
				if ((questSelection -= questsPerPage) < 0)
				{
					if (questCountTotal <= questsPerPage)
					{
						questSelection = 0;
					}
					else
					{
						questSelection = questCountTotal - 1;
					}
				}
				//Go to the bottom of page.
				else
				{
					questSelection = ((questSelection/questsPerPage) + 1)*questsPerPage - 1;
				}
				break;
			case STATE.INVENTORY:
				//Go to back page.
				if ((inventorySelection -= inventoryItemsPerPage) < 0)
				{
					if (inventoryCount <= inventoryItemsPerPage)
					{
						inventorySelection = 0;
					}
					else
					{
						inventorySelection = inventoryCount - 1;
					}
				}
				//Go to the bottom of page.
				else
				{
					inventorySelection = ((inventorySelection/inventoryItemsPerPage) + 1)*inventoryItemsPerPage - 1;
				}
				break;
			case STATE.QUESTCOMPLETE:
				//Go to back page.
				if ((questCompleteSelection -= questsPerPage) < 0)
				{
					if (questCompleteCountTotal <= questsPerPage)
					{
						questCompleteSelection = 0;
					}
					else
					{
						questCompleteSelection = questCompleteCountTotal - 1;
					}
				}
				//Go to the bottom of page.
				else
				{
					questCompleteSelection = ((questCompleteSelection/questsPerPage) + 1)*questsPerPage - 1;
				}
				break;
		}
		ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_up");
		
		ChangeSelection();
	}
	
	/**
	 * Button Left.
	 */
	public void ButtonLeft()
	{
		// The pages form a ring: quest log, inventory, completed quests, and back to the quest
		// log; left walks it backwards. ChangeState only stores the state, and the new page draws
		// itself on the next UpdateState.
		ScriptMain.instance.managerAudio.PlayAudio("sfx_page_flip_back");
		
		switch(currentState)
		{
			case STATE.QUESTLOG:
				ChangeState(STATE.QUESTCOMPLETE);
				break;
			case STATE.INVENTORY:
				ChangeState(STATE.QUESTLOG);
				break;
			case STATE.QUESTCOMPLETE:
				ChangeState(STATE.INVENTORY);
				break;
		}
	}
	
	/**
	 * Button Right.
	 */
	public void ButtonRight()
	{
		// Moves forward around the same ring that ButtonLeft walks backwards.
		ScriptMain.instance.managerAudio.PlayAudio("sfx_page_flip_forward");
		
		switch(currentState)
		{
			case STATE.QUESTLOG:
				ChangeState(STATE.INVENTORY);
				break;
			case STATE.INVENTORY:
				ChangeState(STATE.QUESTCOMPLETE);
				break;
			case STATE.QUESTCOMPLETE:
				ChangeState(STATE.QUESTLOG);
				break;
		}
	}
	
	/**
	 * Button Press Button 1.
	 */
	public void Button1()
	{
		// SetupScreen names Button1 to Button12 on the row buttons, and each passes its zero-based
		// row to SelectButton.
		SelectButton(0);
	}
	
	/**
	 * Button Press Button 2.
	 */
	public void Button2()
	{
		SelectButton(1);
	}
	
	/**
	 * Button Press Button 3.
	 */
	public void Button3()
	{
		SelectButton(2);
	}
	
	/**
	 * Button Press Button 4.
	 */
	public void Button4()
	{
		SelectButton(3);
	}
	
	/**
	 * Button Press Button 5.
	 */
	public void Button5()
	{
		SelectButton(4);
	}
	
	/**
	 * Button Press Button 6.
	 */
	public void Button6()
	{
		SelectButton(5);
	}
	
	/**
	 * Button Press Button 7.
	 */
	public void Button7()
	{
		SelectButton(6);
	}
	
	/**
	 * Button Press Button 8.
	 */
	public void Button8()
	{
		SelectButton(7);
	}
	
	/**
	 * Button Press Button 9.
	 */
	public void Button9()
	{
		SelectButton(8);
	}
	
	/**
	 * Button Press Button 10.
	 */
	public void Button10()
	{
		SelectButton(9);
	}
	
	/**
	 * Button Press Button 11.
	 */
	public void Button11()
	{
		SelectButton(10);
	}
	
	/**
	 * Button Press Button 12.
	 */
	public void Button12()
	{
		SelectButton(11);
	}
	
	/**
	 * Select a Button.
	 */
	private void SelectButton(int buttonNum)
	{
		// Turns a row tap into a list index by adding the first index of the drawn page: row 3 on
		// quest page 1 gives 3 + 11 = 14. Since that index lies on the drawn page, ChangeSelection
		// skips the page reload and only refreshes the highlight and detail.
		switch(currentState)
		{
			case STATE.QUESTLOG:
				questSelection = buttonNum + (questPageNum*questsPerPage);
				break;
			case STATE.INVENTORY:
				inventorySelection = buttonNum + (inventoryPageNum*inventoryItemsPerPage);
				break;
			case STATE.QUESTCOMPLETE:
				questCompleteSelection = buttonNum + (questCompletePageNum*questsPerPage);
				break;
		}
		ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
		
		ChangeSelection();
	}
	
	/**
	 * Change Selection.
	 */
	private void ChangeSelection()
	{
		// When the selection has left the drawn page, this works out the new page. Index 0 goes to
		// page 0, and the last index goes to its own page (24 of 25 gives 24/11 = page 2). Any
		// other index past the page moves one page on, and any index before it moves one page
		// back. The row list is rebuilt only on a page change, while the selector and detail text
		// are refreshed on every call.
		switch(currentState)
		{
			case STATE.QUESTLOG:
				if (questSelection < (questPageNum*questsPerPage) ||
					questSelection >= ((questPageNum+1)*questsPerPage))
				{
					if (questSelection == 0)
					{
						questPageNum = 0;
					}
					else if (questSelection == questCountTotal - 1)
					{
						questPageNum = questSelection/questsPerPage;
					}
					else if (questSelection >= ((questPageNum+1)*questsPerPage))
					{
						questPageNum++;
					}
					else
					{
						questPageNum--;
					}
					LoadQuestPage1();
				}
				break;
			case STATE.INVENTORY:
				if (inventorySelection < (inventoryPageNum*inventoryItemsPerPage) ||
					inventorySelection >= ((inventoryPageNum+1)*inventoryItemsPerPage))
				{
					if (inventorySelection == 0)
					{
						inventoryPageNum = 0;
					}
					else if (inventorySelection == inventoryCount - 1)
					{
						inventoryPageNum = inventorySelection/inventoryItemsPerPage;
					}
					else if (inventorySelection >= ((inventoryPageNum+1)*inventoryItemsPerPage))
					{
						inventoryPageNum++;
					}
					else
					{
						inventoryPageNum--;
					}
					LoadInventoryPage1();
				}
				break;
			case STATE.QUESTCOMPLETE:
				if (questCompleteSelection < (questCompletePageNum*questsPerPage) ||
					questCompleteSelection >= ((questCompletePageNum+1)*questsPerPage))
				{
					if (questCompleteSelection == 0)
					{
						questCompletePageNum = 0;
					}
					else if (questCompleteSelection == questCompleteCountTotal - 1)
					{
						questCompletePageNum = questCompleteSelection/questsPerPage;
					}
					else if (questCompleteSelection >= ((questCompletePageNum+1)*questsPerPage))
					{
						questCompletePageNum++;
					}
					else
					{
						questCompletePageNum--;
					}
					LoadQuestCompletePage1();
				}
				break;
		}
		HighlightButton();
		UpdateStatusText();
	}
	
	/**
	 * Press to confirm.
	 */
	public void ButtonConfirm()
	{
		//Go back to close.
		ButtonCancel();
	}
	
	/**
	 * Press Cancel.
	 */
	public void ButtonCancel()
	{
		// Every page closes through ScriptMenuGame.BackMenuQuestlog.
		switch(currentState)
		{
			case STATE.QUESTLOG:
				ScriptMenuGame.instance.BackMenuQuestlog();
				break;
			case STATE.INVENTORY:
				ScriptMenuGame.instance.BackMenuQuestlog();
				break;
			case STATE.QUESTCOMPLETE:
				ScriptMenuGame.instance.BackMenuQuestlog();
				break;
		}
	}
	
	/**
	 * Update Status text to display.
	 */
	private void UpdateStatusText()
	{
		// Fills the detail side of the current page from that page's selection.
		switch(currentState)
		{
			case STATE.QUESTLOG:
				LoadQuestPage2();
				break;
			case STATE.INVENTORY:
				LoadInventoryPage2();
				break;
			case STATE.QUESTCOMPLETE:
				LoadQuestCompletePage2();
				break;
		}
	}
	
	/**
	 * Update the state.
	 */
	private void UpdateState()
	{
		// thisState is captured before the handler runs. A page change made inside the handler
		// therefore leaves lastState at the old page, and the new page's handler sees the mismatch
		// next frame and runs its layout pass. NONE matches no case but still sets lastState to
		// NONE, so whichever page opens next gets a fresh layout.
		STATE thisState = currentState;
		switch(currentState)
		{
			case STATE.QUESTLOG:
				UpdateStateQuestLog();
				break;
			case STATE.INVENTORY:
				UpdateStateInventory();
				break;
			case STATE.QUESTCOMPLETE:
				UpdateStateQuestComplete();
				break;
		}
		lastState = thisState;
	}
	
	/**
	 * Change State.
	 */
	private void ChangeState(STATE newState)
	{
		currentState = newState;
	}
	
	/**
	 * Update State QuestLog.
	 */
	private void UpdateStateQuestLog()
	{
		// On the first frame of this page, hides the selectors, the inventory detail and the
		// inventory rows, sets the headings, and draws the list and detail. Later frames read
		// input.
		if (lastState != STATE.QUESTLOG)
		{
			selectorInventory.SetActiveRecursively(false);
			selectorText.SetActiveRecursively(false);
			
			title1.gameObject.SetActiveRecursively(true);
			title2.gameObject.SetActiveRecursively(false);
			if (spriteInventory)
			{
				spriteInventory.gameObject.SetActiveRecursively(false);
			}
			inventoryBody.gameObject.SetActiveRecursively(false);
			inventoryFrame.gameObject.SetActiveRecursively(false);
			
			//Swap out inventory list items for quest list items.
			foreach (GameObject inventoryItem in inventoryListItems)
			{
				inventoryItem.SetActiveRecursively(false);
			}
			
			title1.Text = ScriptMain.instance.GetString("quest_log");
			subTitle1.Text = ScriptMain.instance.GetString("main_quest_title");
			
			//Load Quests.
			LoadQuestPage1();
			
			//Highlight Button.
			HighlightButton();
			
			//Highlight Selection.
			UpdateStatusText();
		}
		else
		{
			bool x = (ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK));
			bool z = (ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM));
			InputGame.SELECTION selection = ScriptMain.instance.inputGame.GetSelection();
			// GetSelection gets the current index and count and returns the index the directional
			// input asks for; a value that differs from questSelection means the selection moved.
			int temp = ScriptMain.instance.inputGame.GetSelection(selection,questSelection,questCountTotal,1);
			
			//Cancel.
			if (x == true)
			{
				// BACK and CONFIRM are checked independently, and both reach BackMenuQuestlog,
				// because ButtonConfirm calls ButtonCancel.
				ButtonCancel();
			}
			
			//Confirm.
			if (z == true)
			{
				ButtonConfirm();
			}
			
			//Down
			if (questSelection != temp)
			{
				// A moved selection takes priority over left and right in the same frame. Any
				// direction other than UP plays the down sound.
				if (selection == InputGame.SELECTION.UP)
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_up");
				}
				else
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_down");
				}
				questSelection = temp;
				ChangeSelection();
			}
			
			//Left.
			else if (selection == InputGame.SELECTION.LEFT)
			{
				ButtonLeft();
			}
			
			//Right.
			else if (selection == InputGame.SELECTION.RIGHT)
			{
				ButtonRight();
			}
		}
	}
	
	/**
	 * Update State Inventory.
	 */
	private void UpdateStateInventory()
	{
		// Also hides body2, the quest rows and both quest headings. On the quest pages these are
		// left to LoadQuestPage1 and the Page2 methods.
		if (lastState != STATE.INVENTORY)
		{
			selectorInventory.SetActiveRecursively(false);
			selectorText.SetActiveRecursively(false);
			
			title1.gameObject.SetActiveRecursively(true);
			title2.gameObject.SetActiveRecursively(false);
			if (spriteInventory)
			{
				spriteInventory.gameObject.SetActiveRecursively(false);
			}
			inventoryBody.gameObject.SetActiveRecursively(false);
			inventoryFrame.gameObject.SetActiveRecursively(false);
			body2.gameObject.SetActiveRecursively(false);
			//Swap out quest list items for inventory list items.
			foreach (GameObject questItem in questListItems)
			{
				questItem.SetActiveRecursively(false);
			}
			foreach (SpriteText questItemTitle in questTitle)
			{
				questItemTitle.gameObject.SetActiveRecursively(false);
			}
			
			title1.Text = ScriptMain.instance.GetString("inventory");
			
			//Load Inventory page 1.
			LoadInventoryPage1();
			
			//Highlight Button.
			HighlightButton();
			
			//Highlight Selection.
			UpdateStatusText();
		}
		else
		{
			bool x = (ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK));
			bool z = (ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM));
			InputGame.SELECTION selection = ScriptMain.instance.inputGame.GetSelection();
			// Same input flow as the quest log, bounded by inventoryCount.
			int temp = ScriptMain.instance.inputGame.GetSelection(selection,inventorySelection,inventoryCount,1);
			
			//Cancel.
			if (x == true)
			{
				ButtonCancel();
			}
			
			//Confirm.
			if (z == true)
			{
				ButtonConfirm();
			}
			
			//Down
			if (inventorySelection != temp)
			{
				if (selection == InputGame.SELECTION.UP)
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_up");
				}
				else
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_down");
				}
				inventorySelection = temp;
				ChangeSelection();
			}
			
			//Left.
			else if (selection == InputGame.SELECTION.LEFT)
			{
				ButtonLeft();
			}
			
			//Right.
			else if (selection == InputGame.SELECTION.RIGHT)
			{
				ButtonRight();
			}
		}
	}
	
	/**
	 * Update State Quest Complete.
	 */
	private void UpdateStateQuestComplete()
	{
		// Same layout pass as the quest log, but with the completed heading.
		if (lastState != STATE.QUESTCOMPLETE)
		{
			selectorInventory.SetActiveRecursively(false);
			selectorText.SetActiveRecursively(false);
			
			title1.gameObject.SetActiveRecursively(true);
			title2.gameObject.SetActiveRecursively(false);
			if (spriteInventory)
			{
				spriteInventory.gameObject.SetActiveRecursively(false);
			}
			inventoryBody.gameObject.SetActiveRecursively(false);
			inventoryFrame.gameObject.SetActiveRecursively(false);
			
			//Swap out inventory list items for quest list items.
			foreach (GameObject inventoryItem in inventoryListItems)
			{
				inventoryItem.SetActiveRecursively(false);
			}
			
			title1.Text = ScriptMain.instance.GetString("quest_log");
			subTitle1.Text = ScriptMain.instance.GetString("quest_complete_title");
			
			//Load Complete Quests.
			LoadQuestCompletePage1();
			
			//Highlight Button.
			HighlightButton();
			
			//Highlight Selection.
			UpdateStatusText();
		}
		else
		{
			bool x = (ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK));
			bool z = (ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM));
			InputGame.SELECTION selection = ScriptMain.instance.inputGame.GetSelection();
			// Same input flow as the quest log, bounded by questCompleteCountTotal.
			int temp = ScriptMain.instance.inputGame.GetSelection(selection,questCompleteSelection,questCompleteCountTotal,1);
			
			//Cancel.
			if (x)
			{
				ButtonCancel();
			}
			
			//Confirm.
			if (z)
			{
				ButtonConfirm();
			}
			
			//Down
			if (questCompleteSelection != temp)
			{
				if (selection == InputGame.SELECTION.UP)
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_up");
				}
				else
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_down");
				}
				questCompleteSelection = temp;
				ChangeSelection();
			}
			
			//Left.
			else if (selection == InputGame.SELECTION.LEFT)
			{
				ButtonLeft();
			}
			
			//Right.
			else if (selection == InputGame.SELECTION.RIGHT)
			{
				ButtonRight();
			}
		}
	}
	
	/**
	 * Setup Quests.
	 */
	private void SetupQuests()
	{
		//Get new quests.
		ScriptQuestlog.QUESTMAIN newQuestMain = ScriptMenuGame.instance.GetNewQuestMain();
		// Rebuilds the active list on each opening: main quests in enum order, then optional ones,
		// each kept when QuestActive reports it. A newly added quest moves questSelection to its
		// place in that list; otherwise the earlier selection stays if it is still in range. The
		// starting page is selection/11, so index 13 opens on page 1.
		ScriptQuestlog.QUESTOPTIONAL newQuestOptional = ScriptMenuGame.instance.GetNewQuestOptional();
		
		//Count Quests.
		questMainCount = 0;
		questOptionalCount = 0;
		
		//Only jump to new optional quest, if there is no new main quest.
		if (newQuestMain != ScriptQuestlog.QUESTMAIN.TOTAL)
		{
			newQuestOptional = ScriptQuestlog.QUESTOPTIONAL.TOTAL;
		}
		
		//Add Main Quests.
		{for (int i = 0; i < (int)ScriptQuestlog.QUESTMAIN.TOTAL; i++)
		{
			ScriptQuestlog.QUESTMAIN questMainType = (ScriptQuestlog.QUESTMAIN)i;
			if (ScriptQuestlog.QuestActive(questMainType) == true)
			{
				if (newQuestMain == questMainType)
				{
					questSelection = questMainCount;
				}
				questMainList[questMainCount] = questMainType;
				questMainCount++;
			}
		}}
		
		//Add Optional Quests.
		{for (int i = 0; i < (int)ScriptQuestlog.QUESTOPTIONAL.TOTAL; i++)
		{
			ScriptQuestlog.QUESTOPTIONAL questOptionalType = (ScriptQuestlog.QUESTOPTIONAL)i;
			if (ScriptQuestlog.QuestActive(questOptionalType) == true)
			{
				if (newQuestOptional == questOptionalType)
				{
					// Optional entries come after all main ones: the third optional quest after 4
					// main quests gets index 4 + 2 = 6.
					questSelection = questMainCount+questOptionalCount;
				}
				questOptionalList[questOptionalCount] = questOptionalType;
				questOptionalCount++;
			}
		}}
		
		//Total quest count.
		questCountTotal = questMainCount+questOptionalCount;
		
		//Check for empty quest list.
		if (questSelection >= questCountTotal)
		{
			// This also catches a selection left over from a longer list. With zero quests it
			// becomes 0, which is still not below the count, so the detail text stays hidden.
			questSelection = 0;
		}
		
		//Determine page to start on.
		questPageNum = questSelection/questsPerPage;
	}
	
	/**
	 * Load Quest Page 1.
	 */
	private void LoadQuestPage1()
	{
		// Draws up to 11 rows starting at index questPageNum*11. Everything is hidden first. Rows
		// are then laid out from the heading's y, each slot 0.5 lower, plus 0.41 for each heading
		// drawn on this page.
		int questNum = questPageNum*questsPerPage;
		int questSlot = 0;
		float listPosY = 0.0f;
		
		foreach (SpriteText text in questTitle)
		{
			text.gameObject.SetActiveRecursively(false);
		}
		foreach (GameObject questObj in questListItems)
		{
			questObj.SetActiveRecursively(false);
		}
		
		//Check for no quests.
		if (questCountTotal == 0)
		{
			// With no quests, only the main heading is shown and no rows appear.
			questTitle[0].gameObject.SetActiveRecursively(true);
			questTitle[0].Text = ScriptMain.instance.GetString("main_quest_title");
		}
		else
		{
			//Display first page.
			foreach (GameObject questObj in questListItems)
			{
				// listPosY starts at 0.0 and is taken from questTitle[0] while it still reads 0.0,
				// so the rows measure from the heading's y.
				if (listPosY == 0.0f)
				{
					listPosY = questTitle[0].transform.localPosition.y;
				}
				//Display spot.
				if (questNum < questCountTotal)
				{
					questObj.gameObject.SetActiveRecursively(true);
					//Main quest list.
					string key;
					if (questNum < questMainCount)
					{
						//Main Quest title.
						if (questNum == 0)
						{
							// The main heading shows only on the page holding index 0. Later main
							// pages start their rows at the heading's own y with no heading.
							questTitle[0].gameObject.SetActiveRecursively(true);
							questTitle[0].Text = ScriptMain.instance.GetString("main_quest_title");
							listPosY += questTitleSpacingY;
						}
						// Keys use the enum value plus one in two digits, so value 0 gives
						// quest_title_01.
						key = string.Format("quest_title_{0:00}", (int)questMainList[questNum]+1);
					}
					//Optional quest list.
					else
					{
						// The optional heading sits just above the first optional row; at the top
						// of a page it takes the main heading's spot. Otherwise, with heading y Y
						// and three main rows, listPosY is Y-0.41 and the heading lands at
						// Y-0.41-0.41-1.5 = Y-2.32. listPosY then drops by 0.82 to Y-1.23, and
						// slot 3 sits at Y-1.23-1.5 = Y-2.73.
						if (questNum == questMainCount)
						{
							//Optional Quest title.
							questTitle[1].gameObject.SetActiveRecursively(true);
							questTitle[1].Text = ScriptMain.instance.GetString("optional_quest_title");
							Vector3 temp = questTitle[0].transform.localPosition;
							//If there are no Main quests to display.
							if (questSlot == 0)
							{
								questTitle[1].transform.localPosition = temp;
								listPosY += questTitleSpacingY;
							}
							else
							{
								temp.y = listPosY + questTitleSpacingY + (questSpacingY*questSlot);
								questTitle[1].transform.localPosition = temp;
								listPosY += questTitleSpacingY + questTitleSpacingY;
							}
						}
						key = string.Format("optional_quest_title_{0:00}", (int)questOptionalList[questNum-questMainCount]+1);
					}
					SpriteText questListText = questObj.GetComponentInChildren<SpriteText>();
					if (questListText)
					{
						questListText.Text = ScriptMain.instance.GetString(key);
					}
					Vector3 pos = questObj.transform.localPosition;
					pos.y = listPosY + (questSpacingY*questSlot);
					questObj.transform.localPosition = pos;
					questNum++;
					questSlot++;
				}
				else
				{
					questObj.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	/**
	 * Load Quest Page 2.
	 */
	private void LoadQuestPage2()
	{
		//Show text.
		if (questSelection < questCountTotal)
		{
			// Chooses the main or optional key set by comparing the selection with questMainCount,
			// then offsets into the optional list by that count. With 4 main quests, selection 6
			// reads questOptionalList[2].
			string questTitleString, questBodyString;
			if (questSelection < questMainCount)
			{
				questTitleString = string.Format("quest_title_{0:00}", (int)questMainList[questSelection]+1);
				questBodyString = string.Format("quest_body_{0:00}", (int)questMainList[questSelection]+1);
			}
			else
			{
				questTitleString = string.Format("optional_quest_title_{0:00}", (int)questOptionalList[questSelection-questMainCount]+1);
				questBodyString = string.Format("optional_quest_body_{0:00}", (int)questOptionalList[questSelection-questMainCount]+1);
			}
			//Title.
			questTitleString = ScriptMain.instance.GetString(questTitleString);
			// The null check guards ToUpper; on null, subTitle2 keeps its earlier text, while
			// body2 takes whatever GetString returns.
			if (questTitleString != null)
			{
				subTitle2.Text = questTitleString.ToUpper();
			}
			//Body.
			body2.Text = ScriptMain.instance.GetString(questBodyString);
			subTitle2.gameObject.SetActiveRecursively(true);
			body2.gameObject.SetActiveRecursively(true);
		}
		//No quest selected. Hide text.
		else
		{
			subTitle2.gameObject.SetActiveRecursively(false);
			body2.gameObject.SetActiveRecursively(false);
		}
	}
	
	/**
	 * Setup Inventory.
	 */
	private void SetupInventory()
	{
		// Builds the held-item list in enum order from HasInventory. A newly gained item becomes
		// the selection, so the third held item gives index 2 and page 2/8 = 0.
		ScriptInventory.INVENTORY newInventory = ScriptMenuGame.instance.GetNewInventory();
		inventoryCount = 0;
        int i = 0;
		//Count Inventory.
		for (i = 0; i < (int)ScriptInventory.INVENTORY.TOTAL; i++)
		{
			ScriptInventory.INVENTORY inventoryType = (ScriptInventory.INVENTORY)i;
			if (ScriptInventory.HasInventory(inventoryType) == true)
			{
				if (newInventory == inventoryType)
				{
					inventorySelection = inventoryCount;
				}
				inventoryItemList[inventoryCount] = inventoryType;
				inventoryCount++;
			}
		}
		
		//Check for empty inventory list.
		if (inventorySelection >= inventoryCount)
		{
			// Uses the same range reset as SetupQuests, so an empty inventory leaves selection 0
			// and no detail.
			inventorySelection = 0;
		}
		
		//Determine page to start on.
		inventoryPageNum = inventorySelection/inventoryItemsPerPage;
	}
	
	/**
	 * Load Inventory Page 1.
	 */
	private void LoadInventoryPage1()
	{
		// Unlike the quest page, there is no heading and no separate hide pass: each of the 8 rows
		// is either filled or hidden inside the loop. Rows are measured from the first row's own y
		// and spaced 0.8 apart.
		int inventoryNum = inventoryPageNum*inventoryItemsPerPage;
		int inventorySlot = 0;
		float listPosY = 0.0f;
		//Display first page.
		foreach (GameObject inventoryObj in inventoryListItems)
		{
			if (listPosY == 0.0f)
			{
				// Row 0 is either left in place or set to listPosY itself, so its y stays the list
				// origin across reloads.
				listPosY = inventoryObj.transform.localPosition.y;
			}
			//Display spot.
			if (inventoryNum < inventoryCount)
			{
				inventoryObj.gameObject.SetActiveRecursively(true);
				string key = string.Format("inventory_title_{0:00}", (int)inventoryItemList[inventoryNum]+1);
				SpriteText inventoryListText = inventoryObj.GetComponentInChildren<SpriteText>();
				PackedSprite inventoryListSprite = inventoryObj.GetComponentInChildren<PackedSprite>();
				if (inventoryListText)
				{
					inventoryListText.Text = ScriptMain.instance.GetString(key);
				}
				if (inventoryListSprite)
				{
					// Starts the Inventory animation at the frame given by the item's enum value
					// and pauses it, so the icon holds that item's image.
					inventoryListSprite.PlayAnim("Inventory", (int)inventoryItemList[inventoryNum]);
					inventoryListSprite.PauseAnim();
				}
				Vector3 pos = inventoryObj.transform.localPosition;
				pos.y = listPosY + (inventorySpacingY*inventorySlot);
				inventoryObj.transform.localPosition = pos;
				inventoryNum++;
				inventorySlot++;
			}
			else
			{
				inventoryObj.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	/**
	 * Load Inventory Page 2.
	 */
	private void LoadInventoryPage2()
	{
		//Show text.
		if (inventorySelection < inventoryCount)
		{
			//Show text.
			subTitle2.gameObject.SetActiveRecursively(true);
			// Shows the detail widgets, then fills the title, body and large picture for the
			// selected item. It uses the same key scheme and null guard as the quest detail.
			inventoryBody.gameObject.SetActiveRecursively(true);
			if (spriteInventory)
			{
				spriteInventory.gameObject.SetActiveRecursively(true);
			}
			inventoryFrame.gameObject.SetActiveRecursively(true);
			
			string titleString = string.Format("inventory_title_{0:00}", (int)inventoryItemList[inventorySelection]+1);
			string bodyString = string.Format("inventory_body_{0:00}", (int)inventoryItemList[inventorySelection]+1);
			//Title.
			titleString = ScriptMain.instance.GetString(titleString);
			if (titleString != null)
			{
				subTitle2.Text = titleString.ToUpper();
			}
			//Body.
			inventoryBody.Text = ScriptMain.instance.GetString(bodyString);
			//Sprite.
			if (spriteInventory)
			{
				spriteInventory.PlayAnim("Inventory", (int)inventoryItemList[inventorySelection]);
				spriteInventory.PauseAnim();
			}
		}
		//No inventory selected. Hide text.
		else
		{
			subTitle2.gameObject.SetActiveRecursively(false);
			inventoryBody.gameObject.SetActiveRecursively(false);
			if (spriteInventory)
			{
				spriteInventory.gameObject.SetActiveRecursively(false);
			}
			inventoryFrame.gameObject.SetActiveRecursively(false);
		}
	}
	
	/**
	 * Setup Complete Quests.
	 */
	private void SetupCompleteQuests()
	{
		//Get new quests.
		ScriptQuestlog.QUESTMAIN newQuestMainComplete = ScriptMenuGame.instance.GetNewQuestMainComplete();
		// Works like SetupQuests, but keeps the quests QuestComplete reports and selects the newly
		// completed one. A new main completion again wins over an optional one.
		ScriptQuestlog.QUESTOPTIONAL newQuestOptionalComplete = ScriptMenuGame.instance.GetNewQuestOptionalComplete();
		
		//Count Quests.
		questCompleteMainCount = 0;
		questCompleteOptionalCount = 0;
		
		//Only jump to new optional quest, if there is no new main quest.
		if (newQuestMainComplete != ScriptQuestlog.QUESTMAIN.TOTAL)
		{
			newQuestOptionalComplete = ScriptQuestlog.QUESTOPTIONAL.TOTAL;
		}
		
		//Add Main Quests.
		{for (int i = 0; i < (int)ScriptQuestlog.QUESTMAIN.TOTAL; i++)
		{
			ScriptQuestlog.QUESTMAIN questMainType = (ScriptQuestlog.QUESTMAIN)i;
			if (ScriptQuestlog.QuestComplete(questMainType) == true)
			{
				if (newQuestMainComplete == questMainType)
				{
					questCompleteSelection = questCompleteMainCount;
				}
				questCompleteMainList[questCompleteMainCount] = questMainType;
				questCompleteMainCount++;
			}
		}}
		
		//Add Optional Quests.
		{for (int i = 0; i < (int)ScriptQuestlog.QUESTOPTIONAL.TOTAL; i++)
		{
			if (ScriptQuestlog.QuestComplete((ScriptQuestlog.QUESTOPTIONAL)i) == true)
			{
				if (newQuestOptionalComplete == (ScriptQuestlog.QUESTOPTIONAL)i)
				{
					questCompleteSelection = questCompleteMainCount+questCompleteOptionalCount;
				}
				questCompleteOptionalList[questCompleteOptionalCount] = (ScriptQuestlog.QUESTOPTIONAL)i;
				questCompleteOptionalCount++;
			}
		}}
		
		//Total quest count.
		questCompleteCountTotal = questCompleteMainCount+questCompleteOptionalCount;
		
		//Check for empty quest list.
		if (questCompleteSelection >= questCompleteCountTotal)
		{
			questCompleteSelection = 0;
		}
		
		//Determine page to start on.
		questCompletePageNum = questCompleteSelection/questsPerPage;
	}
	
	/**
	 * Load Quest Complete Page 1.
	 */
	private void LoadQuestCompletePage1()
	{
		// Lays out completed quests like LoadQuestPage1, but with one heading: questTitle[0] with
		// the completed title, shown on the page holding index 0 whether that entry is main or
		// optional. Optional entries get no heading of their own here.
		int questCompleteNum = questCompletePageNum*questsPerPage;
		int questCompleteSlot = 0;
		float listPosY = 0.0f;
		
		foreach (SpriteText text in questTitle)
		{
			text.gameObject.SetActiveRecursively(false);
		}
		foreach (GameObject questObj in questListItems)
		{
			questObj.SetActiveRecursively(false);
		}
		
		//Check for no quests.
		if (questCompleteCountTotal == 0)
		{
			questTitle[0].gameObject.SetActiveRecursively(true);
			questTitle[0].Text = ScriptMain.instance.GetString("quest_complete_title");
		}
		else
		{
			//Display first page.
			foreach (GameObject questObj in questListItems)
			{
				if (listPosY == 0.0f)
				{
					listPosY = questTitle[0].transform.localPosition.y;
				}
				//Display spot.
				if (questCompleteNum < questCompleteCountTotal)
				{
					questObj.gameObject.SetActiveRecursively(true);
					//Main quest list.
					string key;
					if (questCompleteNum < questCompleteMainCount)
					{
						//Main Quest title.
						if (questCompleteNum == 0)
						{
							questTitle[0].gameObject.SetActiveRecursively(true);
							questTitle[0].Text = ScriptMain.instance.GetString("quest_complete_title");
							listPosY += questTitleSpacingY;
						}
						key = string.Format("quest_complete_title_{0:00}", (int)questCompleteMainList[questCompleteNum]+1);
					}
					//Optional quest list.
					else
					{
						if (questCompleteNum == 0)
						{
							//Quest Complete title.
							questTitle[0].gameObject.SetActiveRecursively(true);
							questTitle[0].Text = ScriptMain.instance.GetString("quest_complete_title");
							listPosY += questTitleSpacingY;
						}
						key = string.Format("optional_quest_complete_title_{0:00}", (int)questCompleteOptionalList[questCompleteNum-questCompleteMainCount]+1);
					}
					SpriteText questListText = questObj.GetComponentInChildren<SpriteText>();
					if (questListText)
					{
						questListText.Text = ScriptMain.instance.GetString(key);
					}
					Vector3 pos = questObj.transform.localPosition;
					pos.y = listPosY + (questSpacingY*questCompleteSlot);
					questObj.transform.localPosition = pos;
					questCompleteNum++;
					questCompleteSlot++;
				}
				else
				{
					questObj.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	/**
	 * Load Quest Complete Page 2.
	 */
	private void LoadQuestCompletePage2()
	{
		//Show text.
		if (questCompleteSelection < questCompleteCountTotal)
		{
			string questTitleString, questBodyString;
			// Uses the quest_complete key families with the same main and optional split as
			// LoadQuestPage2.
			if (questCompleteSelection < questCompleteMainCount)
			{
				questTitleString = string.Format("quest_complete_title_{0:00}", (int)questCompleteMainList[questCompleteSelection]+1);
				questBodyString = string.Format("quest_complete_body_{0:00}", (int)questCompleteMainList[questCompleteSelection]+1);
			}
			else
			{
				questTitleString = string.Format("optional_quest_complete_title_{0:00}", (int)questCompleteOptionalList[questCompleteSelection-questCompleteMainCount]+1);
				questBodyString = string.Format("optional_quest_complete_body_{0:00}", (int)questCompleteOptionalList[questCompleteSelection-questCompleteMainCount]+1);
			}
			//Title.
			questTitleString = ScriptMain.instance.GetString(questTitleString);
			if (questTitleString != null)
			{
				subTitle2.Text = questTitleString.ToUpper();
			}
			//Body.
			body2.Text = ScriptMain.instance.GetString(questBodyString);
			subTitle2.gameObject.SetActiveRecursively(true);
			body2.gameObject.SetActiveRecursively(true);
		}
		//No quest selected. Hide text.
		else
		{
			subTitle2.gameObject.SetActiveRecursively(false);
			body2.gameObject.SetActiveRecursively(false);
		}
	}
	
	/**
	 * Load Questlog prefabs for the current resolution.
	 */
	private IEnumerator LoadAssets()
	{		
		//Get Assets.
		string resolutionString = "_4";
		// assetsLoaded is cleared first, so Update pauses the handlers until SetupScreen has
		// rebuilt the rows. The suffix picks the layout scene for the screen height: 320 gives _1,
		// 640 gives _3, 1536 gives _5, and any other height gives _4.
		assetsLoaded = false;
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
		// The scene loads additively beside the running one, and yielding the AsyncOperation
		// resumes this coroutine once loading finishes.
		AsyncOperation async = Application.LoadLevelAdditiveAsync("Questlog"+resolutionString);
		yield return async;
		
		// The loaded root is found by tag and then by the name Questlog. If nothing matches,
		// questlogAssets stays null and SetupScreen returns at once.
		GameObject[] assetManagersUI = GameObject.FindGameObjectsWithTag("AssetManagerUI");
		questlogAssets = null;
		foreach (GameObject assetManager in assetManagersUI)
		{
			if (assetManager.name == "Questlog")
			{
				questlogAssets = assetManager;
				break;
			}
		}
		
		//Check valid assets.
		if (questlogAssets != null)
		{
			// Moves the layout under this window's parent at this window's world position, then
			// passes the tree to AssignCameraRecursive.
			questlogAssets.transform.parent = transform.parent;
			Vector3 questlogPos = transform.position;
			questlogAssets.transform.position = questlogPos;
			ScriptMenuGame.instance.AssignCameraRecursive(questlogAssets.transform);
		}
		
		//Setup Screen.
		SetupScreen();
		
		//Assets are now loaded.
		assetsLoaded = true;
	}
	
	/**
	 * Unload this Menu Page.
	 */
	private void UnloadAssets()
	{
		//Destroy selectable UI.
		if (questlogAssets != null)
		{
			// DestroyImmediate removes the tree at once, before Resources.UnloadUnusedAssets frees
			// assets nothing refers to any more. Clearing the field lets the next LoadAssets start
			// from a fresh root.
			DestroyImmediate(questlogAssets);
			Resources.UnloadUnusedAssets();
			questlogAssets = null;
		}
	}
	
	/**
	 * Determine onscreen UI assets from onscreen prefabs. 
	 * Copy assets to use in real time.
	 */
	private void SetupScreen()
	{
		//Check for valid assets.
		if (questlogAssets == null)
		{
			return;
		}
		
		//Determine onscreen UI assets.
		Transform onscreenInventoryList = questlogAssets.transform.FindChild("InventoryList");
		// Each widget is looked up by name as a direct child of the loaded root; a missing child
		// leaves the matching field unchanged.
		Transform onscreenSelectorText = questlogAssets.transform.FindChild("SelectorText");
		Transform onscreenSelectorInventory = questlogAssets.transform.FindChild("SpriteIconSelectorInventory");
		Transform onscreenQuestList = questlogAssets.transform.FindChild("QuestList");
		Transform onscreenSpriteInventory = questlogAssets.transform.FindChild("SpriteInventory");
		Transform onscreenInventoryFrame = questlogAssets.transform.FindChild("SpriteIconFrame");
		Transform onscreenTitle1 = questlogAssets.transform.FindChild("Text_Title1");
		Transform onscreenTitle2 = questlogAssets.transform.FindChild("Text_Title2");
		Transform onscreenSubTitle1 = questlogAssets.transform.FindChild("Text_SubTitle1");
		Transform onscreenSubTitle2 = questlogAssets.transform.FindChild("Text_SubTitle2");
		Transform onscreenBody2 = questlogAssets.transform.FindChild("Text_Body2");
		Transform onscreenInventoryBody = questlogAssets.transform.FindChild("Text_InventoryBody");
		Transform onscreenButtonUp = questlogAssets.transform.FindChild("ButtonArrow_Up");
		Transform onscreenButtonDown = questlogAssets.transform.FindChild("ButtonArrow_Down");
		Transform onscreenButtonLeft = questlogAssets.transform.FindChild("ButtonArrow_Left");
		Transform onscreenButtonRight = questlogAssets.transform.FindChild("ButtonArrow_Right");
		Transform onscreenButtonBack = questlogAssets.transform.FindChild("BackButton");

		//Save onscreen UI assets.
		if (onscreenInventoryList != null)
		{
			inventoryList = onscreenInventoryList.gameObject;
		}
		if (onscreenSelectorText != null)
		{
			selectorText = onscreenSelectorText.gameObject;
		}
		if (onscreenSelectorInventory != null)
		{
			selectorInventory = onscreenSelectorInventory.gameObject;
		}
		if (onscreenQuestList != null)
		{
			questList = onscreenQuestList.gameObject;
		}
		if (onscreenSpriteInventory != null)
		{
			spriteInventory = onscreenSpriteInventory.gameObject.GetComponent<PackedSprite>();
		}
		if (onscreenInventoryFrame != null)
		{
			inventoryFrame = onscreenInventoryFrame.gameObject.GetComponent<PackedSprite>();
		}
		if (onscreenTitle1 != null)
		{
			title1 = onscreenTitle1.gameObject.GetComponent<SpriteText>();
		}
		if (onscreenTitle2 != null)
		{
			title2 = onscreenTitle2.gameObject.GetComponent<SpriteText>();
		}
		if (onscreenSubTitle1 != null)
		{
			subTitle1 = onscreenSubTitle1.gameObject.GetComponent<SpriteText>();
		}
		if (onscreenSubTitle2 != null)
		{
			subTitle2 = onscreenSubTitle2.gameObject.GetComponent<SpriteText>();
		}
		if (onscreenBody2 != null)
		{
			body2 = onscreenBody2.gameObject.GetComponent<SpriteText>();
		}
		if (onscreenInventoryBody != null)
		{
			inventoryBody = onscreenInventoryBody.gameObject.GetComponent<SpriteText>();
		}
		if (onscreenButtonUp != null)
		{
			buttonUp = onscreenButtonUp.gameObject.GetComponent<UIButton>();
			// The arrow buttons invoke methods on this window, while the back button is pointed at
			// ScriptMenuGame.
			buttonUp.scriptWithMethodToInvoke = this;
		}
		if (onscreenButtonDown != null)
		{
			buttonDown = onscreenButtonDown.gameObject.GetComponent<UIButton>();
			buttonDown.scriptWithMethodToInvoke = this;
		}
		if (onscreenButtonLeft != null)
		{
			buttonLeft = onscreenButtonLeft.gameObject.GetComponent<UIButton>();
			buttonLeft.scriptWithMethodToInvoke = this;
		}
		if (onscreenButtonRight != null)
		{
			buttonRight = onscreenButtonRight.gameObject.GetComponent<UIButton>();
			buttonRight.scriptWithMethodToInvoke = this;
		}
		if (onscreenButtonBack != null)
		{
			UIButton buttonBack = onscreenButtonBack.GetComponent<UIButton>();
			buttonBack.scriptWithMethodToInvoke = ScriptMenuGame.instance;
		}
		
		//Create copies of needed prefabs.
		questListItems = new GameObject[questsPerPage];
		questTitle = new SpriteText[questTitlesPerPage];
		inventoryListItems = new GameObject[inventoryItemsPerPage];

		//Create a copy of the Quest list items.
		{for (int i = 0; i < questsPerPage; i++)
		{
			questListItems[i] = (GameObject)Instantiate(questList);
			questListItems[i].transform.parent = questList.transform.parent;
			questListItems[i].transform.localPosition = questList.transform.localPosition;
			//Assign button messages.
			UIButton buttonItem = questListItems[i].GetComponentInChildren<UIButton>();
			if (buttonItem)
			{
				// Row i calls Button(i+1), which SelectButton turns back into index i. The cases
				// stop at 11, so at most 12 rows get a method.
				switch(i)
				{
					case 0:
						buttonItem.methodToInvoke = "Button1";
						break;
					case 1:
						buttonItem.methodToInvoke = "Button2";
						break;
					case 2:
						buttonItem.methodToInvoke = "Button3";
						break;
					case 3:
						buttonItem.methodToInvoke = "Button4";
						break;
					case 4:
						buttonItem.methodToInvoke = "Button5";
						break;
					case 5:
						buttonItem.methodToInvoke = "Button6";
						break;
					case 6:
						buttonItem.methodToInvoke = "Button7";
						break;
					case 7:
						buttonItem.methodToInvoke = "Button8";
						break;
					case 8:
						buttonItem.methodToInvoke = "Button9";
						break;
					case 9:
						buttonItem.methodToInvoke = "Button10";
						break;
					case 10:
						buttonItem.methodToInvoke = "Button11";
						break;
					case 11:
						buttonItem.methodToInvoke = "Button12";
						break;
				}
				buttonItem.scriptWithMethodToInvoke = this;
			}
		}}
		
		//Create copies of Quest Log title.
		{for (int i = 0; i < questTitlesPerPage; i++)
		{
			if (i == 0)
			{
				// The first heading is subTitle1 itself, so setting questTitle[0].Text also
				// changes subTitle1's text.
				questTitle[i] = subTitle1;
			}
			else
			{
				questTitle[i] = (SpriteText)Instantiate(subTitle1);
				questTitle[i].transform.parent = subTitle1.transform.parent;
				questTitle[i].transform.localPosition = subTitle1.transform.localPosition;
			}
		}}

		//Create a copy of the Inventory list items.
		{for (int i = 0; i < inventoryItemsPerPage; i++)
		{
			// Inventory rows are copied and wired the same way as the quest rows, eight in all.
			inventoryListItems[i] = (GameObject)Instantiate(inventoryList);
			inventoryListItems[i].transform.parent = inventoryList.transform.parent;
			inventoryListItems[i].transform.localPosition = inventoryList.transform.localPosition;
			//Assign button messages.
			UIButton buttonItem = inventoryListItems[i].GetComponentInChildren<UIButton>();
			if (buttonItem)
			{
				switch(i)
				{
				case 0:
					buttonItem.methodToInvoke = "Button1";
					break;
				case 1:
					buttonItem.methodToInvoke = "Button2";
					break;
				case 2:
					buttonItem.methodToInvoke = "Button3";
					break;
				case 3:
					buttonItem.methodToInvoke = "Button4";
					break;
				case 4:
					buttonItem.methodToInvoke = "Button5";
					break;
				case 5:
					buttonItem.methodToInvoke = "Button6";
					break;
				case 6:
					buttonItem.methodToInvoke = "Button7";
					break;
				case 7:
					buttonItem.methodToInvoke = "Button8";
					break;
				case 8:
					buttonItem.methodToInvoke = "Button9";
					break;
				case 9:
					buttonItem.methodToInvoke = "Button10";
					break;
				case 10:
					buttonItem.methodToInvoke = "Button11";
					break;
				case 11:
					buttonItem.methodToInvoke = "Button12";
					break;
				}
				buttonItem.scriptWithMethodToInvoke = this;
			}
		}}
		
		//Hide onscreen assets.
		Destroy(questList);
		// The templates are removed once copied. Destroy takes effect after the current frame, by
		// which point the copies already exist.
		Destroy(inventoryList);
	}
}
