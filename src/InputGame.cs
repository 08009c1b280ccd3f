/*
 * Maps logical game inputs to Unity axis and button names, for the keyboard and for one detected
 * controller layout. Awake picks the layout by matching connected joystick names against
 * joystickStrings. Each query then reads the keyboard row and the detected row of inputMap and
 * combines the two. UpdateInput caches movement and two action buttons each time it is called,
 * zeroing them while the game is paused. GetSelection turns button presses or full axis deflection
 * into moves through a menu grid.
 */
using UnityEngine;

public class InputGame : MonoBehaviour {
	/// <summary>
	/// Column index into inputMap; TOTAL sets the array width and also means that no button is
	/// latched in holdButton.
	/// </summary>
	public enum INPUT_TYPE {
		HORIZONTAL,
		VERTICAL,
		FIRE1,
		FIRE2,
		CONFIRM,
		MENU,
		BACK,
		DIALOG_ADVANCE,
		QUEST_LOG,
		HINT,
		RESET,
		SELECT_UP,
		SELECT_DOWN,
		SELECT_LEFT,
		SELECT_RIGHT,
		SELECT_HORIZONTAL,
		SELECT_VERTICAL,
		HORIZONTAL_ALT,
		VERTICAL_ALT,
		SELECT_HORIZONTAL_ALT,
		SELECT_VERTICAL_ALT,
		TOTAL,
	}
	

	/// <summary>
	/// Row index into inputMap and joystickStrings. NONE is the keyboard row and the default when
	/// no device name matches.
	/// </summary>
	public enum JOYSTICK {
		NONE,
		PC_XBOX,
		MAC_XBOX,
		MAC_PS3,
		TOTAL,
	}
	
	/// <summary>
	/// Index i holds the device name Unity reports for layout i. Slot 0 is never compared, because
	/// Awake starts matching at 1.
	/// </summary>
	public static string[] joystickStrings = 
	new string[(int)JOYSTICK.TOTAL] {
		string.Empty,
		"Controller (XBOX 360 For Windows)",
		"Microsoft Wireless 360 Controller",
		"Sony PLAYSTATION(R)3 Controller"
	};

	
	/// <summary>
	/// A null entry means the input has no binding on that device and reads as false or 0. One
	/// binding can serve several inputs; for example, Joy_Button_0 drives FIRE1, CONFIRM and
	/// DIALOG_ADVANCE on the PC_XBOX row.
	/// </summary>
	public static string[,] inputMap = 
	new string[(int)JOYSTICK.TOTAL, (int)INPUT_TYPE.TOTAL] {
		{
		"Horizontal",
		"Vertical",
		"Fire1",
		"Fire2",
		"Confirm",
		"Menu",
		"Back",
		"DialogAdvance",
		"QuestLog",
		"Hint",
		"ResetRoom",
		"SelectUp",
		"SelectDown",
		"SelectLeft",
		"SelectRight",
		null,
		null,
		null,
		null,
		null,
		null
		},
		
		{
		"Joy_Axis_X",
		"Joy_Axis_Y",
		"Joy_Button_0",//A
		"Joy_Button_2",//Y
		"Joy_Button_0",//A
		"Joy_Button_7",//SELECT
		"Joy_Button_1",//B
		"Joy_Button_0",//A
		"Joy_Button_6",//START
		"Joy_Button_1",//B
		"Joy_Button_3",//X
		null,
		null,
		null,
		null,
		"Joy_Axis_6",//DPADH
		"Joy_Axis_7",//DPADV
		"Joy_Axis_6",//DPADH
		"Joy_Axis_7",//DPADV
		"Joy_Axis_X",//HORIZONTAL
		"Joy_Axis_Y"//VERTICAL
		},
		
		{
		"Joy_Axis_X",
		"Joy_Axis_Y",
		"Joy_Button_16",//A
		"Joy_Button_18",//Y
		"Joy_Button_16",//A
		"Joy_Button_9",//SELECT
		"Joy_Button_17",//B
		"Joy_Button_16",//A
		"Joy_Button_10",//START
		"Joy_Button_17",//B
		"Joy_Button_19",//X
		"Joy_Button_5",
		"Joy_Button_6",
		"Joy_Button_7",
		"Joy_Button_8",
		"Joy_Axis_X",
		"Joy_Axis_Y",
		null,
		null,
		null,
		null
		},

		{
		"Joy_Axis_X",
		"Joy_Axis_Y",
		"Joy_Button_14",//A
		"Joy_Button_15",//Y
		"Joy_Button_14",//A
		"Joy_Button_0",//SELECT
		"Joy_Button_13",//B
		"Joy_Button_14",//A
		"Joy_Button_3",//START
		"Joy_Button_13",//B
		"Joy_Button_12",//X
		"Joy_Button_4",
		"Joy_Button_6",
		"Joy_Button_7",
		"Joy_Button_5",
		"Joy_Axis_X",//DPADH
		"Joy_Axis_Y",//DPADV
		null,
		null,
		null,
		null
		}
	};
	
	public enum SELECTION {
		LEFT, RIGHT, UP, DOWN, NONE
	}
	
	private float horizontal;
	private float vertical;
	private bool action1;
	private bool action2;
	
	/// <summary>
	/// The input latched by GetButton with hold. While it stays pressed, every GetButton call
	/// returns false, whichever input it asks about.
	/// </summary>
	private INPUT_TYPE holdButton = INPUT_TYPE.TOTAL;
	/// <summary>
	/// These are static, so all InputGame instances share the last selector axis values that
	/// GetSelection compares against.
	/// </summary>
	private static float lastSelectorAxisH = 0.0f;
	private static float lastSelectorAxisV = 0.0f;
	
	/// <summary>
	/// Stays at the enum default, NONE, when no connected device name matches a known layout.
	/// </summary>
	private JOYSTICK joystick;
	
	void Awake () {
		bool stringFound = false;
		
		// Stops at the first connected device whose name matches a known layout; any later devices
		// are not checked.
		foreach(string str in Input.GetJoystickNames()) {
			for(int i = 1; i < joystickStrings.Length; i++) {
				if(str == joystickStrings[i]) {
					joystick = (JOYSTICK)i;
					stringFound = true;
					break;
				}
			}
			
			if(stringFound) break;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateInput() {
		// The primary and alternate axes are added, so using both at once can give a magnitude
		// above 1.
		horizontal = GetAxis(INPUT_TYPE.HORIZONTAL) + GetAxis(INPUT_TYPE.HORIZONTAL_ALT);
		vertical = GetAxis(INPUT_TYPE.VERTICAL) + GetAxis(INPUT_TYPE.VERTICAL_ALT);
		action1 = GetButton(INPUT_TYPE.FIRE1);
		action2 = GetButton(INPUT_TYPE.FIRE2);
		
		// The devices are still read while paused, but the cached values are overwritten with
		// neutral ones.
		if(ScriptMain.instance.IsPaused()) {
			horizontal = 0;
			vertical = 0;
			action1 = false;
			action2 = false;
		}
	}
	
	public void ClearAllInput()
	{
		horizontal = 0;
		vertical = 0;
		action1 = false;
		action2 = false;
	}
	
	public bool GetButton(INPUT_TYPE inputType) {
		return GetButton(inputType, false);
	}
	
	public bool GetButton(INPUT_TYPE inputType, bool hold) {
		
		// A release is only noticed during a GetButton call, and the latch is cleared on the same
		// call that then reads the requested input.
		if(holdButton != INPUT_TYPE.TOTAL) {
			if(!GetButtonDirect(holdButton))
				holdButton = INPUT_TYPE.TOTAL;
			else
				return false;
		}
		
		bool result = GetButtonDirect(inputType);
		
		if(result && hold)
			holdButton = inputType;
		
		return result;
	}
	
	bool GetButtonDirect(INPUT_TYPE inputType)
	{
		// Pressed if either the keyboard binding or the joystick binding is down. Null bindings
		// are skipped rather than passed to Input.GetButton.
		return
		(
			(inputMap[(int)JOYSTICK.NONE, (int)inputType] == null ? false :
				Input.GetButton(inputMap[(int)JOYSTICK.NONE, (int)inputType]))
		||
			(inputMap[(int)joystick, (int)inputType] == null ? false :
				Input.GetButton(inputMap[(int)joystick, (int)inputType]))
		);
	}
	
	public bool GetButtonDown(INPUT_TYPE inputType) {
		bool result1 = inputMap[(int)JOYSTICK.NONE, (int)inputType] == null ? false :
			Input.GetButtonDown(inputMap[(int)JOYSTICK.NONE, (int)inputType]);
			
		bool result2 = inputMap[(int)joystick, (int)inputType] == null ? false :
			Input.GetButtonDown(inputMap[(int)joystick, (int)inputType]);
			
		return result1 || result2;
	}
	
	public float GetAxis(INPUT_TYPE inputType) {
		// The joystick term is skipped when the layout is NONE, so the keyboard row is not counted
		// twice.
		return (inputMap[(int)JOYSTICK.NONE, (int)inputType] == null ? 0.0f :
			Input.GetAxis(inputMap[(int)JOYSTICK.NONE, (int)inputType])) +
			((int)joystick == 0 ? 0.0f :
			(inputMap[(int)joystick, (int)inputType] == null ? 0.0f :
			Input.GetAxis(inputMap[(int)joystick, (int)inputType])));
	}
	
	public float GetHorizontal() {
		return horizontal;
	}
	
	public float GetVertical() {
		return vertical;
	}
	
	public bool GetAction1() {
		return action1;
	}
	
	public bool GetAction2() {
		return action2;
	}
	
	public SELECTION GetSelection() {
		bool left = GetButtonDown(INPUT_TYPE.SELECT_LEFT);
		bool right = GetButtonDown(INPUT_TYPE.SELECT_RIGHT);
		bool up = GetButtonDown(INPUT_TYPE.SELECT_UP);
		bool down = GetButtonDown(INPUT_TYPE.SELECT_DOWN);
		
		float sh = GetAxis(INPUT_TYPE.SELECT_HORIZONTAL) + GetAxis(INPUT_TYPE.SELECT_HORIZONTAL_ALT);
		float sv = GetAxis(INPUT_TYPE.SELECT_VERTICAL) + GetAxis(INPUT_TYPE.SELECT_VERTICAL_ALT);
		
		// Edge detection: a move fires only when the axis value has changed and is at full
		// deflection, so holding the stick at 1.0 gives one move rather than one per frame.
		if(lastSelectorAxisH != sh) {
			if(sh >= 1.0f)
				right = true;
			else if(sh <= -1.0f)
				left = true;
			
			lastSelectorAxisH = sh;
		}
		
		if(lastSelectorAxisV != sv) {
			if(sv >= 1.0f)
				up = true;
			else if(sv <= -1.0f)
				down = true;
			
			lastSelectorAxisV = sv;
		}
		
		// When several directions fire together, the priority is left, then right, then up, then
		// down.
		if(left)
			return SELECTION.LEFT;
		else if(right)
			return SELECTION.RIGHT;
		else if(up)
			return SELECTION.UP;
		else if(down)
			return SELECTION.DOWN;
		
		return SELECTION.NONE;
	}
	
	public int GetSelection(int currentSelection, int rows, int cols) {
		return GetSelection(currentSelection, rows, cols, true);
	}
	
	public int GetSelection(int currentSelection, int rows, int cols, bool wrap) {
		SELECTION selection = GetSelection();
		
		return GetSelection(selection, currentSelection, rows, cols, wrap);
	}
	
	public int GetSelection(
		SELECTION inputSelection,
		int currentSelection,
		int rows,
		int cols,
		bool wrap = true) {
		// currentSelection is a row-major index into a rows x cols grid: index = row * cols + col.
		if(inputSelection != SELECTION.NONE) {
			if(inputSelection == SELECTION.LEFT) {
				if(cols > 0) {
					if(wrap) {
						currentSelection--;
						// Example with cols 4 and selection 4 (row 1, col 0): the index drops to
						// 3, (3+1)%4 == 0, so adding 4 gives 7, the end of the same row.
						if((currentSelection + 1) % cols == 0) {
							currentSelection += cols;
						}
					} else {
						currentSelection = System.Math.Max(0, currentSelection - 1);
					}
				}
			} else if(inputSelection == SELECTION.RIGHT) {
				if(cols > 0) {
					if(wrap) {
						currentSelection++;
						// Example with cols 4 and selection 7: the index rises to 8, 8%4 == 0, so
						// subtracting 4 gives 4, the start of the same row.
						if(currentSelection % cols == 0) {
							currentSelection -= cols;
						}
					} else {
						currentSelection = System.Math.Min(cols - 1, currentSelection + 1);
					}
				}
			} else if(inputSelection == SELECTION.UP) {
				if(rows > 0) {
					if(wrap) {
						// Example with rows 3, cols 4 and selection 1: 1-4 = -3, and adding 12
						// gives 9, the same column on the last row.
						currentSelection -= cols;
						if(currentSelection < 0) {
							int maxSelections = cols * rows;
							currentSelection += maxSelections;
						}
					} else {
						if(currentSelection >= cols) {
							currentSelection -= cols;
						}
					}
				}
			} else if(inputSelection == SELECTION.DOWN) {
				if(rows > 0) {
					if(wrap) {
						currentSelection += cols;
						int maxSelections = cols * rows;
						// Example with rows 3, cols 4 and selection 9: 9+4 = 13, which is 12 or
						// more, so subtracting 12 gives 1, the same column on the top row.
						if(currentSelection >= maxSelections)
							currentSelection -= maxSelections;
					} else {
						// Without wrap, the move happens only when the selection is not already on
						// the last row.
						if(currentSelection < cols * (rows - 1)) {
							currentSelection += cols;
						}
					}
				}
			}
		}
		
		return currentSelection;
	}
}
