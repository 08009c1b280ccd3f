using UnityEngine;

// This action counts the amount of actions triggered and at a certain count releases an impulse from next actions
public class ActionCounter : ActionBase
{
    public int triggerCount;

    public int counter;

    private void Start()
    {
    }

    protected override void OnTriggerAction(TriggerBase trigger,GameObject triggerObject)
    {
        // The counter keeps counting past triggerCount, so every later trigger fires the next
        // actions again; a triggerCount of 0 or less fires on the first trigger.
        if (++counter >= triggerCount)
        {
            StartAction();
            FinishAction();
        }
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");
    }
}
