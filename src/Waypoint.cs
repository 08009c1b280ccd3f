/*
 * Marks a point in a chain of waypoints linked through nextWaypoint. On Awake it snaps its x and y
 * to whole units. In the editor it draws its icon and a cyan line to the next waypoint at the same
 * snapped positions.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
	#region Variables/Components
	public GameObject			nextWaypoint;

	protected Transform 		localTransform;

	/// <summary>
	/// Private and never reassigned here, so snapping is always on.
	/// </summary>
	private bool				snapTile		= true;

	#endregion

	#region MonoBehaviour Functions
	void Awake ()
	{
		localTransform			= transform;

		// Rounds x and y only, leaving z as it is. For example, (2.4, -1.6, 5) becomes (2, -2, 5).
		// Mathf.Round sends exact halves to the even number, so 2.5 becomes 2.
		if(snapTile)
		{
			Vector3 tempPos			= localTransform.position;
			tempPos.x				= Mathf.Round(tempPos.x);
			tempPos.y				= Mathf.Round(tempPos.y);
			localTransform.position	= tempPos;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	#endregion

	#region Rendering Functions
	void OnDrawGizmos()
	{
		Vector3 position		= transform.position;

		// Rounds the drawn position the same way Awake moves the object, so the gizmo shows where
		// the waypoint will sit before play.
		if(snapTile)
		{
			position.x			= Mathf.Round(position.x);
			position.y			= Mathf.Round(position.y);
		}

		Gizmos.DrawIcon(position, "Waypoint.png");

		if(nextWaypoint)
		{
			Transform tempTransform	= nextWaypoint.GetComponent<Transform>();
			Vector3 endPosition		= tempTransform.position;

			if(snapTile)
			{
				// The next waypoint's end is rounded here too, even though its own Awake has not
				// run in edit mode.
				endPosition.x		= Mathf.Round(endPosition.x);
				endPosition.y		= Mathf.Round(endPosition.y);
			}

			Gizmos.color			= Color.cyan;
			Gizmos.DrawLine(position, endPosition);
		}
	}
	#endregion
}
