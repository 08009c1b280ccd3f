using UnityEngine;

/// <summary>
/// Moves the player to another room by index; -1 means no destination, and the trigger then does
/// nothing.
/// </summary>
public class ActionRoomTransition : ActionBase
{
	// Public Variables
	public GameObject playerWalkTo;		// Holds position where player will be walking to when room transition is triggered
	public bool blockTransition;			// Blocks room transition if it is turned on
	public int nextRoom = -1;				// Index of the next room
	
	private void Start()	{	}

	// Pure Virtual Functions -------------------------------------------------
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// Get player object and starts actions related to room transition
		ObjectPlayer player = ManagerGame.instance.player;
		
		// Go to the next room if the index is a valid room
		if(nextRoom != -1 && player)
		{
			// The player is put into cutscene mode before walking so input cannot break the
			// transition.
			StartAction();
				
			player.SetMode(ObjectPlayer.MODE.CUTSCENE);
			
			// If a player position has been specified then let the player walk to 
			// that position
			if(playerWalkTo != null)
			{
				player.WalkTo(playerWalkTo, true);
			}
			
			// With blockTransition on, the player still walks and stays in cutscene mode, but the
			// room does not change.
			if(!blockTransition)
			{
				ManagerGame.instance.GotoNextRoom(nextRoom);
			}
			
			FinishAction();
		}
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;
		
		Gizmos.DrawIcon(pos, "ActionRoomTransition.png");
		
		// Draw a line connecting the action point to the spawn point.
		if(playerWalkTo)
		{
			Transform spawnTransform = playerWalkTo.GetComponent<Transform>();
			Vector3 spawnPos = spawnTransform.position;
			// The line is drawn to the rounded x and y, the grid cell nearest the walk target.
			spawnPos.x = Mathf.Round(spawnPos.x);
			spawnPos.y = Mathf.Round(spawnPos.y);
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(pos, spawnPos);
		}
	}
}
