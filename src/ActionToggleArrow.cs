/*
 * Shows or hides the game menu's arrow at this object's position and rotation. Start shows the
 * arrow when visible is set. Each trigger sets, clears or flips visible, then applies the result.
 */
using UnityEngine;

public class ActionToggleArrow : ActionBase 
{
	public enum ACTION
	{
		TOGGLE,
		ON,
		OFF
	}
	public ACTION action;
	public bool visible;
	
	public float rotation;
	
	private void Start() 
	{
		if(visible)
		{
			ScriptMenuGame.instance.ShowArrow(transform.position, rotation);
		}
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		StartAction();
	
		switch(action)
		{
			case ACTION.OFF:
			{
				visible = false;
				break;
			}
			case ACTION.ON:
			{
				visible = true;
				break;
			}
			// TOGGLE flips the value left by the last trigger or the inspector; true becomes
			// false, and the arrow is hidden.
			case ACTION.TOGGLE:
			{
				visible = !visible;
				break;
			}
		}
		
		if(visible)
		{
			ScriptMenuGame.instance.ShowArrow(transform.position, rotation);
		}
		else
		{
			ScriptMenuGame.instance.HideArrow();
		}
		
		FinishAction();
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;

		Gizmos.DrawIcon(pos, "ActionToggleArrow.png");
	}
}
