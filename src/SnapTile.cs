/*
 * Snaps an object to whole-unit x and y and onto z zero at load, and keeps snapping x and y
 * whenever gizmos are drawn.
 */
using UnityEngine;

public class SnapTile : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		var t = transform;

		var pos = t.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = 0.0f;
		t.localPosition = pos;

		// Zeroing local z is not enough when a parent sits off z zero, so world z is cleared as
		// well.
		pos = t.position;
		pos.z = 0.0f;
		t.position = pos;
	}
	
	void Start () {
		
	}
	
	/// <summary>
	/// This also runs in the editor, so a tile moved in the scene snaps to whole units; z is left
	/// unchanged here.
	/// </summary>
	void OnDrawGizmos() {
		var t = transform;
		var pos = t.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		t.localPosition = pos;
		pos = t.position;
		t.position = pos;
	}
}
