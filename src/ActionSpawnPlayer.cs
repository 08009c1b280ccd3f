using UnityEngine;

/// <summary>
/// Puts the player on a spawn point and finishes once the player is back in interactive mode.
/// </summary>
public class ActionSpawnPlayer : ActionBase 
{
	public GameObject spawnPoint;		// Holds reference of the place where you want to teleport the player
	
	private ObjectPlayer player;		
	
	public int lastLevel = -1;
	
	private void Start()	{	}
	
	private void FixedUpdate()
	{
		// A missing player also ends the action so it cannot hang.
		if(ActionRunning())
		{
			if(player == null || player.GetMode() == ObjectPlayer.MODE.INTERACTIVE)
			{
				FinishAction();	
			}
		}
	}

	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		if(spawnPoint)
		{
			// Get player object and starts actions related to teleporting the player
			player = ManagerGame.instance.player;
			
			// Check if player and spawn point are both valid
			if(player )
			{
				// This action only occurs if the player has obtained the accurate level completion
				if(lastLevel == -1 || lastLevel == ScriptMain.instance.GetLastLevel()+1)
				{
					player.SetMode(ObjectPlayer.MODE.CUTSCENE);
					
					StartAction();
					
					if(spawnPoint != null)
					{
						Vector3 spawnPos = spawnPoint.transform.position;
						// z is set to 0 so the player stays on the gameplay plane whatever depth
						// the marker has.
						spawnPos.z = 0;
						player.transform.position = spawnPos;					
						player.WalkTo(spawnPoint, false);
						
						print ("Spawning Player");
						
					}
				}
			}
		}
		else
		{
			Debug.LogError("No Spawn Point set for ActionSpawnPlayer");
		}
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;

		Gizmos.DrawIcon(pos, "ActionSpawnPlayer.png");
		
		// Draw a line connecting the action point to the spawn point.
		if(spawnPoint)
		{
			Transform spawnTransform = spawnPoint.GetComponent<Transform>();
			Vector3 spawnPos = spawnTransform.position;
			spawnPos.x = Mathf.Round(spawnPos.x);
			spawnPos.y = Mathf.Round(spawnPos.y);
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(pos, spawnPos);
		}
	}
}
