/*
 * Runs a sliding door with a hand scanner as a state machine that ticks in FixedUpdate. Entry
 * actions run once, on the tick the state first differs from the previous tick. Timed states
 * advance when the door or scanner animation ends: SCAN_SUCCESS leads to OPEN and then OPENED,
 * SCAN_FAIL leads to LOCKED, and CLOSE leads to CLOSED. The door starts LOCKED or CLOSED depending
 * on a script variable. A battery slot can switch it to INACTIVE or back to CLOSED.
 */
using UnityEngine;

public class ObjectGameHandScannerDoor : ObjectGame
{
	public enum STATE{ INACTIVE, OPEN, OPENED, CLOSE, CLOSED, CLOSED_BATTERY, SCAN_SUCCESS, SCAN_FAIL, LOCKED, NONE };

	public int doorNum = 1;
	
	public STATE currentState;
	private STATE lastState = STATE.NONE;
	
	private PackedSpriteContainer spriteDoor;
	private PackedSpriteContainer spriteScanner;

	/// <summary>
	/// These static flags, firstUnlock and batteryUnlocked, are shared by every door and reset
	/// whenever any door runs Awake.
	/// </summary>
	private static bool firstUnlock;	
	private bool goInactive;
	
	public string lockVariable;
	public ScriptInventory.INVENTORY[] keys;
	
	private bool powerdByBattery;
	
	private static bool batteryUnlocked = false;
	
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Awake()
	{
		layer = 4;
		firstUnlock = false;
		batteryUnlocked = false;
		
		base.Awake();
		
		
		string varVal = null;
		if(lockVariable != null && lockVariable.Length > 0)
		{
			varVal = ScriptMain.instance.Get(lockVariable);
			
			// An unset, empty or "0" variable means locked. The state is set directly rather than
			// through ChangeState, so blocking is not touched here.
			if(varVal == null || varVal.Length <= 0 || varVal == "0")
			{
				currentState = STATE.LOCKED;
			}
			else
			{
				currentState = STATE.CLOSED;
			}
		}
		else
		{
			currentState = STATE.CLOSED;
		}
	}
	
	void FixedUpdate()
	{
		UpdateState();	
	}
	
	public override bool LoadSprite(ref GameObject[] searchObjects)
	{
		bool retVal = base.LoadSprite(ref searchObjects);
		
		// Both extra containers load from the same sprite name. The scanner is drawn one layer
		// above the door, and the base sprite shows the frame. retVal stays true only if all three
		// loads succeed.
		retVal &= LoadSprite( ref spriteDoor, GetSpriteName(), ref searchObjects );	
		retVal &= LoadSprite( ref spriteScanner, GetSpriteName(), ref searchObjects );
		
		spriteScanner.SetDrawLayer(spriteDoor.DrawLayer + 1);
		sprite.PlayAnim("Frame");
		
		return retVal;
	}
	
	public override int GetCurrentState()
	{
		return (int)currentState;
	}
	
	public bool IsFirstUnlock()
	{
		return firstUnlock;
	}
	
	public bool CanUnlock()
	{
		string varVal = null;
		bool lockChanged = false;
		// Only null is skipped here, whereas Awake also skips an empty name.
		if(lockVariable != null)
		{
			varVal = ScriptMain.instance.Get(lockVariable);
		}
		
		if(varVal == null || varVal.Length <= 0 || varVal == "0")
		{
			lockChanged = true;
		}
			
		// A locked door needs at least one key and must hold all of them. It then writes "1" so
		// the variable reads as unlocked from then on. For example, empty keys with the variable
		// at "0" returns false.
		if(lockChanged)
		{
			if(keys.Length == 0)
			{
				return false;
			}
			foreach(ScriptInventory.INVENTORY key in keys)
			{
				if(ScriptInventory.HasInventory(key) == false)
				{
					return false;
				}
			}
			ScriptMain.instance.Set(lockVariable, "1");
			return true;
		}
		else
		{
			// On an unlocked door, empty keys let anyone through; otherwise every key must still
			// be held.
			if(keys.Length == 0)
			{
				return true;
			}

			foreach(ScriptInventory.INVENTORY key in keys)
			{
				if(ScriptInventory.HasInventory(key) == false)
				{
					return false;
				}
			}
		}
		return true;
	}
	
	private void UpdateState()
	{
		if(sprite != null)
		{
			STATE temp = currentState;
			
			switch(currentState)
			{
			case STATE.INACTIVE:
				UpdateStateInactive();
				break;
			case STATE.OPEN:
				UpdateStateOpen();
				break;
			case STATE.OPENED:
				UpdateStateOpened();
				break;
			case STATE.CLOSE:
				UpdateStateClose();
				break;
			case STATE.CLOSED:
			case STATE.CLOSED_BATTERY:
				UpdateStateClosed();
				break;
			case STATE.SCAN_SUCCESS:
				UpdateStateScanSuccess();
				break;
			case STATE.SCAN_FAIL:
				UpdateStateScanFail();
				break;
			case STATE.LOCKED:
				UpdateStateLocked();
				break;
			}
			
			lastState = temp;
		}
	}
	
	public override void ChangeState(int newState)
	{
		currentState = (STATE)newState;
		
		// Only the closing and closed states raise blocking here. Other states leave it unchanged
		// until their entry code runs.
		switch(currentState)
		{
		case STATE.CLOSE:
		case STATE.CLOSED:
		case STATE.CLOSED_BATTERY:
		case STATE.LOCKED:
			blocking = true;
			break;
		}
	}
	
	public void SetBatteryInactive(bool isInactive)
	{
		// A door in OPEN finishes opening, and goInactive keeps the request until the door next
		// reaches its closed entry. Every other state, OPENED included, goes INACTIVE at once.
		if(currentState != STATE.OPEN && isInactive)
		{
			ChangeState((int)STATE.INACTIVE);
		}
		goInactive = isInactive;
	}
	
	private void UpdateStateInactive()
	{
		if(lastState != STATE.INACTIVE)
		{
			spriteScanner.Hide(false);
			spriteScanner.PlayAnim("Inactive");
			spriteDoor.PlayAnim("Closed");
			blocking = true;
			goInactive = false;
			
			// lastState is NONE only on the first tick, so the starting state is set up without
			// sound.
			if(lastState != STATE.NONE)
			{
				ScriptMain.instance.managerAudio.PlaySFX("sfx_scanner_door_deactivate");
			}
		}
	}
	
	private void UpdateStateOpen()
	{
		if(lastState != STATE.OPEN)
		{
			spriteScanner.Hide(true);
			spriteDoor.PlayAnim("Open");
			
			if(lastState != STATE.NONE)
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_sliding_door_open");
			}
			
			// Room completion needs the door to be gated by keys or a lock variable, or needs a
			// battery unlock on any door. The first battery-powered unlock in a room also sets
			// firstUnlock and the room's success dance.
			if(batteryUnlocked || keys.Length > 0 || (lockVariable != null && lockVariable.Length > 0))
			{
				ScriptMain.instance.SetCurrentRoomComplete();
				if( powerdByBattery && ScriptMain.instance.GetCurrentRoomSuccessDance() == false )
				{
					firstUnlock = true;
					ScriptMain.instance.SetCurrentRoomSuccessDance();
				}
			}
			
			
		}
		
		if(spriteDoor.IsAnimating() == false)
		{
			ChangeState((int)STATE.OPENED);
		}
	}
	
	private void UpdateStateOpened()
	{
		if(lastState != STATE.OPENED)
		{
			spriteScanner.Hide(true);
			blocking = false;
			spriteDoor.PlayAnim("Opened");
		}
	}
	
	private void UpdateStateClose()
	{
		if(lastState != STATE.CLOSE)
		{
			spriteScanner.Hide(true);
			spriteDoor.PlayAnim("Close");
			
			if(lastState != STATE.NONE)
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_sliding_door_close");
			}
		}
		
		if(spriteDoor.IsAnimating() == false)
		{
			ChangeState((int)STATE.CLOSED);
		}
		
		blocking = true;
	}
	
	private void UpdateStateClosed()
	{	
		// Converted to CLOSED within the same tick. This records the battery unlock for all doors
		// and cancels any pending request to go inactive.
		if(currentState == STATE.CLOSED_BATTERY)
		{
			batteryUnlocked = true;
			goInactive = false;
			ChangeState((int)STATE.CLOSED);
		}
		
		if(lastState != STATE.CLOSED)
		{
			if(goInactive)
			{
				ChangeState((int)STATE.INACTIVE);
			}
			else
			{
				// The activate sound marks a return from a powered-down or locked state, not an
				// ordinary close.
				if((lastState == STATE.INACTIVE || lastState == STATE.CLOSED_BATTERY || lastState == STATE.LOCKED))
				{
					ScriptMain.instance.managerAudio.PlaySFX("sfx_scanner_door_activate");
				}
				
				spriteScanner.Hide(false);
				if(powerdByBattery)
				{
					spriteScanner.PlayAnim("Active");
				}
				else
				{
					spriteScanner.PlayAnim("ActiveNoBattery");
				}
				spriteDoor.PlayAnim("Closed");
			}
		}
		
		blocking = true;
	}
	
	private void UpdateStateScanSuccess()
	{	
		if(lastState != STATE.SCAN_SUCCESS)
		{
			spriteScanner.Hide(false);
			spriteScanner.PlayAnim("ScanSuccess");
			ScriptMain.instance.managerAudio.PlayAudio("sfx_door_scan_positive");
			spriteDoor.PlayAnim("Closed");
		}
		
		if(spriteScanner.IsAnimating() == false)
		{
			ChangeState((int)STATE.OPEN);
		}
	}
	
	private void UpdateStateScanFail()
	{
		if(lastState != STATE.SCAN_FAIL)
		{
			spriteScanner.Hide(false);
			spriteScanner.PlayAnim("ScanFail");
			ScriptMain.instance.managerAudio.PlayAudio("sfx_door_scan_negative");
			spriteDoor.PlayAnim("Closed");
		}
		
		if(spriteScanner.IsAnimating() == false)
		{
			ChangeState((int)STATE.LOCKED);
		}
	}
	
	private void UpdateStateLocked()
	{	
		if(lastState != STATE.LOCKED)
		{
			blocking = true;
			spriteScanner.Hide(false);
			spriteScanner.PlayAnim("Locked");
			spriteDoor.PlayAnim("Closed");
			
			if(lastState != STATE.NONE)
			{
				ScriptMain.instance.managerAudio.PlaySFX("sfx_scanner_door_deactivate");
			}
		}
	}
	
	public void SetPoweredByBattery(bool powered)
	{
		powerdByBattery = powered;
	}
	
	public bool GetPowerdByBattery()
	{
		return powerdByBattery;
	}
	
	protected override string GizmoImageName()
	{
		int angle = (int)Quaternion.Euler ( 0,0, -transform.rotation.eulerAngles.z ).eulerAngles.z;
		
		string anglestr = "";
		// flipstr is "", "X", "Y" or "XY", and any flip or angle adds the FlipArt folder. For
		// example, flipX alone at angle 0 gives
		// LevelEditor/FlipArt/X/Art/Objects/General/<name>/Off.png.
		string flipstr = (spriteFlipX == true ? "X" : "") + (spriteFlipY == true ? "Y" : "");
		
		if( angle != 0)
		{
			anglestr = "" + angle;
		}

		string flipfolder = "";	
		if(flipstr != "" || angle != 0)
		{
			flipfolder = "FlipArt/";
		}	
		string anglefolder = "";
		if(flipstr != "" || angle != 0)
		{
			anglefolder = "/";
		}
		
		return ("LevelEditor/"+flipfolder+flipstr+anglestr+anglefolder+"Art/Objects/General/" + objectNames[(int)objectGameType] + "/Off.png");
	}
	
	 protected override string GizmoAssetName() 
	 {
		return ("assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/Off.png");		
	}
};
