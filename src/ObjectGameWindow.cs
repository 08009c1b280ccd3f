using UnityEngine;

/// <summary>
/// Window piece; open and closed play the same animation picked by piece.
/// </summary>
public class ObjectGameWindow : ObjectGame
{
	// public/private field
	private static string[] windowNames = new string[]
	{
		"Window01",
		"Window02",
		"Window03"
	};
	public PIECE piece;
	
	public STATE currentState;
	
	// -------------------------------------------------------------------
	// OnAwake(), code run when script gameobject is instantiated.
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
			switch(currentState)
			{
			case STATE.OPEN:
				UpdateStateOpen();
				break;
			case STATE.CLOSED:
				UpdateStateClosed();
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
	// UpdateStateOpen()
	// -------------------------------------------------------------------
	void UpdateStateOpen()
	{
		// did our state change in this frame?
		if(lastState != STATE.OPEN)
		{
			// Indexed by (int)piece, so PIECE and windowNames must stay in the same order and
			// length.
			string animName = windowNames[(int)piece];
			sprite.PlayAnim(animName);
		}
	}
	
	// -------------------------------------------------------------------
	// UpdateStateClosed()
	// -------------------------------------------------------------------
	void UpdateStateClosed()
	{
		// did our state change in this frame?
		if(lastState != STATE.CLOSED)
		{
			string animName = windowNames[(int)piece];
			sprite.PlayAnim(animName);
		}
	}

	// -------------------------------------------------------------------
	// GizmoImageName()
	// -------------------------------------------------------------------
	protected override string GizmoImageName()
	{
		int rotation = (int)Quaternion.Euler(0,0,-transform.rotation.eulerAngles.z).eulerAngles.z;
		string rotationDir = rotation == 0 ? string.Empty : "" + rotation;
		string folderExt = rotation != 0 ? "FlipArt/" : string.Empty;
		string folderSub = rotation != 0 ? "/" : string.Empty;
		string anim = windowNames[(int)piece];
		return "LevelEditor/" + (folderExt + rotationDir + "" + folderSub + "Art/Objects/General/" + objectNames[(int)objectGameType] + "/" + anim + ".png");
	}

	// -------------------------------------------------------------------
	// GizmoAssetName()
	// -------------------------------------------------------------------
	protected override string GizmoAssetName()
	{
		string anim = windowNames[(int)piece];
		return "assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" + anim + ".png";
	}

	// -------------------------------------------------------------------
	// CanMove()
	// -------------------------------------------------------------------
	public override bool CanMove(DIRECTION direction)
	{
		// Same checks as the mirror double: windows are never pushed along a chain and never move
		// onto the player.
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
			if(toCheck.pushable == true || toCheck.pullable == true)
			{
				return false;
			}
		}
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
		if(objPlayer)
		{
			return false;
		}

		// can move in given direction
		return true;
	}

	// enums
	public enum PIECE
	{
		WINDOW01,
		WINDOW02,
		WINDOW03,
	};

	// enums
	public enum STATE
	{
		OPEN,
		CLOSED,
		NONE,
	};
}
