using UnityEngine;
using System.Xml.Serialization; 
using System.Collections;
using System.Collections.Generic;

// The main script for this scene

public class SceneLevel_13_treasury : SceneLevel {

	// ========== INIT ==========

	public SceneLevel_13_treasury() : base()
	{
	}

	protected override void Awake () {

		base.Awake();

		// Expose GLOBAL script functions that can be accessed via other scripts

		ExposeScript( "PickupTreasuryTreasure", new SceneScriptDelegate( this.PickupTreasuryTreasure ) );

		ExposeScript( "PickupTreasuryPainting", new SceneScriptDelegate( this.PickupTreasuryPainting ) );

		ExposeScript( "PickupTreasuryVase", new SceneScriptDelegate( this.PickupTreasuryVase ) );

		ExposeScript( "DestroyAlphonsePainting", new SceneScriptDelegate( this.DestroyAlphonsePainting ) );
    }

	// Use this for initialization
	protected override void Start () {

		base.Start();
	}

	// FixedUpdate is called once per fixed timestep
	protected override void FixedUpdate () {

		base.FixedUpdate();
	}

	// ========== GLOBAL FUNCTIONS ==========

	// GLOBAL functions must be exposed via Awake() before they can be accessed.

	// Called from ManagerLevel automatically if this scene is entered
	protected override IEnumerator OnEnterScene()
	{
		// Special Code goes here!
		if( ManagerGame.instance.GetSceneName() == "13_01" )
		{
			// New game check!
			if( !ScriptQuestlog.QuestAdded( ScriptQuestlog.QUESTOPTIONAL.FIND_TREASURY_TREASURE ) )
			{
				// The conversation runs before the quests are added, so the QuestAdded check above
				// stays false until it finishes, and re-entering mid-dialogue would start it
				// again.
				yield return StartCoroutine( RunConversation( "conv_13_first_enter_treasury" ) );
				ScriptQuestlog.AddQuest( ScriptQuestlog.QUESTOPTIONAL.SPRUCE_UP_APARTMENT );
				ScriptQuestlog.AddQuest( ScriptQuestlog.QUESTOPTIONAL.FIND_TREASURY_TREASURE );
				
				// Entering the first treasury room counts as having broken in.
				ScriptQuestlog.CompleteQuest( ScriptQuestlog.QUESTOPTIONAL.BREAK_INTO_TREASURY );
			}
		}

		// Treasury Paint
		else if( ManagerGame.instance.GetSceneName() == "13_06" )
		{
			if( Get( "GotTreasuryPainting" ) == "1" )
			{
				ObjectTile paint = GetObjectTile( "TreasuryPainting" );
				if( paint )
				{
					paint.HideSprite( true );
				}
			}
		}

		// Treasury Vase
		else if( ManagerGame.instance.GetSceneName() == "13_08" )
		{
			if( Get( "GotTreasuryVase" ) == "1" )
			{
				ObjectTile vase = GetObjectTile( "TreasuryVase" );
				if( vase )
				{
					vase.HideSprite( true );
				}
			}
		}
		// Enter Alphonse Room
		else if( ManagerGame.instance.GetSceneName() == "13_09" )
		{
			if( Get( "13_EnterAlphonseRoom" ) == "0" )
			{
				yield return StartCoroutine( WaitTransition() );
				// Waits for the player to regain control after the transition so the dialogue does
				// not start during movement or another scripted state.
				while( ManagerGame.instance.player.GetMode() != ObjectPlayer.MODE.INTERACTIVE ) { yield return( true ); }

				// Flag is set before the conversation, so leaving during it will not replay it.
				Set( "13_EnterAlphonseRoom", "1" );
				yield return StartCoroutine( RunConversation( "conv_13_enter_alphonse_room" ) );			
				
			}
		}


		// Amulet in amulet display case
		else if( ManagerGame.instance.GetSceneName() == "13_11" )
		{
			// Once the return quest exists the amulet has been taken, so the display stays empty
			// on later visits.
			if( ScriptQuestlog.QuestAdded( ScriptQuestlog.QUESTOPTIONAL.RETURN_TREASURY_TREASURE ) )
			{
				ObjectTile amulet = GetObjectTile( "Amulet_Display" );
				if( amulet )
				{
					amulet.HideSprite( true );
				}
			}
		}

		// Scene hooks are coroutines; a final yield keeps every branch a valid enumerator even
		// when nothing ran.
		yield return false;
	}

	protected override IEnumerator OnResetScene()
	{
		yield return( false );
	}

	// Pickup Treasury Painting
	IEnumerator PickupTreasuryPainting()
	{
		ObjectPlayer player = ManagerGame.instance.player;
		ObjectTile painting = GetObjectTile( "TreasuryPainting" );
		
		yield return StartCoroutine( RunConversation( "conv_13_pre_swipe_painting" ) );
		
		yield return StartCoroutine( ManagerGame.instance.FadeScreenOut( 1.0f ) );
		yield return( new WaitForSeconds( 0.5f ) );
		// Hidden while the screen is black so the removal is not seen.
		painting.HideSprite( true );
		yield return StartCoroutine( ManagerGame.instance.FadeScreenIn( 1.0f ) );
		
		yield return StartCoroutine( RunConversation( "conv_13_post_swipe_painting" ) );
		
		// Flag is written only after both conversations, so leaving before then leaves the
		// painting visible on the next entry.
		Set( "GotTreasuryPainting", "1" );
		
		AddTreasuryItemSwiped();
	}

	// Pickup Treasury Vase
	IEnumerator PickupTreasuryVase()
	{
		ObjectPlayer player = ManagerGame.instance.player;
		ObjectTile vase = GetObjectTile( "TreasuryVase" );

		// Only the wolf form can take the vase; otherwise just the refusal dialogue plays and
		// nothing changes.
		if( player.GetForm() == PLAYER_FORM.WOLF )
		{
			yield return StartCoroutine( RunConversation( "conv_13_pre_swipe_vase_w" ) );
			
			yield return StartCoroutine( ManagerGame.instance.FadeScreenOut( 1.0f ) );
			yield return( new WaitForSeconds( 0.5f ) );
			vase.HideSprite( true );
			yield return StartCoroutine( ManagerGame.instance.FadeScreenIn( 1.0f ) );
			
			yield return StartCoroutine( RunConversation( "conv_13_post_swipe_vase" ) );
			
			Set( "GotTreasuryVase", "1" );
			
			AddTreasuryItemSwiped();
		}
		else
		{
			yield return StartCoroutine( RunConversation( "conv_13_pre_swipe_vase" ) );			
		}
	}

	// Add Treasury Item Swiped
	void AddTreasuryItemSwiped()
	{
		// Add to number of items swiped (Used for ScriptQuestlog.QUESTOPTIONAL.SPRUCE_UP_APARTMENT and achievements,
		//  also blocks key spot)
		int itemCount = 0;
		// Stored as a decimal string and parsed back each time; the count persists through Get/Set
		// across visits and saves. A non-numeric or empty value would throw here.
		itemCount = short.Parse( Get( "TreasuryItemsSwiped" ) );
		itemCount++;
		// Only the step from one to two completes the quest and checks the achievement, so a third
		// call past two does nothing more here. Painting and vase are the two items counted.
		if( itemCount == 2 )
		{
			// Quest - Spruce up apartment
			ScriptQuestlog.CompleteQuest( ScriptQuestlog.QUESTOPTIONAL.SPRUCE_UP_APARTMENT );

			// Achievement needs both items swiped and the amulet already returned.
			if( ScriptQuestlog.QuestComplete( ScriptQuestlog.QUESTOPTIONAL.RETURN_TREASURY_TREASURE ) )
			{
				// All treasury items swiped
				ScriptAchievement.SetAchievement( ScriptAchievement.ACHIEVEMENT.BEAGLE_BOY );
			}
		}
		Set( "TreasuryItemsSwiped", "" + itemCount );
		
		ScriptMain.instance.SetCurrentRoomComplete();
	}

	// Pickup Treasury Treasure (Amulet)
	IEnumerator PickupTreasuryTreasure()
	{
		ObjectPlayer player = ManagerGame.instance.player;
		ObjectTile amulet = GetObjectTile( "Amulet_Display" );

		yield return StartCoroutine( RunConversation( "conv_13_pre_swipe_amulet" ) );
		// State 13 starts the reaction; the amulet vanishes when it moves on, and the script waits
		// out state 14 before continuing.
		player.ChangeState( (int)PLAYER_STATE.INTERACT_SHORT_BEGIN );
		
		// Wait for reaction
		while( player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_SHORT_BEGIN ) { yield return true; }
		// Null check lets the sequence finish even if the display tile is absent.
		if( amulet ) { amulet.HideSprite( true ); }
		while( player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_SHORT_END ) { yield return true; }
		
		yield return StartCoroutine( RunConversation( "conv_13_post_swipe_amulet" ) );

		// Add Inventory
		ScriptInventory.AddInventory( ScriptInventory.INVENTORY.TREASURY_TREASURE );

		// Complete previous quest
		ScriptQuestlog.CompleteQuest( ScriptQuestlog.QUESTOPTIONAL.FIND_TREASURY_TREASURE );
		
		// Add new quest
		ScriptQuestlog.AddQuest( ScriptQuestlog.QUESTOPTIONAL.RETURN_TREASURY_TREASURE );
		
		// Set scene complete statistics
		// (There are 2 chests for 13_11, so it only counts as complete when both are)
		if( Get( "13_11_room_complete" ) == "1")
		{
			Set( "13_11_room_complete", "2" );
			ScriptMain.instance.SetCurrentRoomComplete();
		}
		else
		{
			Set( "13_11_room_complete", "1" );
		}

		// Set flag for the treasury treasure
		Set( "GotTreasuryTreasure", "1" );
	}

	// Destroy of Alphonse painting
	IEnumerator DestroyAlphonsePainting()
	{
		if( ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF )
		{
			// A second swipe only plays the follow-up line; the flag is shared with the non-wolf
			// branch so both forms see the slashed portrait.
			if( Get( "13_DestroyPainting" ) == "1" )
			{
				yield return StartCoroutine( RunConversation( "conv_13_11_painting_alphonse_w_post" ) );
			}
			else
			{
				yield return StartCoroutine( RunConversation( "conv_13_11_painting_alphonse_w_pre" ) );

				ObjectPlayer player = ManagerGame.instance.player;

				player.PlayAnim( "SwipeN" );

				ScriptMain.instance.managerAudio.PlaySFX( "sfx_wolf_swipe" );
				
				Set( "13_DestroyPainting", "1" );
			}
		}
		else
		{
			if( Get( "13_DestroyPainting" ) == "1" )
			{
				yield return StartCoroutine( RunConversation( "conv_13_11_painting_alphonse_post" ) );
			}
			else
			{
				yield return StartCoroutine( RunConversation( "conv_13_11_painting_alphonse_pre" ) );
			}
		}
	}
}
