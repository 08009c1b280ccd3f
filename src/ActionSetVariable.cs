/*
 * When triggered, stores value under the variable name through the main script and logs the pair,
 * then starts and finishes the action in the same call.
 */
using UnityEngine;

public class ActionSetVariable : ActionBase
{
	public string variable;
	public string value;

	private ObjectPlayer player;
	
	private void Start()	{}
		
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// A null field skips the whole action, but empty strings pass this check and are handed to
		// Set.
		if(variable != null && value != null)
		{
			print ("SetVariable " + variable + " " + value);
			
			ScriptMain.instance.Set(variable, value);
			
			StartAction();
			FinishAction();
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
