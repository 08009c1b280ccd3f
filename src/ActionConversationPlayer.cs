/*
 * Picks which conversation to run from the player's form, and adds a wolf string ID and a look-at
 * flag that changes the context icon.
 */
using UnityEngine;

public class ActionConversationPlayer : ActionConversation
{
#region Public Member Variables
    public string wolfStringID;
    public bool lookAt;
#endregion

    private void Start()
    {
    }

    protected override void OnTriggerAction(TriggerBase trigger,GameObject triggerObject)
    {
        ObjectPlayer player = ManagerGame.instance.player;
        // Lucas form uses firstStringID, with a name override when the NoAmulet flag is "1"; other
        // forms use wolfStringID when it is set, else firstStringID with a different name
        // override.
        if (player.GetForm() == PLAYER_FORM.LUCAS)
        {
            string noamulet = ScriptMain.instance.Get("NoAmulet");
            if (noamulet != null && noamulet.Length > 0 && noamulet == "1")
                RunConversation(triggerObject, firstStringID, new[] { "LUCAS", "LUCASNOAMULET" });
            else
                RunConversation(triggerObject, firstStringID);
        }
        else if (null != wolfStringID && wolfStringID.Length > 0)
            RunConversation(triggerObject, wolfStringID);
        else
            RunConversation(triggerObject,firstStringID, new[]{"LUCAS", "WOLFLUCAS"});
    }

    protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
    {
        // lookAt shows the look icon whatever the form; otherwise the icon follows the form as in
        // the base class.
        if (lookAt)
        {
            ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.LOOK);
        }
        else
        {
            ObjectPlayer player = ManagerGame.instance.player;
            if (player.GetForm() == PLAYER_FORM.LUCAS)
                ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.TALK);
            else
                ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.TALKWOLF);
        }
    }
}
