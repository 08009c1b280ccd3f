/*
 * Marks a level spot in the scene. Awake snaps the object's x and y to whole units, and a
 * Level.png gizmo is drawn at the rounded position; ExecuteInEditMode makes Awake also run in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelGrid : MonoBehaviour {
	public bool firstLevel = false;
	public int number = 1;
	public string levelName = "Default Level Name";
	private Transform localTransform;
	
	void Awake () {
		localTransform = transform;
		Vector3 pos = localTransform.position;
		
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		
		localTransform.position = pos;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnDrawGizmos () {
		Vector3 pos = transform.position;
		
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		
		Gizmos.DrawIcon(pos, "Level.png");
	}
}
