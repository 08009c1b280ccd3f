/*
 * Shows a bubble as complete, incomplete or hidden, and changes its sprite only on the tick when
 * its state changes. A bubble with a non-empty updateScript runs that scene script on its own
 * GameObject at Start. It then joins a list shared by all bubbles, and RefreshAll walks that list
 * to rerun every listed script. OnDestroy takes the bubble off the list again.
 */
using UnityEngine;
using System.Collections;

public class ObjectGameBubble : ObjectGame
{
	public enum STATE{ COMPLETE, INCOMPLETE, OFF, NONE };
	
	public string updateScript = null;
	public STATE currentState = STATE.INCOMPLETE;	
	private STATE lastState = STATE.NONE;
	
	/// <summary>
	/// Holds only bubbles that have an updateScript; it is static, so one list serves every
	/// instance.
	/// </summary>
	private static ArrayList bubbleList = new ArrayList();
	
	protected override void Start()
	{
		base.Start();
		if( updateScript != null && updateScript.Length > 0 )
		{
			ScriptMain.instance.RunSceneScript(gameObject, updateScript);
			bubbleList.Add( this );
		}
	}
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	void OnDestroy()
	{
		if( updateScript != null && updateScript.Length > 0)
		{	
			// Uses the same test as Start, so only bubbles that were added try to remove
			// themselves.
			bubbleList.Remove( this );
		}
	}
	
	public static void RefreshAll()
	{
		foreach(ObjectGameBubble b in bubbleList)
		{
			ScriptMain.instance.RunSceneScript(b.gameObject, b.updateScript);
		}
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
			// Saved before the switch so that lastState records the state this tick began in.
			STATE temp = currentState;
			
			switch(currentState)
			{
				case STATE.COMPLETE:
					UpdateStateComplete();
					break;
				case STATE.INCOMPLETE:
					UpdateStateIncomplete();
					break;
				case STATE.OFF:
					UpdateStateOff();
					break;
			}
			
			lastState = temp;
		}
	}
	
	public override void ChangeState(int newState)
	{
		currentState = (STATE)newState;
	}
	
	private void UpdateStateComplete()
	{
		if(lastState != STATE.COMPLETE)
		{
			sprite.Hide(false);
			sprite.PlayAnim("Complete");
		}
	}
	
	private void UpdateStateIncomplete()
	{
		if(lastState != STATE.INCOMPLETE)
		{
			sprite.Hide(false);
			sprite.PlayAnim("Incomplete");
		}
	}
	
	private void UpdateStateOff()
	{
		if(lastState != STATE.OFF)
		{
			sprite.Hide(true);
		}
	}
	
	protected override string GizmoImageName()
	{
		return ("LevelEditor/Art/Objects/General/" + objectNames[(int)objectGameType] + "/bubble_incomplete.png");
	}
	
	protected override string GizmoAssetName()
	{
		return ("assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/bubble_incomplete.png");
	}
};
