/*
 * Sends the player diving toward a surface waypoint. It shows the DIVE context icon whenever a
 * trigger would be allowed to dive. Both handlers share one condition: the player can dive, and
 * the waypoint's child ColliderObject is absent or reports no game object.
 */
using UnityEngine;

public class ActionDive : ActionBase
{
	public Waypoint surfaceWaypoint;
	private ObjectPlayer player;
	private ColliderObject waypointCollider;

	public ActionDive()
	{
	}

	/// <summary>
	/// The collider is looked up once at start. If no waypoint is assigned it stays null, and the
	/// collider part of the dive test passes.
	/// </summary>
	private void Start()
	{
		if ((bool)surfaceWaypoint)
		{
			waypointCollider = surfaceWaypoint.GetComponentInChildren<ColliderObject>();
		}
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		player = triggerObject.GetComponent<ObjectPlayer>();
		// surfaceWaypoint is dereferenced without a check here, so a waypoint must be assigned for
		// a dive to go ahead.
		if ((bool)player && player.CanDive() && (waypointCollider == null || waypointCollider.GetObjectGame() == null))
		{
			// Depth is zeroed, so the dive target lies on the z = 0 plane whatever the waypoint's
			// own z is.
			Vector3 position = surfaceWaypoint.transform.position;
			position.z = 0f;
			player.Dive(position);
		}
	}

	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
	{
		// The player field is only set by a trigger, so before any trigger the shared game player
		// is used for the icon check.
		if (!player)
		{
			player = ManagerGame.instance.player;
		}
		if ((bool)player && player.CanDive() && (waypointCollider == null || waypointCollider.GetObjectGame() == null))
		{
			ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.DIVE);
		}
	}

	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		Vector3 position = base.transform.position;
		Gizmos.DrawIcon(position, "ActionConversation.png");
		if ((bool)surfaceWaypoint)
		{
			// The line end is snapped to whole units. For example, a waypoint at (3.6, -1.2) draws
			// to (4, -1).
			Transform component = surfaceWaypoint.GetComponent<Transform>();
			Vector3 position2 = component.position;
			position2.x = Mathf.Round(position2.x);
			position2.y = Mathf.Round(position2.y);
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(position, position2);
		}
	}
}
