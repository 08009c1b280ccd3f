/*
 * Adds a main quest and an optional quest to the quest log when triggered. The TOTAL value of
 * either enum means no quest, so either, both or none may be set.
 */
using UnityEngine;


public class ActionAddQuest : ActionBase
{
    public ScriptQuestlog.QUESTMAIN questMain = ScriptQuestlog.QUESTMAIN.TOTAL;
    public ScriptQuestlog.QUESTOPTIONAL questOptional = ScriptQuestlog.QUESTOPTIONAL.TOTAL;

    private void Start()
    {
    }

    protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
    {
        bool used = false;
        if (questMain != ScriptQuestlog.QUESTMAIN.TOTAL)
        {
            StartAction();
            ScriptQuestlog.AddQuest(questMain);
            used = true;
        }

        if (questOptional != ScriptQuestlog.QUESTOPTIONAL.TOTAL)
        {
            if (!used)
                StartAction();
            ScriptQuestlog.AddQuest(questOptional);
            used = true;
        }

        // Finishing, which fires next actions, happens only when at least one quest was added;
        // with both left at TOTAL the action does nothing.
        if (used)
            FinishAction();
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");
    }
}
