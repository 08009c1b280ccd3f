using UnityEngine;

/// <summary>
/// Both lifecycle methods are empty, so this component currently has no runtime behaviour.
/// </summary>
public class ManagerUI : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
	}
}
