/*
 * Runs a mirror object through a hide-and-show cycle driven by each physics tick. ToggleHidden
 * starts a DISAPPEAR or APPEAR animation, and UpdateState hands off to one handler per state; each
 * handler does its entry work only on the tick the state first differs from lastState. When an
 * animation ends, the handler chains to DISAPPEARED, which stores the position and sends the
 * object to limbo, or to APPEARED. APPEAR puts the object back at the stored spot. CanMove reads
 * the neighbours in a direction and refuses any cell that is occupied or blocking.
 */
using UnityEngine;

public class ObjectGameSplitMirror : ObjectGame
{
	// public/private fields
	public STATE currentState = STATE.APPEARED;
	/// <summary>
	/// Only stored and read back through SetForm and GetForm; nothing else in this class uses it.
	/// </summary>
	public FORM currentForm;
	/// <summary>
	/// CanMove takes a parameter with the same name, which hides this field inside that method.
	/// </summary>
	private DIRECTION direction;
	
	// -------------------------------------------------------------------
	// OnAwake()
	// -------------------------------------------------------------------
	protected override void Awake()
	{
		// call base class function
		base.Awake();
	}
	
	// -------------------------------------------------------------------
	// Start(), initializes variables
	// -------------------------------------------------------------------
	protected override void Start()
	{
		// call base class function
		base.Start();
	}
	
	// -------------------------------------------------------------------
	// FixedUpdate(), it's all about the sprite state
	// -------------------------------------------------------------------
	void FixedUpdate()
	{
		UpdateState();
	}

	// -------------------------------------------------------------------
	// SetDirection()
	// -------------------------------------------------------------------
	public void SetDirection(DIRECTION dir)
	{
		direction = dir;
	}

	// -------------------------------------------------------------------
	// GetDirection()
	// -------------------------------------------------------------------
	public DIRECTION GetDirection()
	{
		return direction;
	}

	// -------------------------------------------------------------------
	// SetForm()
	// -------------------------------------------------------------------
	public void SetForm(FORM newForm)
	{
		currentForm = newForm;
	}

	// -------------------------------------------------------------------
	// GetForm()
	// -------------------------------------------------------------------
	public FORM GetForm()
	{
		return currentForm;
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
			// Captured before the handlers run. If a handler switches state during this tick,
			// lastState still records the old state, so the new state differs from lastState on
			// the next tick and its entry action fires. Example: DISAPPEAR finishes and calls
			// ChangeState(DISAPPEARED), lastState is stored as DISAPPEAR, and on the next tick the
			// Disappeared animation plays and the object goes to limbo.
			STATE lastState = currentState;
			switch(currentState)
			{
			case STATE.DISAPPEARED:
				UpdateStateDisappeared();
				break;
			case STATE.APPEAR:
				UpdateStateAppear();
				break;
			case STATE.DISAPPEAR:
				UpdateStateDisappear();
				break;
			case STATE.APPEARED:
				UpdateStateAppeared();
				break;
			}
			
			// remember the last state
			this.lastState = lastState;
		}
	}
	
	// -------------------------------------------------------------------
	// ChangeState(), set new state for the sprite
	// -------------------------------------------------------------------
	public override void ChangeState(int newState)
	{
		// The int is cast with no range check; values follow the STATE order below, so 1 is
		// DISAPPEARED and 4 is APPEARED.
		currentState = (STATE)newState;
	}
	
	// private variables
	private STATE lastState = STATE.NONE;
	
	// -------------------------------------------------------------------
	// UpdateStateDisappeared()
	// -------------------------------------------------------------------
	void UpdateStateDisappeared()
	{
		// did our state change in this frame?
		if(lastState != STATE.DISAPPEARED)
		{
			sprite.PlayAnim("Disappeared");
			// The position is stored before SendToLimbo moves the object, so UpdateStateAppear can
			// put it back.
			savedPosition = transform.position;
			SendToLimbo(gameObject);
		}
	}
	
	// -------------------------------------------------------------------
	// UpdateStateAppear()
	// -------------------------------------------------------------------
	void UpdateStateAppear()
	{
		// did our state change in this frame?
		if(lastState != STATE.APPEAR)
		{
			// restore position and play anim
			transform.position = savedPosition;
			sprite.PlayAnim("Appear");
		}
		
		// finished animating?
		if(!sprite.IsAnimating())
		{
			// IsAnimating is tested from the first tick of APPEAR, so the state holds until the
			// Appear animation stops.
			ChangeState((int)STATE.APPEARED);
		}
	}

	/// <summary>
	/// Holds the zero vector until DISAPPEARED has been entered once; only that entry writes it.
	/// </summary>
	private UnityEngine.Vector3 savedPosition;
	
	// -------------------------------------------------------------------
	// UpdateStateDisappear()
	// -------------------------------------------------------------------
	void UpdateStateDisappear()
	{
		// did our state change in this frame?
		if(lastState != STATE.DISAPPEAR)
		{
			sprite.PlayAnim("Disappear");
		}
		
		// finished animating?
		if(!sprite.IsAnimating())
		{
			// DISAPPEARED's entry work runs on the following tick, once UpdateState has recorded
			// DISAPPEAR as lastState.
			ChangeState((int)STATE.DISAPPEARED);
		}
	}
	
	// -------------------------------------------------------------------
	// UpdateStateAppeared()
	// -------------------------------------------------------------------
	void UpdateStateAppeared()
	{
		// did our state change in this frame?
		if(lastState != STATE.APPEARED)
		{
			sprite.PlayAnim("Appeared");
		}
	}
	
	// -------------------------------------------------------------------
	// ToggleHidden()
	// -------------------------------------------------------------------
	public void ToggleHidden()
	{
		// toggle the current state
		if(currentState == STATE.DISAPPEARED)
		{
			// Only a fully DISAPPEARED mirror appears again; any other state, including APPEAR
			// part-way through, switches to DISAPPEAR.
			ChangeState((int)STATE.APPEAR);
		}
		else
		{
			ChangeState((int)STATE.DISAPPEAR);
		}
	}
	
	// -------------------------------------------------------------------
	// GizmoImageName()
	// -------------------------------------------------------------------
	protected override string GizmoImageName()
	{
		// Negating z and reading eulerAngles back gives an angle from 0 to 360, with the fraction
		// dropped by the cast. For example, a z rotation of 90 gives 270 and the path
		// LevelEditor/FlipArt/270/Art/Objects/General/Door/Door0001.png, while 0 gives
		// LevelEditor/Art/Objects/General/Door/Door0001.png.
		int rotation = (int)Quaternion.Euler(0,0,-transform.rotation.eulerAngles.z).eulerAngles.z;
		string rotationDir = rotation == 0 ? string.Empty : "" + rotation;
		string folderExt = rotation != 0 ? "FlipArt/" : string.Empty;
		string folderSub = rotation != 0 ? "/" : string.Empty;
		return "LevelEditor/" + (folderExt + rotationDir + "" + folderSub + "Art/Objects/General/Door/Door0001.png");
	}

	// -------------------------------------------------------------------
	// GizmoAssetName()
	// -------------------------------------------------------------------
	protected override string GizmoAssetName()
	{
		return "assets/3_raw/Art/Objects/General/Door/Door0001.png";
	}

	// -------------------------------------------------------------------
	// CanMove()
	// -------------------------------------------------------------------
	public override bool CanMove(DIRECTION direction)
	{
		// Each lookup reads what the neighbour in the given direction holds; the direction used is
		// the argument, not the field.
		GameObject objTile = GetTile(direction);
		GameObject objGame = GetObjectGame(direction);
		GameObject objGameAct = GetObjectGamePushable(direction);
		GameObject objNPC = GetObjectNPC(direction);
		GameObject objPlayer = GetObjectPlayer(direction);
		ObjectBase toCheck = null;
		
		// check to see whether something else is blocking our movement
		if(objTile)
		{
			toCheck = objTile.GetComponent<ObjectBase>();
			if(toCheck.blocking == true)
			{
				return false;
			}
		}
		if(objGame)
		{
			toCheck = objGame.GetComponent<ObjectBase>();
			if(toCheck.blocking == true)
			{
				return false;
			}
			// A pushable or pullable object ahead stops the mirror instead of being pushed along.
			if(toCheck.pushable == true || toCheck.pullable == true)
			{
				return false;
			}
		}
		// Anything in the pushable slot blocks, whatever its flags.
		if(objGameAct)
		{
			return false;
		}
		if(objNPC)
		{
			toCheck = objNPC.GetComponent<ObjectBase>();
			if(toCheck.blocking == true)
			{
				return false;
			}
		}
		// A player ahead always blocks, with no check of a blocking flag.
		if(objPlayer)
		{
			return false;
		}

		// can move in given direction
		return true;
	}
	
	// enums
	public enum FORM
	{
		HUMAN,
		WOLF,
		WOLF_ALPHONSE,
	};

	// enums
	public enum STATE
	{
		/// <summary>
		/// NONE is 0 and is the starting lastState, so the first tick with a sprite runs the entry
		/// action of the starting state, APPEARED by default.
		/// </summary>
		NONE,
		DISAPPEARED,
		APPEAR,
		DISAPPEAR,
		APPEARED,
	};
}
