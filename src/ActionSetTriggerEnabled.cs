/*
 * Enables the trigger that fired this action if it is in the triggers list and disables every
 * other listed trigger; in the editor cyan lines join this action to each listed trigger.
 */
using UnityEngine;

public class ActionSetTriggerEnabled : ActionBase
{
	public TriggerBase[] triggers;
	
	private void Start()	{}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// The firing trigger is enabled only if it is in the list; with [A, B, C] fired by B, B is
		// enabled and A and C are disabled.
		foreach(TriggerBase t in triggers)
		{
			if(t == trigger)	trigger.SetEnabled(true);
			else					t.SetEnabled(false);
		}
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;

		Gizmos.DrawIcon(pos, "ActionSpawnPlayer.png");
		
		// Draw a line connecting the action point to the spawn point.
		foreach(TriggerBase t in triggers)
		{
			Transform triggerTransform = t.GetComponent<Transform>();
			Vector3 triggerPos = triggerTransform.position;
			// Rounding x and y makes each line end on whole-unit coordinates; z is kept as is.
			triggerPos.x = Mathf.Round(triggerPos.x);
			triggerPos.y = Mathf.Round(triggerPos.y);
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(pos, triggerPos);
		}
	}
}
