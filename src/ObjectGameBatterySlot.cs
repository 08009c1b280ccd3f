/*
 * Powers up to four hand scanner doors from a battery slot. Awake packs the assigned doors into an
 * array and flags each one as battery powered. After that, on the physics tick when the slot's
 * state has just changed, NO_BATTERY deactivates every door. BATTERY reactivates them and puts any
 * door not in OPEN into CLOSED_BATTERY.
 */
using UnityEngine;

public class ObjectGameBatterySlot : ObjectGame
{
	public enum STATE{ NO_BATTERY, BATTERY, NONE };
	
	public STATE currentState;
	private STATE lastState = STATE.NONE;
	
	public ObjectGameHandScannerDoor handScannerDoor;
	public ObjectGameHandScannerDoor handScannerDoor1;
	public ObjectGameHandScannerDoor handScannerDoor2;
	public ObjectGameHandScannerDoor handScannerDoor3;
	
	private ObjectGameHandScannerDoor[] handScannerDoors;
									 
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Awake()
	{
		base.Awake();
	
		// The assigned fields are counted first so the array has no gaps; e.g. with only
		// handScannerDoor and handScannerDoor2 set, the array has length 2 and keeps that order.
		int count = 0;
		if(handScannerDoor)  count++;
		if(handScannerDoor1) count++;
		if(handScannerDoor2) count++;
		if(handScannerDoor3) count++;
		
		handScannerDoors = new ObjectGameHandScannerDoor[count];
		
		count = 0;
		if(handScannerDoor)  handScannerDoors[count++] = handScannerDoor;
		if(handScannerDoor1) handScannerDoors[count++] = handScannerDoor1;
		if(handScannerDoor2) handScannerDoors[count++] = handScannerDoor2;
		if(handScannerDoor3) handScannerDoors[count++] = handScannerDoor3;
		 
		
		foreach(ObjectGameHandScannerDoor s in handScannerDoors)
		{
			s.SetPoweredByBattery(true);
		}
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
				
			case STATE.NO_BATTERY:
				UpdateStateNoBattery();
				break;
			case STATE.BATTERY:
				UpdateStateBattery();
				break;
			}
			
			lastState = currentState;
		}
	}
	
	public void ChangeState(STATE newState)
	{
		currentState = newState;
	}
	
	private void UpdateStateNoBattery()
	{
		if(lastState != STATE.NO_BATTERY)
		{
			foreach(ObjectGameHandScannerDoor s in handScannerDoors)
			{
				s.SetBatteryInactive(true);
			}
		}
	}
	
	private void UpdateStateBattery()
	{
		if(lastState != STATE.BATTERY)
		{
			foreach(ObjectGameHandScannerDoor s in handScannerDoors)
			{
				s.SetBatteryInactive(false);
				// A door that is mid-opening is left to finish. The rest go to CLOSED_BATTERY,
				// which each door turns into CLOSED while recording that the battery unlocked it.
				if(s.GetCurrentState() != (int)ObjectGameHandScannerDoor.STATE.OPEN)
				{
					s.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED_BATTERY);
				}
			}
		}
	}
};
