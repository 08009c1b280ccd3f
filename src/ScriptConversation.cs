/*
 * Runs a dialogue box that steps through string IDs, each of which can set a line of text, left
 * and right portraits, speaker names and up to four choices. InitConversation brings in the dialog
 * panel, and the panel's transition then starts BeginConversationRoutine. Each advance from
 * keyboard, pointer or choice goes through ContinueConversation, which runs the step's script
 * through ScriptMain and then reads the state that Goto, GotoChoices, On, Off and
 * SetPostConversation leave behind (startString, stringIndex, showChoices, choiceIDs, postString).
 * From that state it picks the next line, shows the choices, or ends. Shop-type menus take over
 * the panel by switching conversationType away from NORMAL, which stops conversation input until
 * ShopHidden switches it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScriptConversation : MonoBehaviour {
	public enum CONVERSATION_TYPE {
		NORMAL,
		SHOP,
		RECORD_PLAYER,
		SID_PLAYER
	};
	/// <summary>
	/// Update and panelInput only act while this is NORMAL, so the shop, record-player and
	/// SID-player menus block conversation input.
	/// </summary>
	public CONVERSATION_TYPE conversationType;

	public delegate void ContinueConversationDelegate();
	/// <summary>
	/// One-shot callbacks registered through CallOnContinueConversation. They run and are cleared
	/// on the next ContinueConversation call that passes the canContinue gate.
	/// </summary>
	private ArrayList continueConversationDelegateQueue = new ArrayList();

	public UIPanelManager panelManager;
	public UIPanelManager panelManagerDialog;
	public UIPanelBase panelDialog;
	public UIPanelBase panelConversation;
	public UIPanelBase panelMenuShop;
	public UIInteractivePanel[] panelConversationChoices;
	public UIInteractivePanel panelNameLeft;
	public UIInteractivePanel panelNameRight;

	public SpriteTextExt textDialog;
	public AnimationClip[] portraitAnimations;

	public ScriptUIWindow scriptMenuShop;

	public GameObject conversationSelector;
	public GameObject iconContinue;

	public PackedSprite fadeBackground;

	/// <summary>
	/// Count of non-null choiceIDs at the time ShowChoices ran. ChoiceUp and ChoiceDown wrap
	/// selectedChoice within 0..numChoices-1.
	/// </summary>
	private int numChoices;
	private int selectedChoice;
	private string startString;
	private string postString;
	/// <summary>
	/// -1 means startString is a single string shown as is. 1 or more means the numbered form
	/// startString_N is being stepped through. 0 is set by Goto, so that the next increment lands
	/// on _1.
	/// </summary>
	private int stringIndex = -1;
	/// <summary>
	/// Gate against re-entry: cleared while a step's script, portrait loads and animations run, and
	/// set again once the step has settled.
	/// </summary>
	private bool canContinue = true;

	/// <summary>
	/// Read in pairs as {find, replace, find, replace, ...} and applied to portrait names in
	/// ParsePortraitString.
	/// </summary>
	private string[] nameOverride;
	private string[] postNameOverride;

	private string choiceID;
	/// <summary>
	/// Four choice slots. On and Off sort them so that every non-null ID comes before every null.
	/// </summary>
	private string[] choiceIDs = new string[4];
	/// <summary>
	/// showChoices is a request set by GotoChoices for the step that is running. showingChoices is
	/// true while the choice panels are on screen.
	/// </summary>
	private bool showChoices;
	private bool showingChoices;

	private bool inConversation;
	private bool fireButtonDown;

	private GameObject leftPortraitObj;
	private GameObject rightPortraitObj;
	private string leftPortraitStr;
	private string rightPortraitStr;
	private string leftPortraitAnim;
	private string rightPortraitAnim;

	private bool blockRightPortrait;
	private bool blockLeftPortrait;

	// INPUT
	void Start() {
		// Pointer presses on the main panel advance or select. Presses on a choice panel go to
		// choiceInput, which picks that particular choice.
		panelConversation.AddInputDelegate(panelInput);
		foreach (UIInteractivePanel choicePanel in panelConversationChoices) {
			choicePanel.AddInputDelegate(choiceInput);
		}
	}

	void Update() {
		// fire
		if (inConversation && conversationType == CONVERSATION_TYPE.NORMAL) {
			// query possible inputs
			bool fire = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.DIALOG_ADVANCE) || ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true);
			InputGame.SELECTION select = ScriptMain.instance.inputGame.GetSelection();
			bool back = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK, true);

			if (select == InputGame.SELECTION.UP) {
				ChoiceUp();
			} else if (select == InputGame.SELECTION.DOWN) {
				ChoiceDown();
			}

			// Edge detection: fireButtonDown latches on press and is cleared only once fire is
			// released, so holding the button advances once rather than every frame.
			if (!fireButtonDown && fire) {
				fireButtonDown = true;

				if (showingChoices) {
					ChoiceSelect();
				} else {
					ContinueConversation();
				}
			} else if (fireButtonDown && !fire) {
				fireButtonDown = false;
			}

			// Back jumps straight to whichever on-screen choice has EXIT in column 7. It has no
			// effect when no choices are showing.
			if (back) {
				SelectExitChoice();
			}
		}
	}

	// INTERACTIVE PANEL INPUT
	private void panelInput(ref POINTER_INFO ptr) {
		if (inConversation && ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && conversationType == CONVERSATION_TYPE.NORMAL) {
			if (showingChoices) {
				ChoiceSelect();
			} else {
				ContinueConversation();
			}
		}
	}

	private void choiceInput(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			// The first character left after removing "ConversationChoice" from the target's
			// string form is read as a 1-based choice number. For example,
			// "ConversationChoice2..." gives 2, which picks choiceIDs[1].
			string objectNum = ptr.targetObj.ToString().Replace("ConversationChoice", string.Empty).Substring(0, 1);
			stringIndex = short.Parse(objectNum);

			if (stringIndex < 0 || stringIndex > choiceIDs.Length) {
				Debug.LogError("Invalid choice selected with string index " + stringIndex);
			}

			choiceID = choiceIDs[stringIndex - 1];
			HideChoices();

			// The gate is forced open because a choice must always be able to advance, even while
			// an earlier step's routine left canContinue false.
			canContinue = true;
			ContinueConversation();
		}
	}

	public void CallOnContinueConversation(ContinueConversationDelegate del) {
		continueConversationDelegateQueue.Add(del);
	}

	protected void CallContinueConversationDelegateQueue() {
		// Count is read again on each pass, so a delegate that queues another during the loop has
		// that one run in the same pass. Clear then drops all of them.
		for (int i = 0; i < continueConversationDelegateQueue.Count; i++) {
			ContinueConversationDelegate del = (ContinueConversationDelegate)continueConversationDelegateQueue[i];
			del();
		}

		continueConversationDelegateQueue.Clear();
	}

	private void HideChoices() {
		foreach (UIInteractivePanel choicePanel in panelConversationChoices) {
			choicePanel.SetPanelState(UIInteractivePanel.STATE.UNSELECTED);
			choicePanel.Hide();
		}

		if (conversationSelector) {
			conversationSelector.SetActiveRecursively(false);
		}

		// Showing the continue icon again tells the player that a press now advances the text
		// instead of picking a choice.
		iconContinue.SetActiveRecursively(true);
		showingChoices = false;
	}

	private bool ShowChoices() {
		showingChoices = true;
		selectedChoice = 0;

		// choice numbering
		numChoices = 0;
		// This indexes choiceIDs by panel index, so it assumes there are no more choice panels
		// than the four slots. Because On and Off sort the non-null IDs to the front, the revealed
		// panels are always the first numChoices ones.
		for (int i = 0; i < panelConversationChoices.Length; i++) {
			if (choiceIDs[i] != null) {
				panelConversationChoices[i].Reveal();
				numChoices++;
			}
		}

		// Returns false when every slot is empty. ContinueConversationRoutine then falls through
		// to normal line handling even though GotoChoices asked for choices.
		if (numChoices > 0) {
			HidePanelNames();
			HighlightChoice();
			iconContinue.SetActiveRecursively(false);
			return true;
		}

		return false;
	}

	// special icons described in string column 7
	// EXIT, QUEST_COMPLETE, QUEST_INCOMPLETE
	private void SetupChoiceIcon(ref UIInteractivePanel choiceParent, ref string choiceID, bool show) {
		// Column 7 of the choice's string entry may hold EXIT, QUEST_COMPLETE or QUEST_INCOMPLETE.
		// Any other value, or an empty one, means a plain choice.
		string choiceIcon = ScriptMain.instance.GetString(choiceID, 7);

		Transform iconChoice = choiceParent.transform.FindChild("IconChoice");
		Transform iconExit = choiceParent.transform.FindChild("IconExit");
		Transform iconQuestComplete = choiceParent.transform.FindChild("IconQuestComplete");
		Transform iconQuestIncomplete = choiceParent.transform.FindChild("IconQuestIncomplete");
		SpriteTextExt spriteText = choiceParent.gameObject.GetComponentInChildren<SpriteTextExt>();
		Color newColor = new Color(0, 0, 0, 1);

		// normal choices
		if (iconChoice) {
			iconChoice.gameObject.SetActiveRecursively(false);
		}

		// exit choice
		if (iconExit) {
			iconExit.gameObject.SetActiveRecursively(false);
		}

		// quest complete
		if (iconQuestComplete) {
			iconQuestComplete.gameObject.SetActiveRecursively(false);
		}

		// quest incomplete
		if (iconQuestIncomplete) {
			iconQuestIncomplete.gameObject.SetActiveRecursively(false);
		}

		if (spriteText) {
			spriteText.SetColor(newColor);
		}

		// Each icon is hidden first and the text reset to black, so exactly one icon ends up
		// shown. When show is false (the highlighted row while a selector exists), the plain
		// IconChoice is used whatever column 7 says.
		if (choiceIcon == null || choiceIcon.Length <= 0 || !show) {
			if (iconChoice) {
				iconChoice.gameObject.SetActiveRecursively(true);
			}
		} else if (show) {
			if (iconExit && choiceIcon == "EXIT") {
				iconExit.gameObject.SetActiveRecursively(true);
			} else if (iconQuestComplete && choiceIcon == "QUEST_COMPLETE") {
				iconQuestComplete.gameObject.SetActiveRecursively(true);
			} else if (iconQuestIncomplete && choiceIcon == "QUEST_INCOMPLETE") {
				iconQuestIncomplete.gameObject.SetActiveRecursively(true);
			} else if (iconChoice) {
				iconChoice.gameObject.SetActiveRecursively(true);
			}
		}

		// The text tint follows column 7 even when show is false: dark red for EXIT, dark green
		// for QUEST_COMPLETE, dark blue for QUEST_INCOMPLETE.
		if (choiceIcon != null && choiceIcon.Length > 0) {
			if (choiceIcon == "EXIT") {
				Color exitColor = new Color(0.5f, 0, 0, 1);
				spriteText.SetColor(exitColor);
			} else if (choiceIcon == "QUEST_COMPLETE") {
				Color questCompleteColor = new Color(0, 0.5f, 0, 1);
				spriteText.SetColor(questCompleteColor);
			} else if (choiceIcon == "QUEST_INCOMPLETE") {
				Color questIncompleteColor = new Color(0, 0, 0.5f, 1);
				spriteText.SetColor(questIncompleteColor);
			}
		}

		if (choiceID != null && choiceID.Length > 0) {
			// The label is given the choice's string ID, in the same way textDialog.Text is given
			// string IDs elsewhere in this class.
			spriteText.Text = choiceID;
		}
	}

	private void SelectExitChoice() {
		if (showingChoices) {
			for (int i = 0; i < panelConversationChoices.Length; i++) {
				if (choiceIDs[i] != null) {
					string displayString = ScriptMain.instance.GetString(choiceIDs[i], 7);

					if ((displayString != null) && (displayString.Length > 0) && (displayString == "EXIT")) {
						// This uses the same path as a confirm press, so the exit choice's script
						// runs as if it had been picked by hand.
						selectedChoice = i;
						ChoiceSelect();
					}
				}
			}
		}
	}

	private void HighlightChoice() {
		if (conversationSelector && selectedChoice >= 0) {
			// The selector is re-parented next to the chosen panel and copies its local position,
			// so it sits on that row whatever the panels' layout.
			conversationSelector.transform.parent = panelConversationChoices[selectedChoice].transform.parent;
			conversationSelector.transform.localPosition = panelConversationChoices[selectedChoice].transform.localPosition;
			conversationSelector.SetActiveRecursively(true);
		}

		for (int i = 0; i < panelConversationChoices.Length; i++) {
			if (choiceIDs[i] != null) {
				// Every visible row is refreshed on each highlight change, so the previous row
				// gets its special icon back and the new row shows the plain icon.
				if (i == selectedChoice && conversationSelector) {
					SetupChoiceIcon(ref panelConversationChoices[selectedChoice], ref choiceIDs[i], false);
				} else {
					SetupChoiceIcon(ref panelConversationChoices[i], ref choiceIDs[i], true);
				}
			}
		}
	}

	private void ChoiceUp() {
		if (showingChoices) {
			selectedChoice--;
			// Wraps around the visible choices. With 3 choices, pressing up from 0 gives 2.
			if (selectedChoice < 0) {
				selectedChoice = numChoices - 1;
			}

			ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_up");
			HighlightChoice();
		}
	}

	private void ChoiceDown() {
		if (showingChoices) {
			selectedChoice++;
			// With 3 choices, pressing down from 2 wraps to 0.
			if (selectedChoice >= numChoices) {
				selectedChoice = 0;
			}

			ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_down");			
			HighlightChoice();
		}
	}

	private void ChoiceSelect() {
		// A non-null choiceID makes ContinueConversationRoutine run this choice's ID instead of
		// the next numbered string.
		choiceID = choiceIDs[selectedChoice];
		HideChoices();

		canContinue = true;
		ContinueConversation();
	}

	// ------------ SHOP FUNCTIONS -------------
	public void ShowMenuShop() {
		// Each menu variant only records its type and shares the shop routine. The type is what
		// stops Update from handling conversation input meanwhile.
		conversationType = CONVERSATION_TYPE.SHOP;
		StartCoroutine(ShowMenuShopRoutine());
	}

	public void ShowMenuRecordPlayer() {
		conversationType = CONVERSATION_TYPE.RECORD_PLAYER;
		StartCoroutine(ShowMenuShopRoutine());
	}

	public void ShowMenuSidPlayer() {
		conversationType = CONVERSATION_TYPE.SID_PLAYER;
		StartCoroutine(ShowMenuShopRoutine());
	}
	
	/// <summary>
	/// The shop panel is brought in only after the window reports MAIN (shown), so the panel never
	/// animates into a window that is not yet there.
	/// </summary>
	private IEnumerator ShowMenuShopRoutine() {
		iconContinue.SetActiveRecursively(false);
		scriptMenuShop.ShowWindow(panelManagerDialog);
		// Polled once per frame. If the window never reports MAIN, the shop panel is never brought
		// in.
		while (scriptMenuShop.GetCurrentState() != (int)ScriptMenuShop.STATE.MAIN) {
			yield return true;
		}

		panelManagerDialog.BringIn(panelMenuShop, UIPanelManager.MENU_DIRECTION.LEFT);
	}

	public void HideMenuShop() {
		// Both delegates are attached before Dismiss so they are in place when the dismiss
		// transition ends. HideWindow runs first, then ShopHidden restores NORMAL input.
		panelMenuShop.AddTempTransitionDelegate(scriptMenuShop.HideWindow);
		panelMenuShop.AddTempTransitionDelegate(ShopHidden);
		panelManagerDialog.Dismiss(UIPanelManager.MENU_DIRECTION.RIGHT);
	}

	public void ShopHidden(UIPanelBase panel, EZTransition transition) {
		conversationType = CONVERSATION_TYPE.NORMAL;
		iconContinue.SetActiveRecursively(true);
	}

	
	// -------------- PORTRAIT LOADING/TRANSITIONS ------------
	private bool ParsePortraitString(ref string stringNum, int colNum, ref string portraitStr, ref GameObject portraitObj, ref string portraitAnim) {
		// revert to defaults
		portraitStr = ScriptMain.instance.GetString(stringNum, colNum);
		portraitObj = null;
		portraitAnim = null;

		if (portraitStr != "<NONE>") {
			// find brackets and put the name and animation in
			int bracketStart = portraitStr.IndexOf("[");
			int bracketEnd = portraitStr.IndexOf("]");

			if (bracketStart != -1 && bracketEnd != -1) {
				// break up the string
				portraitAnim = portraitStr.Substring(bracketStart + 1, bracketEnd - bracketStart - 1);
				portraitStr = portraitStr.Substring(0, bracketStart);
				
				if (portraitStr.Length == 0 || portraitAnim.Length == 0) {
					Debug.LogError("Invalid format for portrait string for " + stringNum + "! Should be NAME[Animation]");
				}

				// replace any codewords
				if (nameOverride != null) {
					int nameOverrideLength = nameOverride.Length;
					for (int i = 0; i < nameOverrideLength; i += 2) {
						// The length check skips a trailing unpaired entry. For example, {"@A",
						// "Guard", "@B"} replaces only "@A".
						if (nameOverrideLength - i >= 2 && portraitStr.Contains(nameOverride[i])) {
							portraitStr = portraitStr.Replace(nameOverride[i], nameOverride[i+1]);
						}
					}
				}

				// flip if there's a ~ infront
				bool flip = (portraitStr[0] == '~');
				if (flip) {
					portraitStr = portraitStr.Substring(1);
				}

				// see if scene with this portrait exists
				bool sceneNotExist = false;
				// A match here means the portrait is already loaded. The flag is set true on a
				// match, despite its name.
				GameObject[] sceneObjs = GameObject.FindGameObjectsWithTag("Portrait");
				foreach (GameObject sceneObj in sceneObjs) {
					if (sceneObj.name == portraitStr) {
						portraitObj = sceneObj;
						sceneNotExist = true;
						break;
					}
				}

				if (sceneNotExist) {
					Vector3 tempScale = portraitObj.transform.localScale;
					// Forces the sign of localScale.x rather than toggling it, so repeated parses
					// keep a portrait facing the same way. Flip makes x negative; no flip makes it
					// positive.
					if (flip && tempScale.x > 0) {
						tempScale.x *= -1;
					} else if (!flip && tempScale.x < 0) {
						tempScale.x *= -1;
					}
					portraitObj.transform.localScale = tempScale;
				}

				// True only when a bracketed name was not found among Portrait-tagged objects.
				// Callers then load its scene and parse again to pick up the new object.
				return !sceneNotExist;
			}
		}

		return false;
	}

	
	private IEnumerator LoadPortraitAssets(string portraitStr) {
		string portraitScenePrefix = "Portrait_";
		string portraitScenePostfix = "_4";
		// The scene suffix follows screen height: 320 gives _1, 640 gives _3, 1536 gives _5, and
		// any other height gives _4.
		if (UIManager.SCREEN_HEIGHT == 320) {
			portraitScenePostfix = "_1";
		} else if (UIManager.SCREEN_HEIGHT == 640) {
			portraitScenePostfix = "_3";
		} else if (UIManager.SCREEN_HEIGHT == 1536) {
			portraitScenePostfix = "_5";
		}


		// if there is an underscore, we need to load an additional scene
		int loadingScenePos = portraitStr.IndexOf("_");
		if (loadingScenePos != -1) {
			string portraitScene = portraitScenePrefix + portraitStr.Substring(0, loadingScenePos) + portraitScenePostfix;
			yield return Application.LoadLevelAdditiveAsync(portraitScene);


			// setup animations
			GameObject[] portraits = GameObject.FindGameObjectsWithTag("Portrait");
			foreach (GameObject portrait in portraits) {
				// Only portraits without an Animation component are set up, so portraits loaded by
				// earlier scenes are not given duplicate clips.
				if (portrait.animation == null) {
					SetupPortraitAnimations(portrait);
				}
			}

			// add the objects to this scene
			GameObject[] assetManagers = GameObject.FindGameObjectsWithTag("AssetManagerPortrait");
			foreach (GameObject assetManager in assetManagers) {
				// Asset managers are re-parented next to this object and placed one unit deeper in
				// z. They go 1 unit up in y at heights 640 and 320, and 3 units up otherwise.
				// FinaliseConversation later destroys them by the same tag.
				assetManager.transform.parent = this.transform.parent;
				Vector3 assetManagerPos = this.transform.parent.position;
				assetManagerPos.z++;

				// manual offsets for 640 and 320
				if (UIManager.SCREEN_HEIGHT == 640 || UIManager.SCREEN_HEIGHT == 320) {
					assetManagerPos.y++;
				} else {
					assetManagerPos.y += 3;
				}
				assetManager.transform.position = assetManagerPos;
			}
		}
		else {
			yield return false;
		}
		
	}


	private void ShowPanelName(ref string startString, int colNum, ref UIInteractivePanel panel) {
		string portraitName = ScriptMain.instance.GetString(startString, colNum);
		
		// Columns 4 and 5 hold the left and right speaker names. An empty value or "<NONE>" hides
		// the panel and dims that side's portrait. Any panel other than panelNameLeft is treated
		// as the right side.
		if (portraitName.Length > 0 && portraitName != "<NONE>") {
			panel.Reveal();
			SpriteTextExt spriteText = panel.gameObject.GetComponentInChildren<SpriteTextExt>();
			spriteText.Text = portraitName;

			if (panel == panelNameLeft) {
				HighlightPortrait(ref leftPortraitObj, true);
			} else {
				HighlightPortrait(ref rightPortraitObj, true);
			}
		} else {
			panel.Hide();
			if (panel == panelNameLeft) {
				HighlightPortrait(ref leftPortraitObj, false);
			} else {
				HighlightPortrait(ref rightPortraitObj, false);
			}
		}
	}

	private void HidePanelNames() {
		panelNameLeft.Hide();
		panelNameRight.Hide();
	}
	
	private void HighlightPortrait(ref GameObject portrait, bool highlight) {
		if (portrait != null) {
			PackedSprite packedSprite = portrait.GetComponent<PackedSprite>();
			if (packedSprite) {
				// Alpha is kept as is and only RGB changes: 1.0 for the speaker, 0.5 for a dimmed
				// portrait.
				Color fadeColor = packedSprite.color;

				float factor = 0.5f;

				if (highlight) {
					fadeColor.r = 1.0f;
					fadeColor.g = 1.0f;
					fadeColor.b = 1.0f;
				} else {
					fadeColor.r = factor;
					fadeColor.g = factor;
					fadeColor.b = factor;
				}

				packedSprite.SetColor(fadeColor);
			}
		}
	}

	private IEnumerator PlayPortraitInAnimation(GameObject portraitObj, string portraitAnim) {
		if (portraitObj) {
			// Clip names are the parsed animation plus "_in" or "_out", for example "talk_in".
			// They rely on the clips added in SetupPortraitAnimations.
			portraitObj.animation.Play(portraitAnim + "_in");
			while (portraitObj.animation.isPlaying) {
				yield return true;
			}
		}
	}

	private IEnumerator PlayPortraitTransitionAnimation(GameObject portraitObj, string portraitAnim, GameObject oldPortraitObj, string oldPortraitAnim) {
		if (portraitObj) {
			// Same object with the same animation plays nothing. Same object with a new animation
			// plays the old _out, then the new _in, and waits for each.
			if (portraitObj == oldPortraitObj) {
				// portrait didnt change, just the animation, so transition to the new animation
				if (oldPortraitAnim != portraitAnim) {
					portraitObj.animation.Play(oldPortraitAnim + "_out");
					while (portraitObj.animation.isPlaying) {
						yield return true;
					}
					portraitObj.animation.Play(portraitAnim + "_in");
					while (portraitObj.animation.isPlaying) {
						yield return true;
					}
				}
			} else if (oldPortraitObj) {
				// looks like we have to transition from one object to another...

				// move the new portrait to exactly where the old one is
				Vector3 oldPortraitPos = oldPortraitObj.transform.localPosition;
				// Swapping to a different object uses no animation. The new portrait takes the old
				// one's local position, and the old one is parked at world x -30, the same place
				// SetupPortraitAnimations parks new portraits.
				portraitObj.transform.localPosition = oldPortraitPos;

				// now move the old portrait AWAYYYYY
				Vector3 portraitDumpPos = new Vector3(-30, 0, 0);
				oldPortraitObj.transform.position = portraitDumpPos;
			} else {
				portraitObj.animation.Play(portraitAnim + "_in");
				while (portraitObj.animation.isPlaying) {
					yield return true;
				}
			}
		} else if (oldPortraitObj) {
			// The side now has no portrait. The old one plays its _out without being waited on.
			oldPortraitObj.animation.Play(oldPortraitAnim + "_out");
		}
	}

	private IEnumerator PlayPortraitOutAnimation(GameObject portraitObj, string portraitAnim) {
		if (portraitObj) {
			portraitObj.animation.Play(portraitAnim + "_out");
			while (portraitObj.animation.isPlaying) {
				yield return true;
			}
		}
	}

	private void SetupPortraitAnimations(GameObject portraitObj) {
		portraitObj.AddComponent("Animation");
		// With autoplay off, clips play only when requested. Each clip is stored under its own
		// name, so the clip names must follow the "<anim>_in" and "<anim>_out" pattern.
		portraitObj.animation.playAutomatically = false;

		foreach (AnimationClip animationClip in portraitAnimations) {
			portraitObj.animation.AddClip(animationClip, animationClip.name);
		}

		PackedSprite packedSprite = portraitObj.GetComponent<PackedSprite>();
		if (packedSprite) {
			// Portrait sprites are drawn with the game menu's UI camera rather than the camera of
			// the scene they were loaded from.
			packedSprite.SetCamera(ScriptMenuGame.instance.UICamera);
		}
		

		// move the portrait away so if we animate, its not visible
		Vector3 newPos = portraitObj.transform.position;
		newPos.x = -30;
		portraitObj.transform.position = newPos;
	}

	// ---------- CONVERSATION CONTROL -------------
	public void PreInitConversation() {
		// Resets names, choices and text without starting anything, so the panel does not show a
		// previous conversation's leftovers when it appears.
		HidePanelNames();
		HideChoices();
		textDialog.Text = "blank";
	}

	public void InitConversation(string start, string[] nameOverride) {
		HidePanelNames();
		HideChoices();
		textDialog.Text = "blank";

		startString = start;
		this.nameOverride = nameOverride;

		// init the panel
		ScriptMain.instance.managerAudio.PlayAudio("sfx_dialogue_enter");
		panelManager.BringIn(panelDialog, UIPanelManager.MENU_DIRECTION.LEFT);
		// BeginConversation is hooked to the panel's transition, so the conversation logic starts
		// only after the dialog panel has come in. The background fades to half alpha, with 0.5 as
		// the duration argument.
		panelDialog.AddTempTransitionDelegate(BeginConversation);
		Color newColor = fadeBackground.color;
		newColor.a = 0.5f;
		StartCoroutine(ScriptEffect.ColorTransition(fadeBackground, fadeBackground.color, newColor, 0.5f));
	}

	public void FinaliseConversation() {
		// Clearing this stops Update and panelInput from advancing while the panel is dismissed.
		inConversation = false;
		ScriptMain.instance.managerAudio.PlayAudio("sfx_dialogue_exit");
		panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.RIGHT);

		// force all portraits to be destroyed?
		GameObject[] portraits = GameObject.FindGameObjectsWithTag("AssetManagerPortrait");
		foreach (GameObject portrait in portraits) {
			Destroy(portrait);
		}

		StartCoroutine(ScriptEffect.FadeOut(fadeBackground, 0.5f));

		ObjectGameBubble.RefreshAll();
		// Portrait blocking lasts for one conversation only. BlockPortraits must be called again
		// for each conversation.
		blockLeftPortrait = false;
		blockRightPortrait = false;
	}

	private void BeginConversation(UIPanelBase panelDialog, EZTransition transition) {
		// Starts only while the game is in its GAME state. Otherwise inConversation stays false
		// and input is ignored.
		if (ScriptMain.instance.gameState == ScriptMain.GAME_STATE.GAME) {
			StartCoroutine(BeginConversationRoutine());
		}
	}

	private IEnumerator BeginConversationRoutine() {
		inConversation = true;
		fireButtonDown = false;
		// Input is held off until portraits have loaded and the first text is shown.
		canContinue = false;
		stringIndex = -1;

		// reinitialise
		leftPortraitObj = null;
		rightPortraitObj = null;
		leftPortraitStr = null;
		rightPortraitStr = null;
		leftPortraitAnim = null;
		rightPortraitAnim = null;
		showChoices = false;
		ClearChoices();

		// load the portraits if they dont exist

		if (ScriptMain.instance.StringExists(startString)) {
			// now try and show the string
			if (ScriptMain.instance.GetString(startString) == "[*]") {
				canContinue = true;
				ContinueConversation();
			} else {
				// load the portraits
				if (!blockLeftPortrait && ParsePortraitString(ref startString, 2, ref leftPortraitStr, ref leftPortraitObj, ref leftPortraitAnim)) {
					yield return StartCoroutine(LoadPortraitAssets(leftPortraitStr));

					ParsePortraitString(ref startString, 2, ref leftPortraitStr, ref leftPortraitObj, ref leftPortraitAnim);
				} 
		
				if (!blockRightPortrait && ParsePortraitString(ref startString, 3, ref rightPortraitStr, ref rightPortraitObj, ref rightPortraitAnim)) {
					yield return StartCoroutine(LoadPortraitAssets(rightPortraitStr));

					ParsePortraitString(ref startString, 3, ref rightPortraitStr, ref rightPortraitObj, ref rightPortraitAnim);
				}


				// run initial portrait animation pass...
				Coroutine leftAnimRoutine = StartCoroutine(PlayPortraitInAnimation(leftPortraitObj, leftPortraitAnim));
				Coroutine rightAnimRoutine = StartCoroutine(PlayPortraitInAnimation(rightPortraitObj, rightPortraitAnim));

				yield return leftAnimRoutine;
				yield return rightAnimRoutine;
				
				// Panels
				ShowPanelName(ref startString, 4, ref panelNameLeft);
				ShowPanelName(ref startString, 5, ref panelNameRight);
				
				textDialog.Text = startString;

				canContinue = true;
			}
		} else {
			// try the _1 description...
			string startStringNum = startString + "_1";
			bool convStringExists = ScriptMain.instance.StringExists(startStringNum);
			// When there is neither a single nor a numbered start string, a pending
			// post-conversation becomes the start. Its name overrides move over with it, and the
			// post slot is cleared so it runs only once.
			if (!convStringExists && postString != null) {
				startStringNum = postString;
				nameOverride = postNameOverride;

				postString = null;
				postNameOverride = null;

				convStringExists = ScriptMain.instance.StringExists(startStringNum);
			}

			if (convStringExists) {
				// now try and show the string
				if (ScriptMain.instance.GetString(startStringNum) == "[*]") {
					canContinue = true;
					stringIndex = 1;
					ContinueConversation();
				} else {
					// load the portraits
					if (!blockLeftPortrait && ParsePortraitString(ref startStringNum, 2, ref leftPortraitStr, ref leftPortraitObj, ref leftPortraitAnim)) {
						yield return StartCoroutine(LoadPortraitAssets(leftPortraitStr));
						
						ParsePortraitString(ref startStringNum, 2, ref leftPortraitStr, ref leftPortraitObj, ref leftPortraitAnim);
					} 
					
					if (!blockRightPortrait && ParsePortraitString(ref startStringNum, 3, ref rightPortraitStr, ref rightPortraitObj, ref rightPortraitAnim)) {
						yield return StartCoroutine(LoadPortraitAssets(rightPortraitStr));
						
						ParsePortraitString(ref startStringNum, 3, ref rightPortraitStr, ref rightPortraitObj, ref rightPortraitAnim);
					}


					// run initial portrait animation pass...
					Coroutine leftAnimRoutine = StartCoroutine(PlayPortraitInAnimation(leftPortraitObj, leftPortraitAnim));
					Coroutine rightAnimRoutine = StartCoroutine(PlayPortraitInAnimation(rightPortraitObj, rightPortraitAnim));
					yield return leftAnimRoutine;
					yield return rightAnimRoutine;
					
					// Panels
					ShowPanelName(ref startStringNum, 4, ref panelNameLeft);
					ShowPanelName(ref startStringNum, 5, ref panelNameRight);
					

					stringIndex = 1;
					textDialog.Text = startStringNum;

					canContinue = true;
				}
			} else {
				// Nothing to show, so the conversation ends at once. canContinue is reopened so a
				// later start is not blocked.
				ScriptMenuGame.instance.EndConversation();
				canContinue = true;
			}
		}
		yield return false;
	}

	// resume the conversation
	public void ContinueConversation() {
		if (canContinue) {
			CallContinueConversationDelegateQueue();
			StartCoroutine(ContinueConversationRoutine());
		}
	}

	private IEnumerator ContinueConversationRoutine() {
		canContinue = false;

		// if there is a string, we've selected a choice
		// otherwise we want to go onto the next string
		string stringID = choiceID;
		// A pending choice takes priority. Otherwise the step is startString itself (index -1) or
		// startString_N. For example, startString "Intro" with stringIndex 2 runs "Intro_2".
		if (stringID == null) {
			if (stringIndex == -1) {
				stringID = startString;
			} else {
				stringID = startString + "_" + stringIndex;
			}
		} else {
			// remember to reset the start and choice strings
			stringIndex = -1;
			startString = null;
			choiceID = null;
		}

		// run the script, after its completion we can read the loaded strings
		yield return StartCoroutine(ScriptMain.instance.RunConversationScript(this, stringID));

		if (showChoices && ShowChoices()) {
			textDialog.Text = "blank";
			PlayConversationContinueSFX();
			showChoices = false;
		} else {
			if (stringIndex == -1) {
				// Unchanged startString means the step's script did not redirect. A pending
				// post-conversation then becomes the next string.
				if (stringID == startString && postString != null) {
					startString = postString;
					nameOverride = postNameOverride;

					postString = null;
					postNameOverride = null;
				}

				// Example: a choice's script calls Goto("Shop") and "Shop" exists. startString
				// becomes "Shop" with stringIndex -1, which differs from the choice ID, so "Shop"
				// is shown. If Goto found "Shop_1" instead, stringIndex would be 0 and the next
				// branch would step it to 1.
				if (stringID != startString) {
					// run the conversation without trying to add more string numbering
					// were only considering the one string and optionally its left and right portraits...
					yield return StartCoroutine(ContinuePortraitTransitions(startString));

					if (ScriptMain.instance.StringExists(startString) && ScriptMain.instance.GetString(startString) != "[*]") {
						PlayConversationContinueSFX();
						textDialog.Text = startString;
					}
	
					canContinue = true;
				} else {
					// no post conversation, we're done!
					StartCoroutine(EndConversationRoutine());
				}
			} else {
				stringIndex++;

				// try and continue conversation by seeing if we have another string...
				string startStringNum = startString + "_" + stringIndex;
				textDialog.Text = "blank";

				bool convStringExists = ScriptMain.instance.StringExists(startStringNum);
				if (!convStringExists && postString != null) {
					startString = postString;
					startStringNum = postString;
					nameOverride = postNameOverride;
					stringIndex = -1;

					postString = null;
					postNameOverride = null;

					convStringExists = ScriptMain.instance.StringExists(startStringNum);
				}
				
				if (convStringExists) {

					yield return StartCoroutine(ContinuePortraitTransitions(startStringNum));

					if (ScriptMain.instance.GetString(startStringNum) != "[*]") {
						PlayConversationContinueSFX();
						textDialog.Text = startStringNum;
					}
					
					canContinue = true;
				} else {
					yield return StartCoroutine(EndConversationRoutine());
				}
			}
		}

		yield return false;
	}

	private void PlayConversationContinueSFX() {
		// Unity's integer Random.Range excludes its maximum, so this plays one of
		// sfx_dialog_advance1, 2 or 3.
		ScriptMain.instance.managerAudio.PlayAudio("sfx_dialog_advance" + Random.Range(1, 4));
	}

	private IEnumerator EndConversationRoutine() {
		HidePanelNames();

		// The static sound plays only for hint conversations.
		if (ScriptMenuGame.instance.hintConversationRunning) {
			ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
		}

		Coroutine leftAnimRoutine = StartCoroutine(PlayPortraitOutAnimation(leftPortraitObj, leftPortraitAnim));
		Coroutine rightAnimRoutine = StartCoroutine(PlayPortraitOutAnimation(rightPortraitObj, rightPortraitAnim));

		yield return leftAnimRoutine;
		yield return rightAnimRoutine;

		// Hands control back to the game menu once both portraits have finished their
		// out-animations.
		ScriptMenuGame.instance.EndConversation();
	}
	
	private IEnumerator ContinuePortraitTransitions(string stringNum) {
		// store old portraits, in case they get overridden
		GameObject oldLeftPortraitObj = leftPortraitObj;
		string oldLeftPortraitAnim = leftPortraitAnim;
		GameObject oldRightPortraitObj = rightPortraitObj;
		string oldRightPortraitAnim = rightPortraitAnim;
		
		// A "[*]" line skips straight to the next step. This reopens the gate and calls
		// ContinueConversation from within the routine already running.
		if (ScriptMain.instance.GetString(stringNum) == "[*]") {
			canContinue = true;
			ContinueConversation();
		} else {
			// load the portraits
			if (!blockLeftPortrait && ParsePortraitString(ref stringNum, 2, ref leftPortraitStr, ref leftPortraitObj, ref leftPortraitAnim)) {
				yield return StartCoroutine(LoadPortraitAssets(leftPortraitStr));

				ParsePortraitString(ref stringNum, 2, ref leftPortraitStr, ref leftPortraitObj, ref leftPortraitAnim);
			} 
			
			if (!blockRightPortrait && ParsePortraitString(ref stringNum, 3, ref rightPortraitStr, ref rightPortraitObj, ref rightPortraitAnim)) {
				yield return StartCoroutine(LoadPortraitAssets(rightPortraitStr));
				
				ParsePortraitString(ref stringNum, 3, ref rightPortraitStr, ref rightPortraitObj, ref rightPortraitAnim);
			}
			
			
			// run animation pass
			Coroutine leftPortraitTransition = StartCoroutine(PlayPortraitTransitionAnimation(leftPortraitObj, leftPortraitAnim, oldLeftPortraitObj, oldLeftPortraitAnim));
			Coroutine rightPortraitTransition = StartCoroutine(PlayPortraitTransitionAnimation(rightPortraitObj, rightPortraitAnim, oldRightPortraitObj, oldRightPortraitAnim));

			// panels
			ShowPanelName(ref stringNum, 4, ref panelNameLeft);
			ShowPanelName(ref stringNum, 5, ref panelNameRight);
			

			// wait for animation completion...
			yield return leftPortraitTransition;
			yield return rightPortraitTransition;
		}
	}

	public void RunConversationLine(string stringID) {
		// Shows a given string ID with portrait transitions and text, without touching startString
		// or stringIndex.
		StartCoroutine(RunConversationLineRoutine(stringID));
	}

	private IEnumerator RunConversationLineRoutine(string stringID) {
		yield return StartCoroutine(ContinuePortraitTransitions(stringID));
		
		if (ScriptMain.instance.GetString(stringID) != "[*]") {
			textDialog.Text = stringID;
		}
		
		canContinue = true;
	}

	public void SetPostConversation(string postString, string[] nameOverride) {
		this.postString = postString;
		this.postNameOverride = nameOverride; 
	}

	public void SetPostConversation(string postString) {
		this.postString = postString;
		// This overload reuses the current nameOverride, so the follow-up conversation keeps the
		// same name replacements.
		this.postNameOverride = nameOverride; 
	}

	public CONVERSATION_TYPE GetConversationType() {
		return conversationType;
	}

	// script functions
	public void Goto(string ID) {
		startString = ID;

		// A single string is preferred. Otherwise stringIndex 0 makes ContinueConversationRoutine
		// increment to _1 next. If neither form exists, stringIndex is left as it was.
		if (ScriptMain.instance.StringExists(startString)) {
			stringIndex = -1;
		} else if (ScriptMain.instance.StringExists(startString + "_1")) {
			stringIndex = 0;
		}
	}

	public void GotoChoices() {
		showChoices = true;
	}

	public void ClearChoices() {
		for (int i = 0; i < choiceIDs.Length; i++) {
			choiceIDs[i] = null;
		}
	}

	public void On(string[] ID) {
		int a = 0;
		int b = 0;
		// Each new ID is checked against the slots from index 0. A match skips it, and the first
		// empty slot receives it unless its stored value is "OFF". When all slots are full and
		// none match, the remaining IDs are dropped.
		while ((a < choiceIDs.Length) && (b < ID.Length)) {
			// if there is nothing here, put the new string here
			if (choiceIDs[a] == null) {
				// dont put in a string if its off
				// the game also uses this data so proceed with caution
				if (ScriptMain.instance.Get(ID[b]) != "OFF") {
					choiceIDs[a] = ID[b];
				}
				// The slot scan starts again at 0 for each new ID, so an ID already present in a
				// later slot is still found before it could be inserted twice.
				a = 0;
				b++;
			} else if (choiceIDs[a] == ID[b]) {
				// something here, see if its the same as the new one we want to insert
				// if so, move onto the next new thing we want to insert
				a = 0;
				b++;
			} else {
				a++;
			}
		}

		// Sorting puts the non-null IDs first, in ascending order, so choices always appear by ID
		// and not in the order they were added.
		System.Array.Sort<string>(choiceIDs, OptionCompare);
	}

	public void Off(string[] ID) {
		for (int b = 0; b < ID.Length; b++) {
			for (int a = 0; a < choiceIDs.Length; a++) {
				if (ID[b] == choiceIDs[a]) {
					choiceIDs[a] = null;
					break;
				}
			}
		}

		// Re-sorting fills the gaps left by removed IDs, which keeps the non-null IDs at the front
		// as ShowChoices and the wrap-around need.
		System.Array.Sort<string>(choiceIDs, OptionCompare);
	}

	public void OffForever(string[] ID) {

		Off(ID);

		foreach (string s in ID) {
			// Storing "OFF" under each ID makes On skip that ID in later calls, so it stays
			// removed.
			ScriptMain.instance.Set(s, "OFF");
		}
	}

	public void BlockPortraits(bool left, bool right) {
		blockLeftPortrait = left;
		blockRightPortrait = right;
	}

	/// <summary>
	/// Nulls sort after every string. Two non-null values compare with string.CompareTo. Example:
	/// {null, "B", "A", null} sorts to {"A", "B", null, null}.
	/// </summary>
	private static int OptionCompare(string x, string y) {
		if (x == null) {
			if (y == null) {
				return 0;
			} else {
				return 1;
			}
		} else {
			if (y == null) {
				return -1;
			} else {
				return x.CompareTo(y);
			}
		}
	}
}
