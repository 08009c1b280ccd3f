/*
 * On Awake, reads the RoomComplete flag for the current level and room, and hands the object to
 * ObjectBase.SendToLimbo unless the flag's state matches existIfRoomComplete; ignore skips the
 * check.
 */
using UnityEngine;

public class ExistRoomComplete : MonoBehaviour {

	public bool existIfRoomComplete = false;
	public bool ignore = false;
	
	// Use this for initialization
	void Awake () {
		if(!ignore)
		{
			string val = ScriptMain.instance.Get(string.Format("RoomComplete_{0}_{1}", ScriptMain.instance.GetCurrentLevel(), ScriptMain.instance.currentRoom));
			
			// if room completed
			if(val != null && val.Length > 0 && val == "1")
			{
				if(!existIfRoomComplete)
					ObjectBase.SendToLimbo(gameObject);
			}
			else
			{
				if(existIfRoomComplete)
					ObjectBase.SendToLimbo(gameObject);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	}
}
