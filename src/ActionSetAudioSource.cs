/*
 * When triggered with a linked audio source, plays or stops it according to setAudioSource,
 * starting and finishing the action in the same call; in the editor a blue line joins this action
 * to its source.
 */
using UnityEngine;

public class ActionSetAudioSource : ActionBase
{
	public enum STATE { ON, OFF };
	
	public STATE setAudioSource;
	public ObjectAudioSource audioSource;
		
	private void Start()	{}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// Without a linked source the trigger does nothing, not even StartAction.
		if(audioSource)
		{
			StartAction();
			
			// Turn on or off the audio source
			if(setAudioSource == STATE.ON)
			{
				audioSource.PlayAudioSource();
			}
			else
			{
				audioSource.StopAudioSource();	
			}
			
			FinishAction();
		}
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;
		
		Gizmos.DrawIcon(pos, "ActionSetAudioSource.png");
		if(audioSource)
		{
			Transform globalTransform = audioSource.GetComponent<Transform>();
			Vector3 globalPos = globalTransform.position;
			
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(pos, globalPos);
		}
	}
}
