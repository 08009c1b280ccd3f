/*
 * Logs its name, then marks the current room complete through the main script, starting and
 * finishing the action around that single call; it has no settings of its own.
 */
using UnityEngine;

public class ActionSetRoomComplete : ActionBase
{
	private void Start()	{}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		print ("ActionSetRoomComplete");
		
		StartAction();
		
		ScriptMain.instance.SetCurrentRoomComplete();
		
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
