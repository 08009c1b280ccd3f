using UnityEngine;

/// <summary>
/// Sets the mode on the player when setPlayer is true, otherwise on the NPC.
/// </summary>
public class ActionSetMode : ActionBase 
{
	// Related to what to set for the player/npc
	public ObjectPlayer.MODE 	mode;
	public ObjectNPC.MODE 		modeNPC;
	public ObjectNPC 			NPC;
	
	// determines proper mode to set depending on the object 
	public bool		setPlayer = true;
	
	private void Start()	{}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		if(setPlayer)
		{
			// Get player object
			ObjectPlayer player = ManagerGame.instance.player;
			
			// The player is not checked for null, unlike the NPC branch.
			player.SetMode(mode);
			
			StartAction();
			FinishAction();
			
		}
		else
		{
			if(NPC)
			{
				NPC.SetMode(modeNPC);
				
				StartAction();
				FinishAction();	
			}
		}
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;

		Gizmos.DrawIcon(pos, "ActionConversation.png");
	}
}
