/*
 * Shows or removes one of twenty bridge pieces, and piece selects the matching animation and gizmo
 * file name from bridgeNames. OFF hides the sprite and deactivates the GameObject, then destroys
 * with water any pushable object found there. ON plays the piece animation and reactivates the
 * object. ToggleState flips between the two states and plays a raise or lower sound, except during
 * room transitions. It also applies the change at once.
 */
using UnityEngine;

public class ObjectGameBridge : ObjectGame
{
	public enum PIECE{ BRIDGE01, BRIDGE02, BRIDGE03, BRIDGE04, BRIDGE05, BRIDGE06, BRIDGE07, BRIDGE08, BRIDGE09, BRIDGE10,
		               BRIDGE11, BRIDGE12, BRIDGE13, BRIDGE14, BRIDGE15, BRIDGE16, BRIDGE17, BRIDGE18, BRIDGE19, BRIDGE20 };
	
	public enum STATE{ OFF, ON, NONE };
	
	public PIECE piece = PIECE.BRIDGE01;
	public STATE currentState = STATE.ON;	
	private STATE lastState = STATE.NONE;
		
	/// <summary>
	/// Indexed by (int)piece, so it must keep one entry per PIECE value, in the same order.
	/// </summary>
	static string[] bridgeNames = new string[]	
	{ "Bridge01","Bridge02","Bridge03","Bridge04","Bridge05","Bridge06","Bridge07","Bridge08","Bridge09","Bridge10",
	  "Bridge11","Bridge12","Bridge13","Bridge14","Bridge15","Bridge16","Bridge17","Bridge18","Bridge19","Bridge20" };
	
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	void FixedUpdate()
	{
		UpdateState();	
	}
	
	public override int GetCurrentState()
	{
		return (int)currentState;
	}
	
	private void UpdateState()
	{
		if(sprite != null)
		{	
			switch(currentState)
			{
				case STATE.OFF:
					UpdateStateOff();
					break;
				case STATE.ON:
					UpdateStateOn();
					break;
			}
			
			lastState = currentState;
		}
	}
	
	public override void ChangeState(int newState)
	{
		currentState = (STATE)newState;
	}
	
	private void UpdateStateOff()
	{
		if(lastState != STATE.OFF)
		{
			sprite.Hide(true);
			gameObject.active = false;
			
			GameObject pushable = GetObjectGamePushable(DIRECTION.NONE);
			if(pushable)
			{
				ObjectGame go = pushable.GetComponent<ObjectGame>();
				if(go)
				{
					go.DestroyWithWater();
				}
			}
		}
	}
	
	private void UpdateStateOn()
	{
		if(lastState != STATE.ON)
		{
			sprite.PlayAnim(bridgeNames[(int)piece]);
			sprite.Hide(false);
			gameObject.active = true;
		}
	}
	
	public void ToggleState()
	{
		//check if we are transitioning into another room
		bool isTransitioning = ManagerGame.instance.IsTransitioning();
		
		if(currentState == STATE.OFF)
		{
			ChangeState((int)STATE.ON);
			//don't play sound if we are trasitioning between rooms
			if(isTransitioning == false)
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_bridge_raise");
			}
		}
		else
		{
			ChangeState((int)STATE.OFF);
			//don't play sound if we are trasitioning between rooms
			if(isTransitioning == false)
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_bridge_lower");
			}
		}
		
		// Called directly because an inactive GameObject gets no FixedUpdate, so an OFF bridge
		// would otherwise never run its ON entry.
		UpdateState();
	}
	
	protected override string GizmoImageName()
	{	
		// Negates the z rotation and lets Quaternion.Euler normalize it into 0 to 360; the int
		// cast then truncates rather than rounds. A z rotation of 90 comes out at about 270, which
		// gives a path under LevelEditor/FlipArt/270/Art/. An angle of 0 adds neither the FlipArt
		// folder nor an angle folder.
		int angle = (int)Quaternion.Euler ( 0,0, -transform.rotation.eulerAngles.z ).eulerAngles.z;
		
		string anglestr = "";

		if( angle != 0)
		{
			anglestr = "" + angle;
		}

		string flipfolder = "";	
		if( angle != 0)
		{
			flipfolder = "FlipArt/";
		}	
		string anglefolder = "";
		if( angle != 0)
		{
			anglefolder = "/";
		}
		
		string file = bridgeNames[(int)piece];	
		return "LevelEditor/"+flipfolder+anglestr+anglefolder+"Art/Objects/General/" + objectNames[(int)objectGameType] + "/"+file+".png";
	}
	
	protected override string GizmoAssetName() 
	{	
		string file = bridgeNames[(int)piece];
		return ("assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/"+file+".png");
	}
};
