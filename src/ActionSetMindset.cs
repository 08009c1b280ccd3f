/*
 * Passes the configured mindset number to the linked NPC when triggered, starting and finishing
 * the action within that same call; with no NPC set nothing happens.
 */
using UnityEngine;

public class ActionSetMindset : ActionBase 
{
	public int mindset;
	public ObjectNPC NPC;
	
	private void Start()	{}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		if(NPC)
		{
			StartAction();
			NPC.SetMindset(mindset);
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
