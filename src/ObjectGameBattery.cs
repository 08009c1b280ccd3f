/*
 * Drives a battery object through OFF, ACTIVATE and ON once per physics tick. Each state's entry
 * actions run only on the tick when the state differs from the previous one. ACTIVATE plays its
 * sound and animation, then switches itself to ON when the animation ends. ON starts the looping
 * idle sound unless the object is in limbo, and sending it to limbo stops that sound.
 */
using UnityEngine;

public class ObjectGameBattery : ObjectGame
{
	/// <summary>
	/// CHARGED is an alias of ON, so both cast to the same number in GetCurrentState.
	/// </summary>
	public enum STATE{ OFF, ACTIVATE, ON, NONE, CHARGED = ON };
	
	public STATE currentState;
	private STATE lastState = STATE.NONE;
	
	private ObjectAudioSource batteryIdle;
	
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		batteryIdle = gameObject.AddComponent<ObjectAudioSource>();
		batteryIdle.startOn = false;
		batteryIdle.audioName = "sfx_battery_idle";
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
			STATE temp = currentState;
			
			switch(currentState)
			{
			case STATE.OFF:
				UpdateStateOff();
				break;
			case STATE.ACTIVATE:
				UpdateStateActivate();
				break;
			case STATE.ON:
				UpdateStateOn();
				break;
			}
			
			lastState = temp;
		}
	}
	
	public void ChangeState(STATE newState)
	{
		currentState = newState;
	}
	
	private void UpdateStateOff()
	{
		if(lastState != STATE.OFF)
		{
			sprite.PlayAnim("Off");
		}
	}
	
	private void UpdateStateActivate()
	{
		if(lastState != STATE.ACTIVATE)
		{
			ScriptMain.instance.managerAudio.PlaySFX("sfx_battery_activate");
			sprite.PlayAnim("Activate");
		}
		else if(sprite.IsAnimating() == false)
		{
			ChangeState(STATE.ON);	
		}
	}
	
	private void UpdateStateOn()
	{
		if(lastState != STATE.ON)
		{
			if(inLimbo == false)
			{
				batteryIdle.PlayAudioSource();
			}
			sprite.PlayAnim("On");
		}
	}
	
	protected override void OnSendToLimbo()
	{
		if(batteryIdle)
		{
			batteryIdle.StopAudioSource();
		}
	}
};
