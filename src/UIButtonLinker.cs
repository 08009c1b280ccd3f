/*
 * Holds a button's four navigation neighbours and draws them as coloured editor gizmo lines: blue
 * for left, red for right, green for up and magenta for down. Nothing shown here uses the links at
 * runtime.
 */
using UnityEngine;

public class UIButtonLinker : MonoBehaviour
{
	public UIButton left;
	public UIButton right;
	public UIButton up;
	public UIButton down;

	void Awake ()
	{
	
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// Each line is offset 0.2 units: left and right shift in y, up and down shift in x. The
	/// offsets keep links between the same pair of buttons from drawing on top of each other. For
	/// example, A linking right to B and B linking left to A draw as two parallel lines.
	/// </summary>
	void OnDrawGizmos()
	{
		Vector3 origin	= this.transform.position;

		if(left != null)
		{
			Transform target	= left.GetComponent<Transform>();
			Vector3 targetPos	= target.position;

			Vector3 start	= origin;
			start.y			+= 0.20f;
			targetPos.y		+= 0.20f;

			Gizmos.color	= Color.blue;
			Gizmos.DrawLine(start, targetPos);
		}

		if(right != null)
		{
			Transform target	= right.GetComponent<Transform>();
			
			Vector3 targetPos	= target.position;
			Vector3 start	= origin;
			start.y			-= 0.20f;
			targetPos.y		-= 0.20f;

			Gizmos.color	= Color.red;
			Gizmos.DrawLine(start, targetPos);
		}

		if(up != null)
		{
			Transform target	= up.GetComponent<Transform>();
			Vector3 targetPos			= target.position;
			Vector3 start	= origin;
			start.x			+= 0.20f;
			targetPos.x		+= 0.20f;

			Gizmos.color	= Color.green;
			Gizmos.DrawLine(start, targetPos);
		}

		if(down != null)
		{
			Transform target	= down.GetComponent<Transform>();
			Vector3 targetPos			= target.position;

			Vector3 start	= origin;
			start.x			-= 0.20f;
			targetPos.x		-= 0.20f;

			Gizmos.color	= Color.magenta;
			Gizmos.DrawLine(start, targetPos);
		}
	}
}
