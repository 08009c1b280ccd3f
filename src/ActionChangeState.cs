using UnityEngine;

public class ActionChangeState : ActionBase
{
    public int newState;

    /// <summary>
    /// Picks the target in this order: player if set, else NPC, else objectBase; only the first one
    /// present is changed.
    /// </summary>
    public bool playerState;

    // state might need to be selected from different kind of objects that extend ObjectBase
    public ObjectNPC NPC;
    public ObjectBase objectBase;

    // start action and changing the state, but keep the action running until the state change is completed
    public bool waitStateFinished = true;

    private ObjectPlayer player;

	private void Start()
    {
	}

    private void FixedUpdate()
    {
        if (waitStateFinished && ActionRunning())
        {
            // This action is not finished until the state change has advanced into the new state
            if (playerState && player && player.GetCurrentState() != newState)    // moving player
                FinishAction();
            else if (NPC && NPC.GetCurrentState() != newState)    // moving NPC
                FinishAction();
            else if (objectBase && objectBase.GetCurrentState() != newState)  // moving any object
                FinishAction();
        }
    }

    protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
    {
        if (playerState)
        {
            // A missing player means nothing starts and the chain does not continue.
            player = ManagerGame.instance.player;
            if (player)
            {
                player.ChangeState(newState);
                StartAction();
                if (!waitStateFinished)
                    FinishAction();
            }
        }
        else if (NPC)
        {
            NPC.ChangeState(newState);
            StartAction();
            if (!waitStateFinished)
                FinishAction();
        }
        else if (objectBase)
        {
            objectBase.ChangeState(newState);
            StartAction();
            if (!waitStateFinished)
                FinishAction();
        }
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionRoomTransition.png");

        if (NPC)
        {
            Transform tar = NPC.GetComponent<Transform>();
            Vector3 otherPosition = tar.position;
            otherPosition.x = Mathf.Round(otherPosition.x);
            otherPosition.y = Mathf.Round(otherPosition.y);
            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(ourPosition, otherPosition);
        }
        else if (objectBase)
        {
            Transform tar = objectBase.GetComponent<Transform>();
            Vector3 otherPosition = tar.position;
            otherPosition.x = Mathf.Round(otherPosition.x);
            otherPosition.y = Mathf.Round(otherPosition.y);
            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(ourPosition, otherPosition);
        }
    }
}
