using UnityEngine;

/// <summary>
/// Sets the player's form; defaults to WOLF. Nothing happens if there is no player.
/// </summary>
public class ActionSetForm : ActionBase 
{
	public PLAYER_FORM form = PLAYER_FORM.WOLF;
	
	private void Start()	{}
	
	// Pure Virtual Functions -------------------------------------------------
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// Get player object and starts actions related to setting player form
		ObjectPlayer player = ManagerGame.instance.player;
		
		// Check if player is valid
		if(player)
		{
			StartAction();
			
			// Sets player's form to the specified form
			player.SetForm(form);
			
			FinishAction();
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
