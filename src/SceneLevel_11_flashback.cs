/*
 * Flashback level behaviour that adds nothing to SceneLevel: every override either calls its base
 * method or yields once and ends.
 */
using UnityEngine;
using System.Collections;

public class SceneLevel_11_flashback : SceneLevel
{
	public SceneLevel_11_flashback(): base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();
	}	
	
	protected override void Start()
	{
		base.Start();
	}	

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	protected override IEnumerator OnEnterScene()
	{
		yield return false;
	}
	
	protected override IEnumerator OnResetScene()
	{		
		yield return false;
	}
}
