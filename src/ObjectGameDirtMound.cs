/*
 * Covers a hidden object with a dirt mound. While the mound is ON, the linked ObjectGame and
 * GameObject are sent to limbo, both in Awake and on each entry to ON. DIGGING plays the dig
 * animation and sound and moves the hidden object onto the mound. When the animation ends it
 * switches to OFF, which sends the mound itself to limbo.
 */
using UnityEngine;

public class ObjectGameDirtMound : ObjectGame
{
	public enum STATE{ OFF, ON, DIGGING, NONE };
	
	public ObjectGame hideObject;
	public GameObject hideGameObject;
	public STATE currentState = STATE.ON;	
	private STATE lastState = STATE.NONE;
	
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Awake()
	{
		layer = 4;
		base.Awake();
		if(currentState == STATE.ON)
		{
			if(hideObject)
			{
				ObjectBase.SendToLimbo(hideObject.gameObject);
			}
			if(hideGameObject)
			{
				ObjectBase.SendToLimbo(hideGameObject);
			}
		}
	}
	
	public override bool LoadSprite(ref GameObject[] searchObjects)
	{
		bool retval = base.LoadSprite(ref searchObjects);
		
		// Draw layer 5 and z of -5 are applied after the base load, which must have set sprite.
		sprite.SetDrawLayer(5);
		Vector3 pos = sprite.transform.position;
		pos.z = -5.0f;
		sprite.transform.position = pos;
		
		return retval;
	}
	
	void FixedUpdate()
	{
		UpdateState();	
	}
	
	public override int GetCurrentState()
	{
		return (int)currentState;
	}
	
	private void UpdateState()
	{
		if(sprite != null)
		{
			STATE temp = currentState;
			
			switch(currentState)
			{
			case STATE.OFF:
				UpdateStateOff();
				break;
			case STATE.ON:
				UpdateStateOn();
				break;
			case STATE.DIGGING:
				UpdateStateDigging();
				break;
			}
			
			lastState = temp;
		}
	}
	
	public override void ChangeState(int newState)
	{
		currentState = (STATE)newState;
		// Every change, including the automatic step from DIGGING to OFF, is persisted when
		// saveState is set.
		if(saveState)
			SaveState(true);
	}
	
	private void UpdateStateOff()
	{
		if(lastState != STATE.OFF)
		{
			ObjectBase.SendToLimbo(gameObject);
		}
	}
	
	private void UpdateStateOn()
	{
		if(lastState != STATE.ON)
		{
			if(hideObject)
			{
				ObjectBase.SendToLimbo(hideObject.gameObject);
			}
			if(hideGameObject)
			{
				ObjectBase.SendToLimbo(hideGameObject);
			}
			
			sprite.Hide(false);
		}
	}
	
	private void UpdateStateDigging()
	{
		if(lastState != STATE.DIGGING)
		{
			sprite.PlayAnim("Dig");
			ScriptMain.instance.managerAudio.PlaySFX("sfx_dig");
			// Only one object is moved: hideObject takes priority, and hideGameObject is used only
			// when hideObject is unassigned.
			if(hideObject)
			{
				hideObject.gameObject.transform.position = gameObject.transform.position;
			}
			else if(hideGameObject)
			{
				hideGameObject.transform.position = gameObject.transform.position;
			}
		}
		
		if(sprite.IsAnimating() == false)
		{
			ChangeState((int)STATE.OFF);
		}
	}
};
