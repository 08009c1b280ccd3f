/*
 * Sets the referenced battery slot back to NO_BATTERY when triggered and does nothing without a
 * slot; it never starts or finishes, so it fires no next actions.
 */
using UnityEngine;

public class ActionBatterySlotExit : ActionBase
{
#region Public Member Variables
    public ObjectGameBatterySlot batterySlot;
#endregion

	private void Start()
    {
	}

    protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
    {
        if (batterySlot)
        {
            batterySlot.ChangeState(ObjectGameBatterySlot.STATE.NO_BATTERY);
        }
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");
    }
}
