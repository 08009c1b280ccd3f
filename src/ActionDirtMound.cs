/*
 * Lets the player dig a linked dirt mound. The trigger handler and the context-icon update use the
 * same test: the mound is in its ON state and the player is in wolf form. So the DIG icon appears
 * under the same conditions in which a trigger would call DigDirtMound.
 */
using UnityEngine;

public class ActionDirtMound : ActionConversation
{
    public ObjectGameDirtMound dirtMound;

    public ActionDirtMound()
    {
    }

    private void Start()
    {
    }

    protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
    {
        ObjectPlayer playerComp = triggerObject.GetComponent<ObjectPlayer>();
        // With no mound assigned, both handlers do nothing. Once a mound is set, the trigger
        // object must carry an ObjectPlayer, because GetForm is called on it without a null check.
        if (dirtMound)
        {
            ObjectGameDirtMound.STATE dirtMoundState = (ObjectGameDirtMound.STATE)dirtMound.GetCurrentState();
            if (dirtMoundState == ObjectGameDirtMound.STATE.ON && playerComp.GetForm() == PLAYER_FORM.WOLF)
            {
                playerComp.DigDirtMound(dirtMound.gameObject);
            }
        }
    }

    protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
    {
        ObjectPlayer playerComp = triggerObject.GetComponent<ObjectPlayer>();
        if (dirtMound)
        {
            ObjectGameDirtMound.STATE dirtMoundState = (ObjectGameDirtMound.STATE)dirtMound.GetCurrentState();
            if (dirtMoundState == ObjectGameDirtMound.STATE.ON && playerComp.GetForm() == PLAYER_FORM.WOLF)
            {
                ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.DIG);
            }
        }
    }
}
