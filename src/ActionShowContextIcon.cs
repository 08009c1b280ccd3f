/*
 * Triggering does nothing; only the context update does work, showing the configured icon each
 * time it is called.
 */
using UnityEngine;

public class ActionShowContextIcon : ActionBase 
{
	public ScriptMenuGame.CONTEXT_ICONS context_icon = ScriptMenuGame.CONTEXT_ICONS.INTERACT;
	
	private void Start() 	{}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
	}
	
	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
	{
		 // A TALK icon becomes TALKWOLF while the player is in wolf form; every other icon, and
		 // TALK in any other form, is shown as set.
		 if (context_icon == ScriptMenuGame.CONTEXT_ICONS.TALK &&
			 ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
		{
			ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.TALKWOLF);
		}
		else
			ScriptMenuGame.instance.ShowContextIcon(context_icon);
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;

		Gizmos.DrawIcon(pos, "ActionConversation.png");
	}
	
}
