/*
 * Hides the health display when triggered and finishes in the same call, so next actions fire
 * immediately.
 */
using UnityEngine;

public class ActionBossFightEnd : ActionBase
{
	private void Start()
    {
	}

	protected override void OnTriggerAction(TriggerBase trigger,GameObject triggerObject)
    {
        StartAction();
        ScriptMenuGame.instance.HideHealth();
        FinishAction();
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");
    }
}
