/*
 * Base for scripts needing ScriptMain: Awake caches it from the object tagged "ScriptMain",
 * leaving scriptMain null if none exists, so overrides must call base.Awake().
 */
using UnityEngine;

public class ScriptBase : MonoBehaviour
{	
	protected ScriptMain scriptMain;
	
	void Start () {
	}
	
	protected virtual void Awake() {
		GameObject tempGameObject;
		tempGameObject = GameObject.FindWithTag("ScriptMain");
		if (tempGameObject) {
			scriptMain = tempGameObject.GetComponent<ScriptMain>();
		}
	}

}
