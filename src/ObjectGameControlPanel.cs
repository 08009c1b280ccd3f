/*
 * Runs a control panel that can be switched on and off while ACTIVE, is blocked while INACTIVE,
 * and hides or shows itself with animations. ToggleHidden starts DISAPPEAR, whose animation leads
 * to DISAPPEARED; there the position is saved and the panel is sent to limbo. The next
 * ToggleHidden starts APPEAR, which restores that position and ends in ACTIVE or INACTIVE
 * according to canGoActive. SetInactive and SetActive keep a count of block requests.
 */
using UnityEngine;

public class ObjectGameControlPanel : ObjectGame
{
	public enum STATE{ INACTIVE, ACTIVE, DISAPPEAR, APPEAR, DISAPPEARED, NONE };
	
	public bool panelOn;
	
	public bool canGoActive = true;
	public STATE currentState;
	public int inactiveCount = 0;
	
	private STATE lastState = STATE.NONE;
		
	/// <summary>
	/// Written only on entry to DISAPPEARED; until the first DISAPPEARED it holds Vector3.zero, the
	/// default for the type.
	/// </summary>
	Vector3 savedPosition;
	
	protected override void Awake()
	{
		layer = 4;
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	void FixedUpdate()
	{
		UpdateState();	
	}
	
	public bool CanToggle()
	{
		return (currentState != STATE.APPEAR && currentState != STATE.DISAPPEAR);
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
				case STATE.INACTIVE:
					UpdateStateInactive();
					break;
				case STATE.ACTIVE:
					UpdateStateActive();
					break;
				case STATE.DISAPPEAR:
					UpdateStateDisappear();
					break;
				case STATE.APPEAR:
					UpdateStateAppear();
					break;
				case STATE.DISAPPEARED:
					UpdateStateDisappeared();
					break;
			}
			
			lastState = temp;
		}
	}
	
	public override void ChangeState(int newState)
	{
		currentState = (STATE)newState;
	}
	
	private void UpdateStateInactive()
	{
		if(lastState != STATE.INACTIVE)
		{
			sprite.PlayAnim("Inactive");
		}
	}
	
	private void UpdateStateActive()
	{
		if(lastState != STATE.ACTIVE)
		{
			if(panelOn == true)
			{
				sprite.PlayAnim("On");
			}
			else
			{
				sprite.PlayAnim("Off");
			}
		}
	}
	
	private void UpdateStateDisappear()
	{
		if(lastState != STATE.DISAPPEAR)
		{
			sprite.PlayAnim("Disappear");
		}
		
		// Also checked on the entry tick, right after PlayAnim, and on each later tick until the
		// animation stops.
		if(sprite.IsAnimating() == false)
		{
			ChangeState((int)STATE.DISAPPEARED);
		}
	}
	
	private void UpdateStateAppear()
	{
		if(lastState != STATE.APPEAR)
		{
			transform.position = savedPosition;
			sprite.PlayAnim("Appear");
		}
		
		if(sprite.IsAnimating() == false)
		{
			// canGoActive may have changed during the animation through ToggleActive, SetActive or
			// SetInactive. Outside ACTIVE and INACTIVE those calls only flip the flag.
			if(canGoActive)
			{
				ChangeState((int)STATE.ACTIVE);
			}
			else
			{
				ChangeState((int)STATE.INACTIVE);
			}
		}
	}
	
	private void UpdateStateDisappeared()
	{
		if(lastState != STATE.DISAPPEARED)
		{
			sprite.PlayAnim("Disappeared");
			savedPosition = transform.position;
			ObjectBase.SendToLimbo(gameObject);
		}
	}
	
	public void ToggleState()
	{
		if(currentState == STATE.ACTIVE)
		{
			// The state stays ACTIVE, so UpdateStateActive's entry block will not run again; the
			// animation has to be played here instead.
			panelOn = !panelOn;
			if(panelOn == true)
			{
				sprite.PlayAnim("On");
			}
			else
			{
				sprite.PlayAnim("Off");
			}
		}
	}
	
	public void ToggleHidden()
	{
		if(currentState == STATE.DISAPPEARED)
		{
			ChangeState((int)STATE.APPEAR);
		}
		else
		{
			// Any state other than DISAPPEARED, including one mid-APPEAR, starts the hide again.
			ChangeState((int)STATE.DISAPPEAR);
		}
	}
	
	public void ToggleActive()
	{
		canGoActive = !canGoActive;
		if(currentState == STATE.ACTIVE)
		{
			ChangeState((int)STATE.INACTIVE);
		}
		else if(currentState == STATE.INACTIVE)
		{
			ChangeState((int)STATE.ACTIVE);
		}
	}
	
	public void SetActive()
	{
		// Clamped at zero so extra calls build no credit. For example, after two SetInactive calls
		// the count is 2. The first SetActive leaves it at 1 and the panel inactive. The second
		// brings it to 0 and reactivates the panel.
		inactiveCount = System.Math.Max(0, inactiveCount - 1);
		if(inactiveCount == 0)
		{
			canGoActive = true;
			if(currentState == STATE.INACTIVE)
			{
				ChangeState((int)STATE.ACTIVE);
			}
		}
	}
	
	public void SetInactive()
	{
		inactiveCount++;
		canGoActive = false;
		if(currentState == STATE.ACTIVE)
		{
			ChangeState((int)STATE.INACTIVE);
		}
	}
	
	protected override string GizmoImageName()
	{
		int angle = (int)Quaternion.Euler ( 0,0, -transform.rotation.eulerAngles.z ).eulerAngles.z;
		
		string anglestr = "";

		if( angle != 0)
		{
			anglestr = "" + angle;
		}

		string flipfolder = "";	
		if( angle != 0)
		{
			flipfolder = "FlipArt/";
		}	
		string anglefolder = "";
		if( angle != 0)
		{
			anglefolder = "/";
		}
		
		return ("LevelEditor/"+flipfolder+anglestr+anglefolder+"Art/Objects/General/" + objectNames[(int)objectGameType] + "/On.png");
	}
	
	 protected override string GizmoAssetName() 
	 {
		return ("assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/On.png");		
	}
};
