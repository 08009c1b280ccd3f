/*
 * Runs a timer that finishes the action after secondsTimeout seconds of unpaused play, unless a
 * condition chosen by timerType cancels it first. The trigger resets time and caches the player.
 * For CONTINUE_CONVERSATION it also registers a callback that sets cancelled. FixedUpdate checks
 * the chosen condition, then adds Time.deltaTime while the timer is not cancelled. The cancelled
 * flag is set but never cleared in this class.
 */
using UnityEngine;

public class ActionTimer : ActionBase 
{
	public enum TIMER_TYPE
	{
		STANDARD,
		PLAYER_MOVEMENT,
		INPUT_BUTTONS,
		CONTINUE_CONVERSATION,
		PLAYER_PUSHPULL,
		PLAYER_TRANSFORM,
		PAUSE_MENU,
	}
	public TIMER_TYPE timerType = TIMER_TYPE.STANDARD;
	public float secondsTimeout = 10.0f;
	
	/// <summary>
	/// With onceOnly and a uniqueName, a stored "1" under that name blocks later triggers,
	/// including triggers from other timers that use the same name.
	/// </summary>
	public bool onceOnly = false;
	public string uniqueName;	// Unique name used to store whether timer has been used once (for onceOnly)
		
	private ObjectPlayer player;
	private float time;
	/// <summary>
	/// Once true, counting stops, and "TimerCancelled" is printed on each step while the action
	/// keeps running.
	/// </summary>
	private bool cancelled;
	
	private void Start() 	{}

	private void FixedUpdate()
	{
		// check if timer is running
		if (ActionRunning() && !cancelled && !ScriptMain.instance.paused)
		{
			// STANDARD has no cancel condition and only ends on timeout.
			switch(timerType)
			{
				case TIMER_TYPE.STANDARD:
				{
					break;
				}
				// checks player's input depending on the timer type
				case TIMER_TYPE.PLAYER_MOVEMENT:
				{
					// The player-based cases read the player that was cached when the timer was
					// triggered.
					if(player.movement.IsMoving())	cancelled = true;
					break;
				}
				case TIMER_TYPE.PLAYER_PUSHPULL:
				{
					if(player.GetCurrentState() == (int)PLAYER_STATE.PULL ||
						player.GetCurrentState() == (int)PLAYER_STATE.PUSH)		cancelled = true;
					break;
				}
				case TIMER_TYPE.PLAYER_TRANSFORM:
				{
					if(player.GetCurrentState() == (int)PLAYER_STATE.TRANSFORM_HUMAN ||
						player.GetCurrentState() == (int)PLAYER_STATE.TRANSFORM_WOLF)		cancelled = true;
					break;
				}
				case TIMER_TYPE.INPUT_BUTTONS:
				{
					
					InputGame inputGame = ScriptMain.instance.inputGame;
					
					if(inputGame.GetAction1() || inputGame.GetAction2()
						|| inputGame.GetButton(InputGame.INPUT_TYPE.BACK, true)
						|| inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true))
					{
						cancelled = true;	
					}
					break;
				}
				case TIMER_TYPE.PAUSE_MENU:
				{
					if(ScriptMain.instance.IsPaused())
					{
						cancelled = true;	
					}
					break;
				}
			}
			
			if(!cancelled)
			{
				// With secondsTimeout 10 and a fixed step of 0.02 s, about 500 unpaused steps pass
				// before time reaches 10 and the action finishes.
				time += Time.deltaTime;
				
				// stop the timer if timeout
				if(time >= secondsTimeout)
				{
					FinishAction();
					print ("FinishTimer");
				}
			}
			else	print ("TimerCancelled");
		}
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// Checks if the trigger has been counted already
		if(onceOnly && uniqueName != null)
		{
			string counted = ScriptMain.instance.Get(uniqueName);
			
			// Only an exact "1" counts as used; any other stored value lets the timer start and is
			// overwritten with "1".
			if (counted != null && counted.Length > 0 && counted == "1")
			{
				return;	
			}
			ScriptMain.instance.Set(uniqueName, "1");
		}
		
		if(timerType == TIMER_TYPE.CONTINUE_CONVERSATION)
		{
			// The registered callback only sets cancelled, so continuing the conversation before
			// the timeout cancels the timer.
			ScriptMenuGame.instance.scriptConversation.CallOnContinueConversation(new ScriptConversation.ContinueConversationDelegate(OnContinueConversation));
		}
		
		StartAction();
		
		time = 0.0f;
		player = ManagerGame.instance.player;
		print ("StartTimer");
	}
	
	private void OnContinueConversation()
	{
		if(timerType == TIMER_TYPE.CONTINUE_CONVERSATION)
		{
			cancelled = true;	
		}
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;
		
		Gizmos.DrawIcon(pos, "ActionConversation.png");
	}

}
