using UnityEngine;

/// <summary>
/// Pressure switch whose sprite animation follows currentState; the animation plays only on the
/// frame the state changes, so setting the same state again never replays it.
/// </summary>
public class ObjectGamePressureSwitch : ObjectGame
{
	// public/private fields
	public STATE currentState;
		/// <summary>
		/// Chooses between the "Up"/"Down" and "Up2"/"Down2" animation sets; anything other than
		/// INDOOR gets the second set.
		/// </summary>
		public TYPE type;
	
	
	// -------------------------------------------------------------------
	// Start(), initializes variables
	// -------------------------------------------------------------------
	protected override void Start()
	{
		// call base class function
		base.Start();
	}
	
	// -------------------------------------------------------------------
	// OnAwake(), code run when script gameobject is instantiated.
	// -------------------------------------------------------------------
	protected override void Awake()
	{
		// call base class function
		base.Awake();
	}
	
	// -------------------------------------------------------------------
	// FixedUpdate(), it's all about the sprite state
	// -------------------------------------------------------------------
	void FixedUpdate()
	{
		UpdateState();
	}

	// -------------------------------------------------------------------
	// GetCurrentState()
	// -------------------------------------------------------------------
	public override int GetCurrentState()
	{
		return (int)currentState;
	}

	// -------------------------------------------------------------------
	// UpdateState(), update the sprite states
	// -------------------------------------------------------------------
	void UpdateState()
	{
		// no need to update sprite state if we don't have a sprite
		if(sprite != null)
		{
			// NONE has no case, so a switch set to NONE plays nothing but still records NONE as
			// the last state.
			switch(currentState)
			{
			case STATE.UP:
				UpdateStateUp();
				break;
			case STATE.DOWN:
				UpdateStateDown();
				break;
			}
			
			// remember the last state
			lastState = currentState;
		}
	}
	
	// -------------------------------------------------------------------
	// ChangeState(), set new state for the sprite
	// -------------------------------------------------------------------
	public void ChangeState(STATE newState)
	{
		currentState = newState;
	}
	
	// private variables
	private STATE lastState = STATE.NONE;
	
	// -------------------------------------------------------------------
	// UpdateStateUp()
	// -------------------------------------------------------------------
	void UpdateStateUp()
	{
		// did our state change in this frame?
		if(lastState != STATE.UP)
		{
			// interior vs exterior animations
			if(type == TYPE.INDOOR)
			{
				sprite.PlayAnim("Up");
			}
			else
			{
				sprite.PlayAnim("Up2");
			}
		}
	}
	
	// -------------------------------------------------------------------
	// UpdateStateDown()
	// -------------------------------------------------------------------
	void UpdateStateDown()
	{
		// did our state change in this frame?
		if(lastState != STATE.DOWN)
		{
			// interior vs exterior animations
			if(type == TYPE.INDOOR)
			{
				sprite.PlayAnim("Down");
			}
			else
			{
				sprite.PlayAnim("Down2");
			}
		}
	}
	
	// -------------------------------------------------------------------
	// ToggleState
	// -------------------------------------------------------------------
	public void ToggleState()
	{
		// toggle the current state
		ChangeState(currentState == STATE.UP ? STATE.DOWN : STATE.UP);
	}

	// -------------------------------------------------------------------
	// GizmoImageName()
	// -------------------------------------------------------------------
	protected override string GizmoImageName()
	{
		// Negating z and re-wrapping through Euler keeps the result in 0..359, so a 90 degree
		// rotation gives 270 and names the folder "FlipArt/270/".
		int rotation = (int)Quaternion.Euler(0,0,-transform.rotation.eulerAngles.z).eulerAngles.z;
		// An unrotated switch adds no rotation prefix, giving
		// "LevelEditor/Art/Objects/General/<name>/Up.png".
		string rotationDir = rotation == 0 ? string.Empty : "" + rotation;
		string folderExt = rotation != 0 ? "FlipArt/" : string.Empty;
		string folderSub = rotation != 0 ? "/" : string.Empty;
		// The editor gizmo always shows the Up frame, whatever the current state.
		return "LevelEditor/" + (folderExt + rotationDir + "" + folderSub + "Art/Objects/General/" + objectNames[(int)objectGameType] + "/Up.png");
	}

	// -------------------------------------------------------------------
	// GizmoAssetName()
	// -------------------------------------------------------------------
	protected override string GizmoAssetName()
	{
		return "assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/Up.png";
	}

	// enums
	public enum TYPE
	{
		INDOOR,
			OUTDOOR,
	};

	// enums
	public enum STATE
	{
		UP,
		DOWN,
		/// <summary>
		/// NONE is last and is only the starting value of lastState, so the first FixedUpdate with
		/// a sprite always plays an animation.
		/// </summary>
		NONE,
		ACTIVE = DOWN,
		INACTIVE = UP,
	};
}
