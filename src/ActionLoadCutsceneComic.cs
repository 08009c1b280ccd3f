/*
 * Shows each cutscene comic once. It records the comic under a ScriptMain key built from the
 * prefix and the comic's numeric value, for example "CutsceneComic_2". It keeps the action running
 * until the menu reports the comic is no longer showing.
 */
using UnityEngine;

public class ActionLoadCutsceneComic : ActionBase
{
	public ScriptComic.COMIC comic;
	private string CUTSCENE_COMIC_PREFIX = "CutsceneComic_";

	public ActionLoadCutsceneComic()
	{
	}

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		if (ActionRunning() && !ScriptMenuGame.instance.GetShowCutsceneComic())
		{
			FinishAction();
		}
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// Only a key that was never set, and so returns null, plays the comic. The key is written
		// before loading, so any later trigger skips it.
		if (ScriptMain.instance.Get(CUTSCENE_COMIC_PREFIX + (int)comic) == null)
		{
			StartAction();
			ScriptMain.instance.Set(CUTSCENE_COMIC_PREFIX + (int)comic, "1");
			ScriptMenuGame.instance.LoadCutsceneComic(comic);
		}
	}

	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		Vector3 position = base.transform.position;
		Gizmos.DrawIcon(position, "ActionConversation.png");
	}
}
