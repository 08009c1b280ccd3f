/*
 * Sizes the orthographic camera on this GameObject to the screen height reported by UIManager, and
 * can also shift it sideways. FixCamera runs once from Awake and picks an orthographicSize for
 * each known height. When offset is set, it adds GetFixedXOffset, which checks the same heights,
 * to the camera's local x. The shift is added to the current position rather than assigned, so
 * each extra call to FixCamera moves the camera again.
 */
using UnityEngine;

public class CameraFixer : MonoBehaviour
{
	/// <summary>
	/// When true, FixCamera also moves the camera along local x by GetFixedXOffset for the current
	/// height.
	/// </summary>
	public bool offset = false;
	
	void Awake()
	{
		FixCamera();
	}
	
	void Start()
	{
	}
	
	public void FixCamera()
	{
		Camera camera = GetComponent<Camera>();
		// Without a Camera component on this object, nothing is changed.
		if ( camera == null )
			return;

		if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_320 )
		{
			camera.orthographicSize = 4.571429f;
			
			if ( offset )
			{
				Vector3 localPos = camera.transform.localPosition;
				localPos.x += GetFixedXOffset();
				camera.transform.localPosition = localPos;
			}
		}
		else if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_600 )
		{
			camera.orthographicSize = 4.6875f;
			
			if ( offset )
			{
				Vector3 localPos = camera.transform.localPosition;
				localPos.x += GetFixedXOffset();
				camera.transform.localPosition = localPos;
			}
		}
		else if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_640 )
		{
			camera.orthographicSize = 4.571429f;
			
			if ( offset )
			{
				Vector3 localPos = camera.transform.localPosition;
				localPos.x += GetFixedXOffset();
				camera.transform.localPosition = localPos;
			}
		}
		else if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_1536 )
		{
			camera.orthographicSize = 4.8f;
			
			if ( offset )
			{
				Vector3 localPos = camera.transform.localPosition;
				localPos.x += GetFixedXOffset();
				camera.transform.localPosition = localPos;
			}
		}
		else
		{
			// Any height not matched above gets the same size and shift as the 1536 case.
			camera.orthographicSize = 4.8f;
			
			if ( offset )
			{
				Vector3 localPos = camera.transform.localPosition;
				localPos.x += GetFixedXOffset();
				camera.transform.localPosition = localPos;
			}
		}
	}

	/// <summary>
	/// Returns the x shift for the current height: 320 and 640 both get -1.35, and 1536 and every
	/// other height get -0.89.
	/// </summary>
	public static float GetFixedXOffset()
	{
		if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_320 )
			return -1.35f;
		else if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_600 )
			return -0.75f;
		else if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_640 )
			return -1.35f;
		else if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_1536 )
			return -0.89f;
		else
			return -0.89f;
	}
}
