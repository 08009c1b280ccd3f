/*
 * Tells the game manager a cutscene is starting and finishes in the same call, so next actions
 * fire immediately.
 */
using UnityEngine;

public class ActionCutsceneStart : ActionBase
{
	private void Start()
    {
	}

	protected override void OnTriggerAction(TriggerBase trigger,GameObject triggerObject)
    {
        StartAction();
        ManagerGame.instance.CutsceneStart();
        FinishAction();
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");
    }
}
