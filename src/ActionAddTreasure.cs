/*
 * Gives a treasure once. A trigger arms a state machine that FixedUpdate moves through a
 * conversation, then a treasure animation, then finishing. The saved flag "TREASURE_" plus
 * uniqueName marks the treasure as taken, so it is given only once per save, and two instances
 * with the same uniqueName share that flag. If a conversation is already running when the treasure
 * is due, its line is queued after that conversation instead of starting a new one.
 */
using System.Collections;
using UnityEngine;

public class ActionAddTreasure : ActionConversationPlayer
{
#region Public Member Variables
	public int treasureAmount = 1;

    public string uniqueName = "HEY! CHANGE_ME!";
	
	public ParticleEmitter killThisParticle;
#endregion

#region Private Member Variables
    /// <summary>
    /// The trigger moves INACTIVE to GIVE_TREASURE; the later states follow in order on
    /// FixedUpdate, and ADDING_TREASURE holds until the AddTreasure coroutine sets ADDED_TREASURE.
    /// </summary>
    private enum STATE
    {
        INACTIVE,
        GIVE_TREASURE,
        WAIT_CONVERSATION,
        ADDING_TREASURE,
        ADDED_TREASURE
    }
    private STATE state;
#endregion

    protected override void Awake()
    {
        // Once the flag reads "1", the marker particle is removed at load, so a collected treasure
        // shows no effect.
        string treasureFlag = ScriptMain.instance.Get("TREASURE_"+uniqueName);
        if (killThisParticle!=null && treasureFlag != null && treasureFlag.Length > 0 && treasureFlag == "1")
        {
            Destroy(killThisParticle.gameObject);
        }
    }

	private void Start()
    {
	}

	private void FixedUpdate()
    {
        switch (state)
        {
        case STATE.INACTIVE:
            break;
        case STATE.GIVE_TREASURE:
            if (ScriptMenuGame.instance.conversationRunning)
            {
                ObjectPlayer player = ManagerGame.instance.player;
                if (player.GetForm() == PLAYER_FORM.LUCAS)
                    ScriptMenuGame.instance.scriptConversation.SetPostConversation(firstStringID);
                else if (null != wolfStringID && wolfStringID.Length > 0)
                    ScriptMenuGame.instance.scriptConversation.SetPostConversation(wolfStringID, null);
                else
                    ScriptMenuGame.instance.scriptConversation.SetPostConversation(firstStringID, new[] {"LUCAS", "WOLFLUCAS"});
                state = STATE.WAIT_CONVERSATION;
            }
            else if (ObjectPlayer.MODE.INTERACTIVE == ManagerGame.instance.player.GetMode())
            {
                // With no conversation running, the treasure conversation starts only while the
                // player is interactive; otherwise the state stays GIVE_TREASURE and is retried on
                // the next step.
                base.OnTriggerAction(null, ManagerGame.instance.player.gameObject);
                state = STATE.WAIT_CONVERSATION;
            }
            break;
        case STATE.WAIT_CONVERSATION:
            if (!ScriptMenuGame.instance.conversationRunning)
            {
                state = STATE.ADDING_TREASURE;
                if (killThisParticle != null)
                    killThisParticle.emit = false;
                StartCoroutine(AddTreasure());
            }
            break;
        case STATE.ADDING_TREASURE:
            break;
        case STATE.ADDED_TREASURE:
            FinishAction();
            state = STATE.INACTIVE;
            break;
        }
	}

    protected override void OnTriggerAction(TriggerBase trigger,GameObject triggerObject)
    {
        string treasureFlag = ScriptMain.instance.Get("TREASURE_" + uniqueName);
        // Arms only from INACTIVE, so repeated triggers during the sequence are ignored, and only
        // while the flag is missing, empty or "0".
        if (state == STATE.INACTIVE && (treasureFlag == null || treasureFlag.Length == 0 || treasureFlag == "0"))
            state = STATE.GIVE_TREASURE;
    }

    private IEnumerator AddTreasure()
    {
        ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_success");
        yield return StartCoroutine(ScriptMenuGame.instance.PlayTreasureAnimation(treasureAmount, transform.position));
        // save that we got this treasure already
        ScriptMain.instance.Set("TREASURE_" + uniqueName, "1");
        state = STATE.ADDED_TREASURE;
    }

    /// <summary>
    /// Left empty so this action shows no context icon.
    /// </summary>
    protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
    {
    }

    protected override void OnDrawGizmos()
    {
        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionAddTreasure.png");
    }
}
