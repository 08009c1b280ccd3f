public partial class CompiledScriptsGame : CompiledScriptsBase {
	// *
	// conv_10_compton_returning_ruby
	// *
	
	public System.Collections.IEnumerator conv_10_compton_returning_ruby_3() {
		// Remove 'CHILDRENS_BOOK_2'
		ScriptInventory.RemoveInventory( ScriptInventory.INVENTORY.CHILDRENS_BOOK_2 );

		// Every method in this class is an iterator that yields one true value. None of its calls
		// run when the method is merely called; they run on the caller's first MoveNext, just
		// before this yield. Here that is the point where the CHILDRENS_BOOK_2 value reaches
		// RemoveInventory.
		yield return true;
	}
	
	/// <summary>
	/// No check guards this call, so each run of this step passes WOLF_LUCAS to SetEvidence again,
	/// and SetEvidence decides what a repeat does.
	/// </summary>
	public System.Collections.IEnumerator conv_10_compton_returning_ruby_4() {
		// Add 'WOLF_LUCAS'
		ScriptEvidence.SetEvidence( ScriptEvidence.EVIDENCE.WOLF_LUCAS );

		yield return true;
	}
	
	/// <summary>
	/// Here the Goto target joins the conversation name and the branch letter with no separator.
	/// conv_13_post_swipe_item and conv_13_04_couch_w put an underscore before the letter, so copy
	/// each target's own spelling when adding branches.
	/// </summary>
	public System.Collections.IEnumerator conv_10_compton_returning_ruby_6() {
		// Goto 'conv_10_compton_choices' 'A'
		Goto( "conv_10_compton_choicesA" );

		yield return true;
	}
	
	// *
	// conv_10_bookbin
	// *
	
	public System.Collections.IEnumerator conv_10_look_bookbin() {
		// If '10_LookedBookBin' == '0'
		System.Boolean gotoRandBook = true;
		// '10_LookedBookBin' works as a small counter kept as text. Trace: "0" becomes "1" and a
		// random line plays. "1" becomes "2" and the gems conversation plays. "2", or any other
		// value, matches neither test, so nothing is written and a random line plays. The gems
		// talk therefore comes up only on the second look, unless the key is reset.
		if( Get( "10_LookedBookBin" ) == "0" ) {
			// Set '10_LookedBookBin' '1'
			Set( "10_LookedBookBin", "1" );
		}
		// Else If '10_LookedBookBin' == '1'
		else if( Get( "10_LookedBookBin" ) == "1" ) {
			//Goto 'conv_10_bookbin_gems'
			gotoRandBook = false;
			// Set '10_LookedBookBin' '2'
			Set( "10_LookedBookBin", "2" );
		}
		
		// GotoRand
		if( gotoRandBook ) {
			// Seven conversation names go to GotoRand; to add a variant, append its name here.
			// This runs on every look except the one that moved the key from "1" to "2".
			GotoRand( "conv_10_bookbin01","conv_10_bookbin02","conv_10_bookbin03","conv_10_bookbin04","conv_10_bookbin05","conv_10_bookbin06","conv_10_bookbin07" );
		}
		else {
			// The Set above has already moved the key to "2", so the look after this one falls
			// back to GotoRand.
			Goto("conv_10_bookbin_gems");
		}

		yield return true;
	}
	
	/// <summary>
	/// The tests run in order, so a completed RETURN_GEMS_HARVEY quest wins over holding SAPPHIRE.
	/// Example: quest complete with the sapphire held goes to C. Quest not complete with the
	/// sapphire held goes to B. Neither goes to A.
	/// </summary>
	public System.Collections.IEnumerator conv_10_bookbin_gems_4() {
		// If Quest 'RETURN_GEMS_HARVEY' is 'COMPLETE'
		if( ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_GEMS_HARVEY) ) {
			// Goto 'conv_10_bookbin_gems' 'C'
			Goto( "conv_10_bookbin_gemsC" );
		}
		// Else If HasInventory 'SAPPHIRE'
		else if( ScriptInventory.HasInventory(ScriptInventory.INVENTORY.SAPPHIRE) ) {
			// Goto 'conv_10_bookbin_gems' 'B'
			Goto( "conv_10_bookbin_gemsB" );
		}
		// Else
		else {
			// Goto 'conv_10_bookbin_gems' 'A'
			Goto("conv_10_bookbin_gemsA");
		}
		
		yield return true;
	}
	
	/// <summary>
	/// Branch A is the only place in this file that adds LOST_GEMS; branches B and C complete it
	/// without checking that A ran first.
	/// </summary>
	public System.Collections.IEnumerator conv_10_bookbin_gemsA_2() {
		// Add Quest 'LOST_GEMS'
		ScriptQuestlog.AddQuest( ScriptQuestlog.QUESTOPTIONAL.LOST_GEMS );
		
		yield return true;
	}
	
	
	/// <summary>
	/// This is the same CompleteQuest call as in conv_10_bookbin_gemsC_1; keep the two in step if
	/// the quest changes.
	/// </summary>
	public System.Collections.IEnumerator conv_10_bookbin_gemsB_2() {
		// Complete Quest 'LOST_GEMS'
		ScriptQuestlog.CompleteQuest( ScriptQuestlog.QUESTOPTIONAL.LOST_GEMS );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_10_bookbin_gemsC_1() {
		// Complete Quest 'LOST_GEMS'
		ScriptQuestlog.CompleteQuest( ScriptQuestlog.QUESTOPTIONAL.LOST_GEMS );
		
		yield return true;
	}
	
	// *
	// conv_10_open_vault
	// *
	
	public System.Collections.IEnumerator conv_10_open_vault_1() {
		// Set Comic 'COMIC_02' '1'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_02, 1 );
		
		// SetComic receives a fixed enum value and integer with no test of prior state, as in
		// every SetComic call in this file.
		yield return true;
	}
	
	// *
	// conv_safe_10_06
	// *
	
	public System.Collections.IEnumerator conv_safe_10_06() {
		// Set Comic 'COMIC_05' '2'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_05, 2 );
		
		yield return true;
	}
	
	// *
	// conv_safe_10_14
	// *
	
	public System.Collections.IEnumerator conv_safe_10_14() {
		// Set Comic 'COMIC_06' '3'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_06, 3 );
		
		yield return true;
	}

	// *
	// conv_safe_10_17
	// *

	public System.Collections.IEnumerator conv_safe_10_17() {
		// Set Comic 'COMIC_04' '3'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_04, 3 );
		
		yield return true;
	}

	// *
	// conv_safe_10_21
	// *

	public System.Collections.IEnumerator conv_safe_10_21() {
		// Set Comic 'COMIC_11' '0'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_11, 0 );
		
		yield return true;
	}

	// *
	// conv_safe_10_23
	// *

	public System.Collections.IEnumerator conv_safe_10_23() {
		// Set Comic 'COMIC_08' '0'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_08, 0 );
		
		// COMIC_08 is written here with 0, in conv_safe_12_11 with 4 and in conv_safe_12_27_1 with
		// 5. COMIC_03 and COMIC_05 also get more than one value. Whichever of these runs last
		// decides what SetComic last received for that comic.
		yield return true;
	}

	// *
	// conv_12_26_alphonse_intro
	// *
	
	public System.Collections.IEnumerator conv_12_26_alphonse_intro_4() {
		// Dialog Shake
		ScriptMenuGame.instance.DialogShake( 0.25f, 0.15f, 0.15f );
		// The roar follows the shake in the same step. Every shake-plus-sound pair in this file
		// calls DialogShake first, always with the same three arguments.
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");

		yield return true;
	}

	/// <summary>
	/// The intro does not open choices itself; it hops to step0, whose later step hops to choices
	/// A.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonse_intro_7() {
		// Goto 'conv_12_26_alphonse_step0'
		Goto( "conv_12_26_alphonse_step0" );

		yield return true;
	}
	
	// *
	// conv_12_26_alphonse_step0
	// *
	
	public System.Collections.IEnumerator conv_12_26_alphonse_step0_2() {
		// Goto 'conv_12_26_alphonse_choices' 'A'
		Goto( "conv_12_26_alphonse_choicesA" );

		yield return true;
	}
	
	/// <summary>
	/// Only A_1 to A_3 start enabled; A_4 to A_6 are switched on later by follow-up steps. Unlock
	/// trace: A_1 leads to A_4, and A_4 leads to A_6. A_3 leads to A_5, and A_5 leads back to A_4.
	/// A_2 unlocks nothing. Picking A_6 ends the round.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonse_choicesA() {
		// On 'CHOICE_12_26_ALPHONSE_A_1'
		// On 'CHOICE_12_26_ALPHONSE_A_2'
		// On 'CHOICE_12_26_ALPHONSE_A_3'
		On( "choice_12_26_alphonseA_1","choice_12_26_alphonseA_2","choice_12_26_alphonseA_3" );
		
		// Choices
		GotoChoices();
		
		yield return true;
	}
	
	/// <summary>
	/// Each choice_ handler only forwards to its conv_ branch. The strings given to On and Off
	/// match these method names character for character, while the comments above those calls use
	/// upper case. Keep the code strings and the method names in step when renaming.
	/// </summary>
	public System.Collections.IEnumerator choice_12_26_alphonseA_1() {
		Goto( "conv_12_26_alphonseA1" );

		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseA_2() {
		Goto( "conv_12_26_alphonseA2" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseA_3() {
		Goto( "conv_12_26_alphonseA3" );

		yield return true;
	}

	/// <summary>
	/// A_4 is switched on from two places, conv_12_26_alphonseA1_4 and conv_12_26_alphonseA5_3, so
	/// both the A_1 chain and the A_3 chain reach it.
	/// </summary>
	public System.Collections.IEnumerator choice_12_26_alphonseA_4() {
		Goto( "conv_12_26_alphonseA4" );

		yield return true;
	}

	public System.Collections.IEnumerator choice_12_26_alphonseA_5() {
		Goto( "conv_12_26_alphonseA5" );

		yield return true;
	}

	public System.Collections.IEnumerator choice_12_26_alphonseA_6() {
		Goto( "conv_12_26_alphonseA6" );

		yield return true;
	}

	/// <summary>
	/// Each option is switched off in its own branch once chosen. A later step of the same branch
	/// switches on the follow-up and reopens the menu, so the spent option is gone before the menu
	/// shows again.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseA1_3() {
		// Off 'CHOICE_12_26_ALPHONSE_A_1'
		Off( "choice_12_26_alphonseA_1" );

		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseA1_4() {
		// On 'CHOICE_12_26_ALPHONSE_A_4'
		On( "choice_12_26_alphonseA_4" );

		// Choices
		GotoChoices();
		
		yield return true;
	}

	/// <summary>
	/// The A_2 branch plays a growl, switches A_2 off and reopens the menu without switching
	/// anything on, so the player returns to one fewer option.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseA2_2() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseA2_3() {
		// Off 'CHOICE_12_26_ALPHONSE_A_2'
		Off( "choice_12_26_alphonseA_2" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseA2_4() {
		// Choices
		GotoChoices();
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseA3_3() {
		// Off 'CHOICE_12_26_ALPHONSE_A_3'
		Off( "choice_12_26_alphonseA_3" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseA3_4() {
		// On 'CHOICE_12_26_ALPHONSE_A_5'
		On( "choice_12_26_alphonseA_5" );

		// Choices
		GotoChoices();
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseA4_3() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}

	/// <summary>
	/// The A_4 branch plays the growl twice: once in conv_12_26_alphonseA4_3 and again here, right
	/// after A_4 is switched off.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseA4_5() {
		// Off 'CHOICE_12_26_ALPHONSE_A_4'
		Off( "choice_12_26_alphonseA_4" );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseA4_6() {
		// On 'CHOICE_12_26_ALPHONSE_A_6'
		On( "choice_12_26_alphonseA_6" );

		// Choices
		GotoChoices();
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseA5_2() {
		// Off 'CHOICE_12_26_ALPHONSE_A_5'
		Off( "choice_12_26_alphonseA_5" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseA5_3() {
		// On 'CHOICE_12_26_ALPHONSE_A_4'
		On( "choice_12_26_alphonseA_4" );

		// Choices
		GotoChoices();
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseA6_3() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}

	/// <summary>
	/// A_6 closes the A round. The shake and roar come here, and the next step clears the choices
	/// and sets the anger key, with no GotoChoices call to reopen the menu.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseA6_5() {
		// Off 'CHOICE_12_26_ALPHONSE_A_6'
		Off( "choice_12_26_alphonseA_6" );
		ScriptMenuGame.instance.DialogShake( 0.25f, 0.15f, 0.15f );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	/// <summary>
	/// These are all the values written to '12_26_AlphonseAngry' in this file: A_6 and C_5 give
	/// "1", B_5 gives "0", and B_6 and D_5 give "2". C_6 gives "3", D_6 gives "4", the D_2 branch
	/// gives "1" and step4 gives "5". The key is only written in this file, never read.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseA6_6() {
		// Clear Choices
		ClearChoices();
		
		// 12_26_AlphonseAngry = 1
		Set( "12_26_AlphonseAngry", "1" );

		yield return true;
	}

	// *
	// conv_12_26_alphonse_step1
	// *
	
	public System.Collections.IEnumerator conv_12_26_alphonse_step1_2() {
		// Goto 'conv_12_26_alphonse_choices' 'B'
		Goto( "conv_12_26_alphonse_choicesB" );

		// Step1 does nothing but forward to choices B.
		yield return true;
	}
	
	/// <summary>
	/// Round B unlocks like round A except for the B_3 chain. B_1 leads to B_4, and B_4 leads to
	/// B_6. B_3 leads to B_5, which ends the round itself. B_2 unlocks nothing. The round ends on
	/// B_5 with "0" or on B_6 with "2".
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonse_choicesB() {
		// On 'CHOICE_12_26_ALPHONSE_B_1'
		// On 'CHOICE_12_26_ALPHONSE_B_2'
		// On 'CHOICE_12_26_ALPHONSE_B_3'
		On( "choice_12_26_alphonseB_1","choice_12_26_alphonseB_2","choice_12_26_alphonseB_3" );

		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseB_1() {
		Goto( "conv_12_26_alphonseB1" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseB_2() {
		Goto( "conv_12_26_alphonseB2" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseB_3() {
		Goto( "conv_12_26_alphonseB3" );
		
		yield return true;
	}

	public System.Collections.IEnumerator choice_12_26_alphonseB_4() {
		Goto( "conv_12_26_alphonseB4" );
		
		yield return true;
	}

	public System.Collections.IEnumerator choice_12_26_alphonseB_5() {
		Goto( "conv_12_26_alphonseB5" );
		
		yield return true;
	}

	public System.Collections.IEnumerator choice_12_26_alphonseB_6() {
		Goto( "conv_12_26_alphonseB6" );
		
		yield return true;
	}

	/// <summary>
	/// Here the growl comes after the Off call in the same step, whereas several other branches
	/// give the sound a step of its own before the Off.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseB1_2() {
		// Off 'CHOICE_12_26_ALPHONSE_B_1'
		Off( "choice_12_26_alphonseB_1" );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB1_3() {
		// On 'CHOICE_12_26_ALPHONSE_B_4'
		On( "choice_12_26_alphonseB_4" );
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB2_3() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB2_4() {
		// Off 'CHOICE_12_26_ALPHONSE_B_2'
		Off( "choice_12_26_alphonseB_2" );
		
		yield return true;
	}
	
	/// <summary>
	/// B_2 reopens the menu without enabling anything new, as A_2 does.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseB2_5() {
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB3_1() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB3_2() {
		// Off 'CHOICE_12_26_ALPHONSE_B_3'
		Off( "choice_12_26_alphonseB_3" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB3_3() {
		// On 'CHOICE_12_26_ALPHONSE_B_5'
		On( "choice_12_26_alphonseB_5" );
		
		GotoChoices();
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseB4_1() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseB4_4() {
		// Off 'CHOICE_12_26_ALPHONSE_B_4'
		Off( "choice_12_26_alphonseB_4" );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB4_5() {
		// On 'CHOICE_12_26_ALPHONSE_B_6'
		On( "choice_12_26_alphonseB_6" );

		// Choices
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB5_1() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseB5_4() {
		// Off 'CHOICE_12_26_ALPHONSE_B_5'
		Off( "choice_12_26_alphonseB_5" );
		
		yield return true;
	}
	
	/// <summary>
	/// B_5 is the only ending that writes "0". ClearChoices runs before the Set, the same order as
	/// in the other ending steps that call it.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseB5_5() {
		ClearChoices();
		
		// 12_26_AlphonseAngry = 0
		Set( "12_26_AlphonseAngry", "0" );
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseB6_3() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB6_5() {
		// Off 'CHOICE_12_26_ALPHONSE_B_6'
		Off( "choice_12_26_alphonseB_6" );
		ScriptMenuGame.instance.DialogShake( 0.25f, 0.15f, 0.15f );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseB6_6() {
		// Clear Choices
		ClearChoices();
		
		// 12_26_AlphonseAngry = 2
		Set( "12_26_AlphonseAngry", "2" );
		
		yield return true;
	}

	// *
	// conv_12_26_alphonse_step2
	// *

	public System.Collections.IEnumerator conv_12_26_alphonse_step2_1() {
		// Play Audio 'sfx_werewolf_roar_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		// Step2 opens with a roar in its own step; a later step then jumps to choices C.
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonse_step2_3() {
		// Goto 'conv_12_26_alphonse_choices' 'C'
		Goto( "conv_12_26_alphonse_choicesC" );
		
		yield return true;
	}
	
	
	/// <summary>
	/// Round C has the same shape. C_1 leads to C_4, and C_4 leads to C_6. C_3 leads to C_5. C_2
	/// unlocks nothing. The round ends on C_5 with "1" or on C_6 with "3".
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonse_choicesC() {
		// On 'CHOICE_12_26_ALPHONSE_C_1'
		// On 'CHOICE_12_26_ALPHONSE_C_2'
		// On 'CHOICE_12_26_ALPHONSE_C_3'
		On( "choice_12_26_alphonseC_1","choice_12_26_alphonseC_2","choice_12_26_alphonseC_3" );
		
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseC_1() {
		Goto( "conv_12_26_alphonseC1" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseC_2() {
		Goto( "conv_12_26_alphonseC2" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseC_3() {
		Goto( "conv_12_26_alphonseC3" );
		
		yield return true;
	}

	public System.Collections.IEnumerator choice_12_26_alphonseC_4() {
		Goto( "conv_12_26_alphonseC4" );
		
		yield return true;
	}

	public System.Collections.IEnumerator choice_12_26_alphonseC_5() {
		Goto( "conv_12_26_alphonseC5" );
		
		yield return true;
	}

	public System.Collections.IEnumerator choice_12_26_alphonseC_6() {
		Goto( "conv_12_26_alphonseC6" );
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseC1_1() {
		// Play Audio 'sfx_werewolf_roar_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC1_2() {
		// Off 'CHOICE_12_26_ALPHONSE_C_1'
		Off( "choice_12_26_alphonseC_1" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC1_3() {
		// On 'CHOICE_12_26_ALPHONSE_C_4'
		On( "choice_12_26_alphonseC_4" );
		
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC2_1() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	/// <summary>
	/// C_2 plays a growl and then a roar in separate steps before switching C_2 off and reopening
	/// the menu.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseC2_3() {
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC2_4() {
		// Off 'CHOICE_12_26_ALPHONSE_C_2'
		Off( "choice_12_26_alphonseC_2" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC2_5() {
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC3_1() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC3_3() {
		// Off 'CHOICE_12_26_ALPHONSE_C_3'
		Off( "choice_12_26_alphonseC_3" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC3_4() {
		// On 'CHOICE_12_26_ALPHONSE_C_5'
		On( "choice_12_26_alphonseC_5" );
		
		GotoChoices();
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseC4_2() {
		// Off 'CHOICE_12_26_ALPHONSE_C_4'
		Off( "choice_12_26_alphonseC_4" );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC4_3() {
		// On 'CHOICE_12_26_ALPHONSE_C_6'
		On( "choice_12_26_alphonseC_6" );
		GotoChoices();
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseC5_2() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}

	/// <summary>
	/// C_5 plays a growl, then a roar, then switches C_5 off, then clears choices. Unlike the A_3
	/// chain, it ends the round instead of unlocking another option.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseC5_5() {
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");

		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseC5_6() {
		// Off 'CHOICE_12_26_ALPHONSE_C_5'
		Off( "choice_12_26_alphonseC_5" );

		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC5_7() {
		// Clear Choices
		ClearChoices();
		
		// 12_26_AlphonseAngry = 1
		Set( "12_26_AlphonseAngry", "1" );
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseC6_3() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC6_5() {
		// Off 'CHOICE_12_26_ALPHONSE_C_6'
		Off( "choice_12_26_alphonseC_6" );
		ScriptMenuGame.instance.DialogShake( 0.25f, 0.15f, 0.15f );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseC6_6() {
		// Clear Choices
		ClearChoices();
		
		// 12_26_AlphonseAngry = 3
		Set( "12_26_AlphonseAngry", "3" );
		
		yield return true;
	}

	// *
	// conv_12_26_alphonse_step3
	// *
	
	public System.Collections.IEnumerator conv_12_26_alphonse_step3_2() {
		// Goto 'conv_12_26_alphonse_choices' 'D'
		Goto( "conv_12_26_alphonse_choicesD" );
		
		yield return true;
	}
	
	
	/// <summary>
	/// In round D, D_1 leads to D_4, and D_4 leads to D_6. D_3 leads to D_5, which ends the round
	/// with "2". D_6 ends it with "4". The D_2 branch ends in conv_12_26_alphonseD2_5, which writes
	/// "1" and makes no ClearChoices or GotoChoices call.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonse_choicesD() {
		// On 'CHOICE_12_26_ALPHONSE_D_1'
		// On 'CHOICE_12_26_ALPHONSE_D_2'
		// On 'CHOICE_12_26_ALPHONSE_D_3'
		On( "choice_12_26_alphonseD_1","choice_12_26_alphonseD_2","choice_12_26_alphonseD_3" );
		
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseD_1() {
		Goto( "conv_12_26_alphonseD1" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseD_2() {
		Goto( "conv_12_26_alphonseD2" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseD_3() {
		Goto( "conv_12_26_alphonseD3" );
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseD_4() {
		Goto( "conv_12_26_alphonseD4" );
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseD_5() {
		Goto( "conv_12_26_alphonseD5" );
		yield return true;
	}
	
	public System.Collections.IEnumerator choice_12_26_alphonseD_6() {
		Goto( "conv_12_26_alphonseD6" );
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseD1_1() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD1_3() {
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD1_4() {
		// Off 'CHOICE_12_26_ALPHONSE_D_1'
		Off( "choice_12_26_alphonseD_1" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD1_5() {
		// On 'CHOICE_12_26_ALPHONSE_D_4'
		On( "choice_12_26_alphonseD_4" );
		
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD2_1() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD2_4() {
		// Off 'CHOICE_12_26_ALPHONSE_D_2'
		Off( "choice_12_26_alphonseD_2" );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD2_5() {
		// 12_26_AlphonseAngry = 1
		Set( "12_26_AlphonseAngry", "1" );
		
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseD3_4() {
		// Off 'CHOICE_12_26_ALPHONSE_D_3'
		Off( "choice_12_26_alphonseD_3" );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD3_5() {
		// On 'CHOICE_12_26_ALPHONSE_D_5'
		On( "choice_12_26_alphonseD_5" );
		
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD4_1() {
		// Play Audio 'sfx_werewolf_roar_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD4_5() {
		// Off 'CHOICE_12_26_ALPHONSE_D_4'
		Off( "choice_12_26_alphonseD_4" );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD4_6() {
		// On 'CHOICE_12_26_ALPHONSE_D_6'
		On( "choice_12_26_alphonseD_6" );
		
		GotoChoices();
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD5_1() {
		// Play Audio 'sfx_werewolf_roar_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");

		yield return true;
	}

	public System.Collections.IEnumerator conv_12_26_alphonseD5_2() {
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");

		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD5_3() {
		// Off 'CHOICE_12_26_ALPHONSE_D_5'
		Off( "choice_12_26_alphonseD_5" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD5_4() {
		// Clear Choices
		ClearChoices();
		
		// 12_26_AlphonseAngry = 2
		Set( "12_26_AlphonseAngry", "2" );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD6_1() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD6_4() {
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	/// <summary>
	/// The D_6 branch plays a growl, a roar and a growl in three steps. It then switches D_6 off
	/// with a shake and roar, and finally clears choices and writes "4".
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonseD6_7() {
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD6_10() {
		// Off 'CHOICE_12_26_ALPHONSE_D_6'
		Off( "choice_12_26_alphonseD_6" );
		ScriptMenuGame.instance.DialogShake( 0.25f, 0.15f, 0.15f );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_26_alphonseD6_11() {
		// Clear Choices
		ClearChoices();
		
		// 12_26_AlphonseAngry = 4
		Set( "12_26_AlphonseAngry", "4" );

		yield return true;
	}

	// *
	// conv_12_26_alphonse_step4
	// *
	
	public System.Collections.IEnumerator conv_12_26_alphonse_step4_2() {
		// Dialog Shake
		ScriptMenuGame.instance.DialogShake( 0.25f, 0.15f, 0.15f );
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}
	
	/// <summary>
	/// Step4 writes the highest value, "5", with no choice menu, right after the shake and roar of
	/// the step before.
	/// </summary>
	public System.Collections.IEnumerator conv_12_26_alphonse_step4_3() {
		// 12_26_AlphonseAngry = 5
		Set( "12_26_AlphonseAngry", "5" );
		
		yield return true;
	}

	// *
	// conv_12_01_first_entryB
	// *

	public System.Collections.IEnumerator conv_12_01_first_entryB_2() {
		// Play Audio 'sfx_werewolf_growl_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");

		yield return true;
	}

	/// <summary>
	/// The first-entry B conversation only plays sounds in this file: a growl in one step and a
	/// roar in a later one.
	/// </summary>
	public System.Collections.IEnumerator conv_12_01_first_entryB_6() {
		// Play Audio 'sfx_werewolf_roar_big'
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		
		yield return true;
	}

	// *
	// conv_12_01_renanonameA
	// *

	public System.Collections.IEnumerator conv_12_01_renanonameA_5() {
		// If Quest 'ASK_GYPSY_ABOUT_CURSE' is NOT 'COMPLETE'
		if( !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE) ) {
			// Goto 'conv_12_01_renanonameC' '(no index)'
			Goto( "conv_12_01_renanonameC" );
		}
		
		// When ASK_GYPSY_ABOUT_CURSE is already complete there is no Goto, so nothing redirects
		// from this step. The C conversation completes that quest, so after one pass through C,
		// later passes skip the redirect.
		yield return true;
	}
	
	// *
	// conv_12_01_renanonameC
	// *
	
	public System.Collections.IEnumerator conv_12_01_renanonameC_3() {
		// Complete Quest 'ASK_GYPSY_ABOUT_CURSE'
		ScriptQuestlog.CompleteQuest( ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE );
		
		// Add Quest 'CONSULT_LIBRARY_PROF'
		ScriptQuestlog.AddQuest( ScriptQuestlog.QUESTMAIN.CONSULT_LIBRARY_PROF );
		
		// Clear Bubbles
		ObjectGameBubble.RefreshAll();
		
		// The quest log changes come before RefreshAll, so a refresh that reads quest state sees
		// both the completion and the new CONSULT_LIBRARY_PROF entry.
		yield return true;
	}
	
	// *
	// conv_12_01_renayesnameA
	// *

	public System.Collections.IEnumerator conv_12_01_renayesnameA_5() {
		// If Quest 'ASK_GYPSY_ABOUT_CURSE' is NOT 'COMPLETE'
		if( !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE) ) {
			// Goto 'conv_12_01_renayesnameC' '(no index)'
			Goto( "conv_12_01_renayesnameC" );
		}
		
		// This repeats the test and redirect of conv_12_01_renanonameA_5, pointing at the
		// renayesname C conversation. The two pairs repeat the same calls, so a change made to one
		// pair does not reach the other.
		yield return true;
	}
	
	// *
	// conv_12_01_renayesnameC
	// *
	
	public System.Collections.IEnumerator conv_12_01_renayesnameC_3() {
		// Complete Quest 'ASK_GYPSY_ABOUT_CURSE'
		ScriptQuestlog.CompleteQuest( ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE );
		
		// Add Quest 'CONSULT_LIBRARY_PROF'
		ScriptQuestlog.AddQuest( ScriptQuestlog.QUESTMAIN.CONSULT_LIBRARY_PROF );
		
		// Clear Bubbles
		ObjectGameBubble.RefreshAll();
		
		yield return true;
	}

	// *
	// conv_12_use_throne_door
	// *

	public System.Collections.IEnumerator conv_12_use_throne_door() {
		// Switch
		if( Get("UsedThroneRoomDoorFirst") != "1" ) {
			// Goto 'conv_12_use_throne_door' 'A'
			Goto( "conv_12_use_throne_doorA" );
		}
		else {
			// Goto 'conv_12_use_throne_door' 'B'
			Goto( "conv_12_use_throne_doorB" );
		}
		
		// The test above is != "1", so any value other than "1", "0" included, picks A. A then
		// stores "1", so later uses go to B. conv_12_28_door_locked_1 tests == "0" instead, so
		// there a value that is neither picks B.
		yield return true;
	}

	public System.Collections.IEnumerator conv_12_use_throne_doorA_1() {
		// Set 'UsedThroneRoomDoorFirst' '1'
		Set( "UsedThroneRoomDoorFirst", "1" );
		
		
		yield return true;
	}

	// *
	// conv_12_enter_dragon_chamber
	// *
	
	public System.Collections.IEnumerator conv_12_enter_dragon_chamber_4() {
		// The dragon-chamber steps only play named clips: the hint clip in one step and the static
		// clip in a later one.
		ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
		
		yield return true;
	}	

	public System.Collections.IEnumerator conv_12_enter_dragon_chamber_8() {
		ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
		
		yield return true;
	}

	// *
	// conv_12_28_door_locked
	// *
	
	public System.Collections.IEnumerator conv_12_28_door_locked_1() {
		// If 'UsedAlphonseTreasuryDoor' == '0'
		if( Get("UsedAlphonseTreasuryDoor") == "0" ) {
			// Goto 'conv_12_28_door_locked' 'A'
			Goto( "conv_12_28_door_lockedA" );
		}
		
		// Else
		else {
			// Goto 'conv_12_28_door_locked' 'B'
			Goto( "conv_12_28_door_lockedB" );
		}
		
		// Only an exact "0" leads to A, which writes "1"; any other value, such as "1" or "2",
		// goes to B.
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_12_28_door_lockedA_2() {
		// Set 'UsedAlphonseTreasuryDoor' '1'
		Set( "UsedAlphonseTreasuryDoor", "1" );
		
		yield return true;
	}

	// *
	// conv_safe_12_11
	// *

	public System.Collections.IEnumerator conv_safe_12_11() {
		// Set Comic 'COMIC_08' '4'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_08, 4 );
		
		yield return true;
	}

	// *
	// conv_safe_12_14
	// *

	public System.Collections.IEnumerator conv_safe_12_14() {
		// Set Comic 'COMIC_03' '1'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_03, 1 );
		
		yield return true;
	}

	// *
	// conv_safe_12_23
	// *

	public System.Collections.IEnumerator conv_safe_12_23() {
		// Set Comic 'COMIC_05' '5'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_05, 5 );
		
		yield return true;
	}

	// *
	// conv_safe_12_27
	// *

	public System.Collections.IEnumerator conv_safe_12_27_1() {
		// Set Comic 'COMIC_08' '5'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_08, 5 );
		
		yield return true;
	}

	// *
	// conv_safe_12_29
	// *

	public System.Collections.IEnumerator conv_safe_12_29() {
		// Set Comic 'COMIC_03' '0'
		ScriptComic.SetComic( ScriptComic.COMIC.COMIC_03, 0 );
		
		yield return true;
	}

	// *
	// conv_12_look_fireplace_w
	// *

	public System.Collections.IEnumerator conv_12_look_fireplace_w_1() {
		// This is a shake with no sound, unlike most DialogShake calls here, which pair it with a
		// roar.
		ScriptMenuGame.instance.DialogShake( 0.25f, 0.15f, 0.15f );

		yield return true;
	}

	// *
	// conv_12_look_blue_painting
	// *
	
	public System.Collections.IEnumerator conv_12_look_blue_painting() {
		// GotoRand
		GotoRand( "conv_blue_painting_01","conv_blue_painting_02","conv_blue_painting_03","conv_blue_painting_04","conv_blue_painting_05");
		
		// There are five names for the blue painting. GotoRand gets the whole list each time, and
		// this file keeps no state about earlier picks.
		yield return true;
	}

	// *
	// conv_12_look_fruit_painting
	// *
	
	public System.Collections.IEnumerator conv_12_look_fruit_painting() {
		// GotoRand
		GotoRand( "conv_fruit_painting_01","conv_fruit_painting_02","conv_fruit_painting_03","conv_fruit_painting_04","conv_fruit_painting_05","conv_fruit_painting_06");
		
		// This painting has six names against five for the other paintings; a new variant only
		// needs its name appended.
		yield return true;
	}

	// *
	// conv_12_look_hills_painting
	// *
	
	public System.Collections.IEnumerator conv_12_look_hills_painting() {
		// GotoRand
		GotoRand( "conv_hills_painting_01","conv_hills_painting_02","conv_hills_painting_03","conv_hills_painting_04","conv_hills_painting_05");
		
		yield return true;
	}

	// *
	// conv_12_look_green_painting
	// *
	
	public System.Collections.IEnumerator conv_12_look_green_painting() {
		// GotoRand
		GotoRand( "conv_green_painting_01","conv_green_painting_02","conv_green_painting_03","conv_green_painting_04","conv_green_painting_05");
		
		// This follows the same five-name pattern as the blue, hills and desert paintings.
		yield return true;
	}

	// *
	// conv_12_look_desert_painting
	// *
	
	public System.Collections.IEnumerator conv_12_look_desert_painting() {
		// GotoRand
		GotoRand( "conv_desert_painting_01","conv_desert_painting_02","conv_desert_painting_03","conv_desert_painting_04","conv_desert_painting_05");

		yield return true;
	}

	// *
	// conv_13_pre_swipe_painting
	// *

	public System.Collections.IEnumerator conv_13_pre_swipe_painting_1() {
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_13_pre_swipe_painting_2() {
		yield return true;
	}

	// *
	// conv_13_post_swipe_painting
	// *

	public System.Collections.IEnumerator conv_13_post_swipe_painting_1() {
		// The painting and the vase both hand off to conv_13_post_swipe_item, so the follow-up
		// that depends on 'TreasuryItemsSwiped' is decided in one place.
		Goto( "conv_13_post_swipe_item" );

		yield return true;
	}

	// *
	// conv_13_pre_swipe_vase
	// *

	public System.Collections.IEnumerator conv_13_pre_swipe_vase_1() {
		// Only an exact "0" picks A, which writes "1"; after that, every look picks B.
		if( Get("Lookat_Treasury_Vase") == "0" ) {
			// Goto 'conv_13_pre_swipe_vase' 'A'
			Goto( "conv_13_pre_swipe_vaseA" );
		}
		else {
			// Goto 'conv_13_pre_swipe_vase' 'B'
			Goto( "conv_13_pre_swipe_vaseB" );
		}
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_13_pre_swipe_vaseA_1() {
		// Set 'Lookat_Treasury_Vase' '1'
		Set( "Lookat_Treasury_Vase", "1" );
		
		yield return true;
	}

	// *
	// conv_13_post_swipe_vase
	// *

	public System.Collections.IEnumerator conv_13_post_swipe_vase_3() {
		Goto( "conv_13_post_swipe_item" );

		yield return true;
	}

	// *
	// conv_13_post_swipe_item
	// *

	public System.Collections.IEnumerator conv_13_post_swipe_item() {
		// 'TreasuryItemsSwiped' is read here but never written in this file. Exactly "0" picks _A,
		// and any other value picks _B.
		if( Get("TreasuryItemsSwiped") == "0" ) {
			// Goto 'conv_13_post_swipe_item' 'A'
			Goto( "conv_13_post_swipe_item_A" );
		}
		else {
			// Goto 'conv_13_post_swipe_item' 'B'
			Goto( "conv_13_post_swipe_item_B" );
		}
		
		yield return true;
	}

	// *
	// conv_13_04_couch_w
	// *

	public System.Collections.IEnumerator conv_13_04_couch_w() {
		// This is the same first-look pattern as the vase, spelled with an underscore before the
		// letter. Exactly "0" goes to _A, whose later step writes "1", so later looks go to _B.
		if( Get("Lookat_Couch") == "0" ) {
			// Goto 'conv_13_04_couch_w' 'A'
			Goto( "conv_13_04_couch_w_A" );
		}
		else {
			// Goto 'conv_13_04_couch_w' 'B'
			Goto( "conv_13_04_couch_w_B" );
		}
		
		yield return true;
	}
	
	/// <summary>
	/// The shake and the flag write are in separate methods; the key changes only when
	/// conv_13_04_couch_w_A_2 runs.
	/// </summary>
	public System.Collections.IEnumerator conv_13_04_couch_w_A_1() {
		// Dialog Shake
		ScriptMenuGame.instance.DialogShake( 0.25f, 0.15f, 0.15f );
		
		yield return true;
	}
	
	public System.Collections.IEnumerator conv_13_04_couch_w_A_2() {
		// Set 'Lookat_Couch' to '1'
		Set( "Lookat_Couch", "1" );
		
		yield return true;
	}
}
