/*
 * Enables the game menu's reset button when resetButtonState is ON and disables it otherwise, as
 * one action started and finished within a single trigger call.
 */
using UnityEngine;

public class ActionSetResetButton : ActionBase
{
	public enum STATE { ON, OFF };
	
	/// <summary>
	/// Defaults to OFF, so an instance left unconfigured disables the button.
	/// </summary>
	public STATE resetButtonState = STATE.OFF;
	
	private void Start()	{}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		StartAction();
		
		// Enable or disable the reset button
		if(resetButtonState == STATE.ON)
		{
			ScriptMenuGame.instance.SetResetButtonEnabled(true);
		}
		else
		{
			ScriptMenuGame.instance.SetResetButtonEnabled(false);	
		}
		
		FinishAction();
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;
		
		Gizmos.DrawIcon(pos, "ActionConversation.png");
	}

}
