/*
 * Tells the game manager the cutscene has ended and finishes in the same call, so next actions
 * fire immediately.
 */
using UnityEngine;

public class ActionCutsceneEnd : ActionBase
{
	private void Start()
    {
	}

	protected override void OnTriggerAction(TriggerBase trigger,GameObject triggerObject)
    {
        StartAction();
        ManagerGame.instance.CutsceneEnd();
        FinishAction();
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");
    }
}
