/*
 * Keeps or removes an icon object at wake-up, depending on its input type and whether any
 * connected joystick's name matches entries 1 to 3 of InputGame.joystickStrings.
 */
using UnityEngine;

public class ManagerIcons : MonoBehaviour {

	public enum TYPE
	{
		PC = 0,
		CONTROLLER,
		TOUCH,
		NONE,
	}
	
	public TYPE type = TYPE.TOUCH;
	
	// Use this for initialization
	void Awake () {
		
		if (type == TYPE.TOUCH)
		{
			Destroy(gameObject);
			return;
		}
		
		bool foundController = false;
		string[] joystickNames = Input.GetJoystickNames();
		foreach (string jn in joystickNames)
		{
			if ((jn == InputGame.joystickStrings[1]) || (jn == InputGame.joystickStrings[2]) || (jn == InputGame.joystickStrings[3]))
            {
				foundController = true;
				break;
			}
		}
		
		//destroy this sprite
		if (type == TYPE.PC)
		{
			if (foundController == true)
			{
				Destroy(gameObject);
			}
			return;
		}
		
		// Reached by CONTROLLER and NONE alike, so both survive only when a matching controller is
		// connected.
		if (foundController == false)
		{
			Destroy(gameObject);
		}

	}
	
	// Use this for initialization
	void Start () {
	}
	
	void OnEnable () {
	}
	
	void OnDisable () {
	}
}
