using UnityEngine;

public class ActionBase : MonoBehaviour
{
#region Public Member Variables
    /// <summary>
    /// Trigger calls are matched against these types, so the default NONE reacts only to calls
    /// passing NONE.
    /// </summary>
    public ACTION_TYPE[] actionTypes = new[]{ACTION_TYPE.NONE};

    public bool showContextIcon = true;

    // Only trigger this action if <conditionVariable> == <conditionValue>
    public string conditionVariable;
    public string conditionValue;

    public ActionBase[] nextActions;
    // There can be multiple actions connected, not only NPC actions,
    // here is a priority that each action can contain.
    // Only the actions with the highest priority is triggered
    public int priority;
    /// <summary>
    /// Shared by every action: a single priority round spans all actions triggered in one pass.
    /// </summary>
    protected static bool resetPriority = false;
    protected static int globalPriority = 0;
#endregion

#region Private Member Variables
    private bool running;
#endregion

	protected virtual void Awake()
    {
        tag = "Action";

        foreach(ACTION_TYPE cond in actionTypes)
        {
            switch(cond)
            {
            case ACTION_TYPE.NONE:
            case ACTION_TYPE.PLAYER_ENTER:
            case ACTION_TYPE.PLAYER_EXIT:
                break;
            case ACTION_TYPE.FACE_ACTION1:
                // FACE_ACTION1 is raised to at least priority 1 and STAND_ACTION1 to at least 2,
                // so standing actions outrank facing ones.
                if (priority < 1)
                    priority = 1;
                break;
            case ACTION_TYPE.FACE_ACTION2:
                break;
            case ACTION_TYPE.STAND_ACTION1:
                if (priority < 2)
                    priority = 2;
                break;
            case ACTION_TYPE.STAND_ACTION2:
            case ACTION_TYPE.OBJECT_GAME_ENTER:
            case ACTION_TYPE.OBJECT_GAME_EXIT:
            case ACTION_TYPE.LOAD:
            case ACTION_TYPE.RESET:
            case ACTION_TYPE.NEXT_ACTION:
                break;
            }
        }
	}

	private void Start()
    {
	}

    // Calls need to be done in the correct order
    // for priority argument to work, otherwise the actions
    // might trigger before the priorities are correctly set.
	public static void UpdatePriorities()
    {
        // reset the priority
        if (resetPriority)
            globalPriority = 0;

        // if now an action with a higher priority has started, 
        // set the priority to be reset when the next call arrives here
        if (globalPriority > 0)
            resetPriority = true;
	}

    /// <summary>
    /// FinishAction always fires the next actions with NEXT_ACTION, so a chained action must list
    /// NEXT_ACTION in its actionTypes to react.
    /// </summary>
    public void FinishAction()
    {
        running = false;
        TriggerNextAction(null, gameObject, ACTION_TYPE.NEXT_ACTION);
    }

    public void StartAction()
    {
        running = true;
    }

    public bool ActionRunning()
    {
        return running;
    }

    public void TriggerNextAction(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
    {
        // Trigger synced actions first
        foreach (ActionBase action in nextActions)
        {
            if (action != null)
                action.Trigger(trigger, triggerObject, type);
        }

        // Then synced post actions
        foreach (ActionBase action in nextActions)
        {
            if (action != null)
                action.TriggerPost(trigger, triggerObject, type);
        }
    }

    // This function should be called by the outside, it will relay call to OnTriggerAction if conditions are met
    public void Trigger(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
    {
        // The condition is checked only when both conditionVariable and conditionValue are
        // non-empty; otherwise the action always passes.
        if ((conditionVariable != null && conditionValue != null
            && conditionValue.Length > 0 && conditionVariable.Length > 0
            && !EvaluateCondition()) == false)
        {
            bool multipleActions = false;
            // Once one matching type passes the priority check, further duplicate matches skip the
            // check and fire again.
            foreach (ACTION_TYPE cond in actionTypes)
            {
                if (type == cond)
                {
                    if (multipleActions || CheckPriority(triggerObject))
                    {
                        multipleActions = true;
                        OnTriggerAction(trigger, triggerObject, type);
                    }
                }
            }
        }
    }

    // This function should be called by the outside, it will relay call to OnTriggerActionPost if conditions are met
    public void TriggerPost(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
    {
        if ((conditionVariable != null && conditionValue != null
            && conditionValue.Length > 0 && conditionVariable.Length > 0
            && !EvaluateCondition()) == false)
        {
            bool multipleActions = false;
            foreach (ACTION_TYPE cond in actionTypes)
            {
                if (type == cond)
                {
                    if (multipleActions || CheckPriority(triggerObject))
                    {
                        multipleActions = true;
                        OnTriggerActionPost(trigger, triggerObject, type);
                    }
                }
            }
        }
    }

    // This function should be called by the outside, it will relay call to OnUpdateActionContext if conditions are met
    public void UpdateContext(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
    {
        if (showContextIcon)
        {
            // The icon is shown under the same condition and priority rules as Trigger, so an icon
            // never appears for an action that would not run.
            if ((conditionVariable != null && conditionValue != null
            && conditionValue.Length > 0 && conditionVariable.Length > 0
            && !EvaluateCondition()) == false)
            {
                bool multipleActions = false;
                foreach (ACTION_TYPE cond in actionTypes)
                {
                    if (type == cond)
                    {
                        if (multipleActions || CheckPriority(triggerObject))
                        {
                            multipleActions = true;
                            OnUpdateActionContext(trigger, triggerObject, type);
                        }
                    }
                }
            }
        }
    }

    private bool EvaluateCondition()
    {
        string condition = ScriptMain.instance.Get(conditionVariable);
        // A conditionValue of "0" also matches a variable that was never set (null).
        return (conditionValue == "0" && condition == null) || conditionValue == condition;
    }

    private bool CheckPriority(GameObject triggerObject)
    {
        // if this action has a higher priority, save that here
        if (priority>0 && priority >= globalPriority)
        {
            globalPriority = priority;
            resetPriority = false;
        }
        // an action can be run if it doesn't have a priority, it has a priority which is not yet overshadowed,
        // or it wasn't triggered by the player
        return priority == 0 || priority == globalPriority || triggerObject != ManagerGame.instance.player.gameObject;
    }

    // action functions to be overridden by children
    protected virtual void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
    {
    }
    /// <summary>
    /// The typed overloads forward to the untyped ones, so subclasses may override either form.
    /// </summary>
    protected virtual void OnTriggerAction(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
    {
        OnTriggerAction(trigger, triggerObject);
    }

    // post actions used for quests etc, game logic stuff seen in passive interactions
    protected virtual void OnTriggerActionPost(TriggerBase trigger, GameObject triggerObject)
    {
    }
    protected virtual void OnTriggerActionPost(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
    {
        OnTriggerActionPost(trigger, triggerObject);
    }

    protected virtual void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
    {
    }
    protected virtual void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
    {
        OnUpdateActionContext(trigger, triggerObject);
    }

    protected virtual void OnDrawGizmos()
    {
        Vector3 ourPosition = transform.position;

        // Print lines to every object we are connected with via the nextActions array
        if (nextActions != null)
        {
            foreach (ActionBase action in nextActions)
            {
                if (action != null)
                {
                    Transform tar = action.GetComponent<Transform>();
                    Vector3 otherPosition = tar.position;
                    Gizmos.color = Color.yellow;
                    Gizmos.DrawLine(ourPosition, otherPosition);
                }
            }
        }
    }
}
