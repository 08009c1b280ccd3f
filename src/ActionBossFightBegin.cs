/*
 * Starts a boss fight: a player in the boss-fight begin or resume state is returned to idle and
 * interactive control, then health is refilled and shown.
 */
using UnityEngine;

public class ActionBossFightBegin : ActionBase
{
	private void Start()
    {
	}

	protected override void OnTriggerAction(TriggerBase trigger,GameObject triggerObject)
    {
        StartAction();
        print("ActionBossFightBegin");
        ObjectPlayer player = ManagerGame.instance.player;
        if (player)
        {
            if (player.GetCurrentState() == (int)PLAYER_STATE.BOSSFIGHT_BEGIN || player.GetCurrentState() == (int)PLAYER_STATE.BOSSFIGHT_RESUME)
            {
                player.ChangeState((int)PLAYER_STATE.IDLE);
                player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
            }
        }
        // Health is restored and shown even when the player was in another state or missing;
        // finishing then fires next actions at once.
        ScriptMenuGame.instance.RestoreHealth();
        ScriptMenuGame.instance.ShowHealth();
        FinishAction();
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");
    }
}
