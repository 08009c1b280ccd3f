/*
 * Moves the game to another level when triggered. The player is put into cutscene mode, optionally
 * walked to a point, and then the level change is requested.
 */
using UnityEngine;

public class ActionLevelTransition : ActionBase
{
	public GameObject playerWalkTo;
	public int nextLevel = 1;
	public int nextRoom = 1;

	public ActionLevelTransition()
	{
	}

	private void Start()
	{
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		ObjectPlayer player = ManagerGame.instance.player;
		// A nextRoom of -1 disables the transition entirely.
		if (nextRoom != -1 && (bool)player)
		{
			StartAction();
			player.SetMode(ObjectPlayer.MODE.CUTSCENE);
			if (playerWalkTo != null)
			{
				player.WalkTo(playerWalkTo, true);
			}
			print("GotoNextLevel");
			// The level is passed as nextLevel - 1, so the default nextLevel of 1 sends 0. The
			// action finishes straight away rather than waiting for the load.
			ManagerGame.instance.GotoNextLevel(nextLevel - 1, nextRoom);
			FinishAction();
		}
	}

	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		Vector3 position = base.transform.position;
		Gizmos.DrawIcon(position, "ActionRoomTransition.png");
		if ((bool)playerWalkTo)
		{
			Transform component = playerWalkTo.GetComponent<Transform>();
			Vector3 position2 = component.position;
			position2.x = Mathf.Round(position2.x);
			position2.y = Mathf.Round(position2.y);
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(position, position2);
		}
	}
}
