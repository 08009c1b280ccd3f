/*
 * Flips every listed moonlight when triggered. The action starts and finishes within the same
 * call, so it never stays running. An empty array makes the trigger do nothing, and no context
 * icon is shown.
 */
using UnityEngine;

public class ActionToggleMoonlight : ActionBase {
	public ObjectGameMoonlight[] moonlights;
	
	void Start () {
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject) {
		// With no moonlights, StartAction is never called.
		if (moonlights.Length > 0) {
			StartAction();
			ToggleMoonlight();
			FinishAction();
		}
	}
	
	void ToggleMoonlight() {
		foreach (ObjectGameMoonlight moonlight in moonlights) {
			moonlight.ToggleState();
		}
	}

	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject) {
	}
	
	/// <summary>
	/// Green lines to each non-null moonlight, with x and y rounded to whole units.
	/// </summary>
	protected override void OnDrawGizmos() {
		base.OnDrawGizmos();
		Vector3 theCenter = transform.position;
		
		foreach (ObjectGameMoonlight moonlight in moonlights) {
			if (moonlight != null) {
				Transform tempTransform = moonlight.GetComponent<Transform>();
				Vector3 theMoonlight = tempTransform.position;
				theMoonlight.x = Mathf.Round(theMoonlight.x);
				theMoonlight.y = Mathf.Round(theMoonlight.y);
				Gizmos.color = Color.green;
				Gizmos.DrawLine(theCenter, theMoonlight);
			}
		}
	}
}
