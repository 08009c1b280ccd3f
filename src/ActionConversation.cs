/*
 * Runs a conversation as a cutscene. The trigger starts a coroutine that saves the game, raises
 * the cutscene count, puts the player in cutscene mode and opens the conversation. It then waits
 * for the conversation to close, lowers the count, returns the player to interactive mode and
 * finishes. Subclasses reuse RunConversation with their own string IDs and name overrides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionConversation : ActionBase
{
#region Public Member Variables
    public string firstStringID;
#endregion

    private void Start()
    {
    }

    protected override void OnTriggerAction(TriggerBase trigger,GameObject triggerObject)
    {
        RunConversation(triggerObject, firstStringID);
    }

    protected void RunConversation(GameObject triggerObject, string stringID)
    {
        StartCoroutine(ConversationRoutine(triggerObject, stringID, null));
    }

    protected void RunConversation(GameObject triggerObject, string stringID, string[] nameOverride)
    {
        StartCoroutine(ConversationRoutine(triggerObject, stringID, nameOverride));
    }

    private IEnumerator ConversationRoutine(GameObject triggerObject, string stringID, string[] nameOverride)
    {
        ObjectPlayer player = ManagerGame.instance.player;
        ScriptMain.instance.SaveGame();
        
        ScriptMain.instance.IncrementCutsceneCount();
        player.SetMode(ObjectPlayer.MODE.CUTSCENE);
        ScriptMenuGame.instance.StartConversation(stringID, nameOverride);
        StartAction();

        // Yielding rechecks the flag once per frame; the cutscene count is lowered only after the
        // loop, so each increment is matched by one decrement.
        while (ScriptMenuGame.instance.conversationRunning)
            yield return true;

        ScriptMain.instance.DecrementCutsceneCount();
        player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
        FinishAction();
    }

    protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
    {
        ObjectPlayer player = ManagerGame.instance.player;
        // Lucas form shows the talk icon; any other form shows the wolf talk icon.
        if (player.GetForm() == PLAYER_FORM.LUCAS)
            ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.TALK);
        else
            ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.TALKWOLF);
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");
    }
}
