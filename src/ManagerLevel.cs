/*
 * At start, shifts each direct child of the level by the shared level offset, and reports the
 * level's tileset name.
 */
using UnityEngine;

public class ManagerLevel : MonoBehaviour {
	
	public bool tutorial = false;
	public string baseTileset = "Default";
	
	// Use this for initialization
	void Start () {
		
		foreach (Transform t in transform)
		{
			t.Translate(ManagerGame.levelOffset.x, ManagerGame.levelOffset.y, 0);
		}
		
	}
	
	public string GetTileset()
	{
		return baseTileset;
	}
}
