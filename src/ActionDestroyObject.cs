/*
 * Removes the referenced object by sending it to limbo when triggered, and finishes in the same
 * call so next actions fire at once.
 */
using UnityEngine;

public class ActionDestroyObject : ActionBase
{
    public GameObject destroyObject;

	private void Start()
    {
	}

    protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
    {
        // With no object set, the action neither starts nor finishes, so no next actions fire.
        if (destroyObject)
        {
            StartAction();
            ObjectBase.SendToLimbo(destroyObject.gameObject);
            FinishAction();
        }
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");

        if (destroyObject)
        {
            Transform tar = destroyObject.GetComponent<Transform>();
            Vector3 otherPosition = tar.position;
            otherPosition.x = Mathf.Round(otherPosition.x);
            otherPosition.y = Mathf.Round(otherPosition.y);
            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(ourPosition, otherPosition);
        }
    }
}
