/*
 * Marks a main quest and an optional quest complete in the quest log when triggered. The TOTAL
 * value of either enum means no quest.
 */
using UnityEngine;


public class ActionCompleteQuest : ActionBase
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
            ScriptQuestlog.CompleteQuest(questMain);
            used = true;
        }

        if (questOptional != ScriptQuestlog.QUESTOPTIONAL.TOTAL)
        {
            if (!used)
                StartAction();
            ScriptQuestlog.CompleteQuest(questOptional);
            used = true;
        }

        // Next actions fire only when at least one quest was completed; with both at TOTAL the
        // action does nothing.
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
