/*
 * Charges a battery pushed into a slot. The trigger locks the battery in place and activates it,
 * and FixedUpdate polls until the battery reports CHARGED, then puts the slot into its BATTERY
 * state and finishes.
 */
using UnityEngine;

public class ActionBatterySlotEnter : ActionBase
{
#region Public Member Variables
    public ObjectGameBatterySlot batterySlot;
#endregion

    private ObjectGameBattery battery;

	private void Start()
    {
	}

	private void FixedUpdate()
    {
	    if (ActionRunning())
        {
            // Without an ObjectGameBattery component on the trigger object, the action finishes on
            // the next step without changing the slot.
            if (battery!=null)
            {
                if (battery.GetCurrentState() == (int)ObjectGameBattery.STATE.CHARGED)
                {
                    batterySlot.ChangeState(ObjectGameBatterySlot.STATE.BATTERY);
                    FinishAction();
                }
            }
            else
            {
                FinishAction();
            }
        }
	}

    protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
    {
        if (batterySlot)
        {
            ObjectGame objectGame = triggerObject.GetComponent<ObjectGame>();
            if (objectGame && objectGame.objectGameType == OBJECT_GAME_TYPE.BATTERY)
            {
                StartAction();
                battery = triggerObject.GetComponent<ObjectGameBattery>();
                
                // Clearing push and pull and setting blocking keeps the battery from being moved
                // out of the slot; nothing here sets these back.
                objectGame.pushable = false;
                objectGame.pullable = false;
                objectGame.blocking = true;
                if (battery.GetCurrentState() != (int)ObjectGameBattery.STATE.CHARGED)
                {
                    battery.ChangeState(ObjectGameBattery.STATE.ACTIVATE);
                }
            }
        }
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");
    }
}
