/*
 * Per-line dialogue hooks for levels 8 to 10: each coroutine does one step's side effects and then
 * yields true once. The side effects are string flags read and written with Get and Set, choice
 * visibility through On, Off and OffForever, quest, inventory, evidence and comic updates, and
 * sound or dialog shake. Control moves with Goto to a named conversation, or with GotoChoices back
 * to the menu on screen. Menus are rebuilt by ClearChoices followed by On calls. Each choice_
 * method only sends its choice id on to a conversation, so the ids passed to On match those method
 * names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CompiledScriptsGame : CompiledScriptsBase
{     
	#region alphonse_08_10
	/// <summary>
	/// Turns the first D topic off with OffForever at step 2, before step 5 returns to the choice
	/// menu; D2 does the same for the second topic.
	/// </summary>
	public IEnumerator conv_alphonse_08_10_D1_2(){OffForever("choice_alphonse_08_10_D_1"); yield return(true);}
	public IEnumerator conv_alphonse_08_10_D1_5(){GotoChoices(); yield return(true);}
	
	public IEnumerator conv_alphonse_08_10_D2_2(){OffForever("choice_alphonse_08_10_D_2"); yield return(true);}
	public IEnumerator conv_alphonse_08_10_D2_5(){GotoChoices(); yield return(true);}

	/// <summary>
	/// Unlike D1 and D2, which go back to the current menu, this branch jumps to menu B.
	/// </summary>
	public IEnumerator conv_alphonse_08_10_D4_1(){Goto("conv_alphonse_08_10_choicesB"); yield return(true);}
	
	/// <summary>
	/// Stores the string "1" under 08_10_MoonlightOut before step 2 jumps to menu B. Flags in this
	/// file are strings, and every check shown compares them with "1".
	/// </summary>
	public IEnumerator conv_alphonse_08_10_moonlightC_1(){Set("08_10_MoonlightOut","1"); yield return(true);}
	public IEnumerator conv_alphonse_08_10_moonlightC_2(){Goto("conv_alphonse_08_10_choicesB"); yield return(true);}

	/// <summary>
	/// Plays the growl at step 1 and jumps to menu C at step 3, so this branch ends in the
	/// four-topic menu instead of menu B as moonlightC does.
	/// </summary>
	public IEnumerator conv_alphonse_08_10_moonlightD_1(){ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl"); yield return(true);}
	public IEnumerator conv_alphonse_08_10_moonlightD_3(){Goto("conv_alphonse_08_10_choicesC"); yield return(true);}
	
	/// <summary>
	/// Clears whatever choices were showing, then enables all four C topics, so the menu starts
	/// full each time this conversation runs. C1, C2 and C3 each switch their own entry off when
	/// chosen.
	/// </summary>
	public IEnumerator conv_alphonse_08_10_choicesC() {ClearChoices(); On("choice_alphonse_08_10_C_1","choice_alphonse_08_10_C_2","choice_alphonse_08_10_C_3","choice_alphonse_08_10_C_4"); GotoChoices(); yield return(true);}

	public IEnumerator choice_alphonse_08_10_C_1() {Goto("conv_alphonse_08_10_C1"); yield return(true);}
	public IEnumerator choice_alphonse_08_10_C_2() {Goto("conv_alphonse_08_10_C2"); yield return(true);}
	public IEnumerator choice_alphonse_08_10_C_3() {Goto("conv_alphonse_08_10_C3"); yield return(true);}
	public IEnumerator choice_alphonse_08_10_C_4() {Goto("conv_alphonse_08_10_C4"); yield return(true);}

	/// <summary>
	/// Off at step 1 drops this topic from the menu before the growl at step 2 and GotoChoices at
	/// step 5 bring the menu back.
	/// </summary>
	public IEnumerator conv_alphonse_08_10_C1_1() {Off("choice_alphonse_08_10_C_1"); yield return(true);}
	public IEnumerator conv_alphonse_08_10_C1_2() {ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl"); yield return(true);}
	public IEnumerator conv_alphonse_08_10_C1_5() {GotoChoices(); yield return(true);}
		
	public IEnumerator conv_alphonse_08_10_C2_1() {Off("choice_alphonse_08_10_C_2"); yield return(true);}
	public IEnumerator conv_alphonse_08_10_C2_3() {ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl"); yield return(true);}
	public IEnumerator conv_alphonse_08_10_C2_5() {GotoChoices(); yield return(true);}
	
	/// <summary>
	/// The roar and the dialog shake fire together at step 1; the entry is switched off at step 2,
	/// and the menu returns at step 3.
	/// </summary>
	public IEnumerator conv_alphonse_08_10_C3_1() {ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar");ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);yield return(true);}
	public IEnumerator conv_alphonse_08_10_C3_2() {Off("choice_alphonse_08_10_C_3"); yield return(true);}
	public IEnumerator conv_alphonse_08_10_C3_3() {GotoChoices();  yield return(true);}

	public IEnumerator conv_alphonse_08_10_C4_1() {Off("choice_alphonse_08_10_C_3");ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl"); yield return(true);}
	#endregion
	#region 08_bruce_demolition_intro
	/// <summary>
	/// Step 8 opens SCARE_MAYOR. Both the w branch (steps 8 to 14) and the A1_w branch (steps 5 to
	/// 11) later close it, record BRUCE_CONNELL evidence, close APARTMENT_DEMOLITION and remove the
	/// EVICTION_NOTICE, in the same order.
	/// </summary>
	public IEnumerator conv_08_bruce_demolition_intro_8() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.SCARE_MAYOR); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_intro_w_8() {ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl"); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_intro_w_10() {ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar"); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_intro_w_11() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SCARE_MAYOR); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_intro_w_12() {ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.BRUCE_CONNELL);ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl"); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_intro_w_13() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_intro_w_14() {ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.EVICTION_NOTICE); yield return(true);}
	/// <summary>
	/// Same effects as w steps 8 to 14, shifted three steps earlier, so either route leaves the
	/// quests, evidence and inventory in the same state.
	/// </summary>
	public IEnumerator conv_08_bruce_demolition_A1_w_5() {ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl"); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_A1_w_7() {ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar"); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_A1_w_8() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SCARE_MAYOR); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_A1_w_9() {ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.BRUCE_CONNELL);ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl"); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_A1_w_10() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION); yield return(true);}
	public IEnumerator conv_08_bruce_demolition_A1_w_11() {ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.EVICTION_NOTICE); yield return(true);}
	#endregion
	#region 08_bruce_guard_badge
	/// <summary>
	/// Opens CENSUS_TAKER, then hands over the CENSUS_TOME that return_census step 3 or w step 2
	/// takes back.
	/// </summary>
	public IEnumerator conv_08_bruce_guard_badge_4() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER); yield return(true);}
	public IEnumerator conv_08_bruce_guard_badge_5() {ScriptInventory.AddInventory(ScriptInventory.INVENTORY.CENSUS_TOME); yield return(true);}
	#endregion
	#region 08_bruce_return_census
	/// <summary>
	/// Steps 2 to 6 and w steps 1 to 5 run the same sequence. They close RETURN_CENSUS_FORM, swap
	/// the CENSUS_TOME for the SECURITY_GUARD_BADGE, open RETURN_BADGE_GUARD, and close
	/// CHEER_MUSEUM_GUARD, which 09_man_intro step 7 opens.
	/// </summary>
	public IEnumerator conv_08_bruce_return_census_2() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_CENSUS_FORM); yield return(true);}
	public IEnumerator conv_08_bruce_return_census_3() {ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.CENSUS_TOME); yield return(true);}
	public IEnumerator conv_08_bruce_return_census_4() {ScriptInventory.AddInventory(ScriptInventory.INVENTORY.SECURITY_GUARD_BADGE); yield return(true);}
	public IEnumerator conv_08_bruce_return_census_5() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_BADGE_GUARD); yield return(true);}
	public IEnumerator conv_08_bruce_return_census_6() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.CHEER_MUSEUM_GUARD); yield return(true);}
	public IEnumerator conv_08_bruce_return_census_w_1() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_CENSUS_FORM); yield return(true);}
	public IEnumerator conv_08_bruce_return_census_w_2() {ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.CENSUS_TOME); yield return(true);}
	public IEnumerator conv_08_bruce_return_census_w_3() {ScriptInventory.AddInventory(ScriptInventory.INVENTORY.SECURITY_GUARD_BADGE); yield return(true);}
	public IEnumerator conv_08_bruce_return_census_w_4() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_BADGE_GUARD); yield return(true);}
	public IEnumerator conv_08_bruce_return_census_w_5() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.CHEER_MUSEUM_GUARD); yield return(true);}
	#endregion
	#region safe_08
	public IEnumerator conv_safe_08_03() {yield return(true);}
	/// <summary>
	/// Each safe step passes a comic and an integer to SetComic. A comic can get different integers
	/// from different steps, such as COMIC_03 with 2 and 4 here and 3 in safe_09.
	/// </summary>
	public IEnumerator conv_safe_08_06() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_03,2); yield return(true);}
	public IEnumerator conv_safe_08_08() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05,1); yield return(true);}
	public IEnumerator conv_safe_08_11() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_03,4); yield return(true);}
	public IEnumerator conv_safe_08_12() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_04,1); yield return(true);}
	#endregion
	#region 09_man
	public IEnumerator conv_09_man_intro_7() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.CHEER_MUSEUM_GUARD); yield return(true);}
	/// <summary>
	/// Records JOHN_DOE evidence. Step 4 then closes RETURN_BADGE_GUARD and removes the
	/// SECURITY_GUARD_BADGE that return_census handed over.
	/// </summary>
	public IEnumerator conv_09_man_gotbadge_3() {ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.JOHN_DOE); yield return(true);}
	public IEnumerator conv_09_man_gotbadge_4() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_BADGE_GUARD);  ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.SECURITY_GUARD_BADGE); yield return(true);}
	public IEnumerator conv_09_man_gotcharm_7() {ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.RENA_CURIOSO); yield return(true);}
	/// <summary>
	/// Closes GUARDS_LUCK and removes the CEREAL_BOX in one step, so neither change can happen
	/// without the other.
	/// </summary>
	public IEnumerator conv_09_man_gotcharm_8() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK);  ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.CEREAL_BOX); yield return(true);}
	/// <summary>
	/// Steps 2 to 5 close CHAIN_GANG, open GIVE_A_HANKIE, hand over the HANDKERCHIEF, and then
	/// remove the CHAIN.
	/// </summary>
	public IEnumerator conv_09_man_chain_2() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.CHAIN_GANG); yield return(true);}
	public IEnumerator conv_09_man_chain_3() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.GIVE_A_HANKIE); yield return(true);}
	public IEnumerator conv_09_man_chain_4() {ScriptInventory.AddInventory(ScriptInventory.INVENTORY.HANDKERCHIEF); yield return(true);}
	public IEnumerator conv_09_man_chain_5() {ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.CHAIN);  yield return(true);}
	#endregion
	#region safe_09
	public IEnumerator conv_safe_09_03() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06,1); yield return(true);}
	public IEnumerator conv_safe_09_04() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_04,2); yield return(true);}
	public IEnumerator conv_safe_09_05() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_08,3); yield return(true);}
	public IEnumerator conv_safe_09_07_1() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05,4); yield return(true);}
	public IEnumerator conv_safe_09_10() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06,4); yield return(true);}
	public IEnumerator conv_safe_09_15() {ScriptComic.SetComic(ScriptComic.COMIC.COMIC_03,3); yield return(true);}
	#endregion
	#region 10_get_coffee_cup
	/// <summary>
	/// Closes FIND_COMPTON_COFFEE, which compton_restrictedA step 10 opens. It then opens
	/// GIVE_COMPTON_COFFEE, which compton_coffee step 8 closes.
	/// </summary>
	public IEnumerator conv_10_get_coffee_cupE_2() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_COMPTON_COFFEE); yield return(true);}
	public IEnumerator conv_10_get_coffee_cupE_3() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.GIVE_COMPTON_COFFEE); yield return(true);}
	#endregion
	#region 10_get_gypsy_book
	/// <summary>
	/// Closes HAVE_FORTUNE_READ and opens RETURN_GYPSY_BOOK together. Compton menu B picks between
	/// B_02 and B_04 by whether HAVE_FORTUNE_READ is active.
	/// </summary>
	public IEnumerator conv_10_get_gypsy_bookA() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.HAVE_FORTUNE_READ);ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_GYPSY_BOOK); yield return(true);}
	#endregion
	#region 10_get_childrens_book
	/// <summary>
	/// Closes GIVE_GIRL_A_STORYBOOK and opens RETURN_STORYBOOK. Compton menu B offers B_01 only
	/// while GIVE_GIRL_A_STORYBOOK is active, and B_03 otherwise.
	/// </summary>
	public IEnumerator conv_10_get_childrens_bookA() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.GIVE_GIRL_A_STORYBOOK);  ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_STORYBOOK); yield return(true);}
	#endregion
	#region 10_compton
	/// <summary>
	/// First-use gate. Any value of UsedRestrictedDoorFirst other than "1", including whatever Get
	/// returns before the flag is ever set, sends play to doorA, whose step 1 stores "1". So the
	/// first use goes to A, and each later use reads "1" and goes to B.
	/// </summary>
	public IEnumerator conv_10_restricted_door(){if(Get("UsedRestrictedDoorFirst")!="1"){ Goto ("conv_10_restricted_doorA");}else{ Goto("conv_10_restricted_doorB");} yield return(true);}
	public IEnumerator conv_10_restricted_doorA_1(){Set("UsedRestrictedDoorFirst","1");yield return(true);}
	public IEnumerator conv_10_compton_restrictedA_9(){ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.ASK_COMPTON_RESTRICTED);yield return(true);}
	public IEnumerator conv_10_compton_restrictedA_10(){ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.FIND_COMPTON_COFFEE);yield return(true);}
	/// <summary>
	/// Hands over the EMPTY_COFFEE_MUG. compton_coffee step 7 later removes the FULL_COFFEE_MUG, a
	/// different inventory entry.
	/// </summary>
	public IEnumerator conv_10_compton_restrictedA_11(){ScriptInventory.AddInventory(ScriptInventory.INVENTORY.EMPTY_COFFEE_MUG);yield return(true);}
	/// <summary>
	/// Steps 7 to 10 take the full mug, close GIVE_COMPTON_COFFEE, open SEARCH_RESTRICTED_AREA, and
	/// store "1" under RestrictedSectionUnlocked.
	/// </summary>
	public IEnumerator conv_10_compton_coffee_7(){ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.FULL_COFFEE_MUG); yield return(true);}
	public IEnumerator conv_10_compton_coffee_8(){ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GIVE_COMPTON_COFFEE);yield return(true);}
	public IEnumerator conv_10_compton_coffee_9(){ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_RESTRICTED_AREA);yield return(true);}
	public IEnumerator conv_10_compton_coffee_10(){Set("RestrictedSectionUnlocked","1");yield return(true);}
	
	/// <summary>
	/// Same first-time gate as the restricted door. A stores "1" under TalkedComptonPostCoffee at
	/// step 2, and both A and B then enter menu A.
	/// </summary>
	public IEnumerator conv_10_compton_post_coffee_1() {if (Get("TalkedComptonPostCoffee")!="1"){Goto("conv_10_compton_post_coffeeA");}else{Goto("conv_10_compton_post_coffeeB"); } yield return(true);}
	public IEnumerator conv_10_compton_post_coffeeA_2() {Set("TalkedComptonPostCoffee", "1");yield return(true);}
	public IEnumerator conv_10_compton_post_coffeeA_3() {Goto("conv_10_compton_choicesA");yield return(true);}
	public IEnumerator conv_10_compton_post_coffeeB_2() {Goto("conv_10_compton_choicesA");yield return(true);}
	
	/// <summary>
	/// Rebuilds menu A from scratch. A_10 is always offered. Exactly one of A_07, A_08, A_05 or
	/// A_01 fills the second slot, tested in that order: A_07 if LATE_FEES is active, else A_08 if
	/// EARLY_EDITION is active, else A_05 if A_01 reads "OFF", else A_01. For example, with
	/// LATE_FEES active and EnteredRestrictedSection at "1", the menu is A_10, A_07, A_03, A_04.
	/// </summary>
	public IEnumerator conv_10_compton_choicesA_1() {
		ClearChoices(); On ("choice_10_comptonA_10"); 
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.LATE_FEES)){On("choice_10_comptonA_07");}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.EARLY_EDITION)){On("choice_10_comptonA_08");}
		else if(Get("choice_10_comptonA_01")=="OFF"){On ("choice_10_comptonA_05");}
		else{On ("choice_10_comptonA_01");} 
		// The restricted-section slot follows EnteredRestrictedSection: A_02 until it reads "1",
		// and A_03 after. A_04 is always added, so each rebuild enables four entries.
		if(Get("EnteredRestrictedSection") != "1"){On ( "choice_10_comptonA_02");} 
		else {On ("choice_10_comptonA_03");} On("choice_10_comptonA_04");
		GotoChoices();
		yield return(true);
	}
	public IEnumerator choice_10_comptonA_01() { Goto("conv_10_comptonA1"); yield return(true);}
	public IEnumerator choice_10_comptonA_02() { Goto("conv_10_comptonA2"); yield return(true);}
	public IEnumerator choice_10_comptonA_03() { Goto("conv_10_comptonA3"); yield return(true);}
	public IEnumerator choice_10_comptonA_04() { Goto("conv_10_comptonA4"); yield return(true);}
	public IEnumerator choice_10_comptonA_05() { Goto("conv_10_comptonA5"); yield return(true);}
	public IEnumerator choice_10_comptonA_06() { Goto("conv_10_comptonA6"); yield return(true);}
	public IEnumerator choice_10_comptonA_07() { Goto("conv_10_comptonA7"); yield return(true);}
	public IEnumerator choice_10_comptonA_08() { Goto("conv_10_comptonA8"); yield return(true);}
	public IEnumerator choice_10_comptonA_09() { Goto("conv_10_comptonA9"); yield return(true);}
	public IEnumerator choice_10_comptonA_10() { Goto("conv_10_comptonA10"); yield return(true);}

	/// <summary>
	/// Switches A_01 off permanently and enables A_05 at once, so the follow-up appears on this
	/// return to the menu. Later rebuilds pick A_05 when A_01 reads "OFF".
	/// </summary>
	public IEnumerator conv_10_comptonA1_1() {OffForever("choice_10_comptonA_01"); yield return(true);}
	public IEnumerator conv_10_comptonA1_2() {On("choice_10_comptonA_05"); yield return(true);}
	public IEnumerator conv_10_comptonA1_3() {GotoChoices(); yield return(true);}
	
	/// <summary>
	/// Off rather than OffForever: choicesA turns A_02 back on at every rebuild while
	/// EnteredRestrictedSection is not "1", so this topic can come up again.
	/// </summary>
	public IEnumerator conv_10_comptonA2_1() {Off("choice_10_comptonA_02"); yield return(true);}
	public IEnumerator conv_10_comptonA2_5() {GotoChoices(); yield return(true);}
	
	public IEnumerator conv_10_comptonA3_1() {OffForever("choice_10_comptonA_03"); yield return(true);}
	public IEnumerator conv_10_comptonA3_3() {GotoChoices(); yield return(true);}

	/// <summary>
	/// A_04 is the route into menu B; B_10 leads back from menu B to menu A.
	/// </summary>
	public IEnumerator conv_10_comptonA4_2() {Goto("conv_10_compton_choicesB"); yield return(true);}

	public IEnumerator conv_10_comptonA5_1() {OffForever("choice_10_comptonA_05"); yield return(true);}
	public IEnumerator conv_10_comptonA5_4() {GotoChoices(); yield return(true);}

	public IEnumerator conv_10_comptonA6_1() {OffForever("choice_10_comptonA_06"); yield return(true);}
	public IEnumerator conv_10_comptonA6_6() {GotoChoices(); yield return(true);}
	
	/// <summary>
	/// A_07 and A_08 stay hidden only until menu A is next rebuilt, which offers them again while
	/// LATE_FEES or EARLY_EDITION remains active.
	/// </summary>
	public IEnumerator conv_10_comptonA7_1() {Off("choice_10_comptonA_07"); yield return(true);}
	public IEnumerator conv_10_comptonA7_3() {GotoChoices(); yield return(true);}

	public IEnumerator conv_10_comptonA8_1() {Off("choice_10_comptonA_08"); yield return(true);}
	public IEnumerator conv_10_comptonA8_3() {GotoChoices(); yield return(true);}

	/// <summary>
	/// Rebuilds menu B. B_10 is always offered, and three quest tests each pick one entry: B_01 or
	/// B_03 by GIVE_GIRL_A_STORYBOOK, B_02 or B_04 by HAVE_FORTUNE_READ, and B_11 or B_05 by
	/// CONSULT_LIBRARY_PROF. With no quests active and nothing turned off, the menu is B_10, B_03,
	/// B_04, B_05.
	/// </summary>
	public IEnumerator conv_10_compton_choicesB_1() {
		ClearChoices(); On ("choice_10_comptonB_10"); 
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.GIVE_GIRL_A_STORYBOOK)){On("choice_10_comptonB_01");}else{On("choice_10_comptonB_03");}
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.HAVE_FORTUNE_READ)){On("choice_10_comptonB_02");}else{On("choice_10_comptonB_04");}
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.CONSULT_LIBRARY_PROF)){On("choice_10_comptonB_11");}else{On("choice_10_comptonB_05");}
		// Follow-up topics form chains, B_03 to B_06 to B_09, B_04 to B_07, and B_05 to B_08. Each
		// follow-up is offered only when its predecessor's id reads "OFF" through Get.
		if(Get("choice_10_comptonB_03")=="OFF"){On("choice_10_comptonB_06");}	
		if(Get("choice_10_comptonB_04")=="OFF"){On("choice_10_comptonB_07");}
		if(Get("choice_10_comptonB_05")=="OFF"){On("choice_10_comptonB_08");}
		if(Get("choice_10_comptonB_06")=="OFF"){On("choice_10_comptonB_09");}
		
		GotoChoices();
		yield return(true);
	}
	public IEnumerator choice_10_comptonB_01() { Goto("conv_10_comptonB1"); yield return(true);}
	public IEnumerator choice_10_comptonB_02() { Goto("conv_10_comptonB2"); yield return(true);}
	public IEnumerator choice_10_comptonB_03() { Goto("conv_10_comptonB3"); yield return(true);}
	public IEnumerator choice_10_comptonB_04() { Goto("conv_10_comptonB4"); yield return(true);}
	public IEnumerator choice_10_comptonB_05() { Goto("conv_10_comptonB5"); yield return(true);} 
	public IEnumerator choice_10_comptonB_06() { Goto("conv_10_comptonB6"); yield return(true);}
	public IEnumerator choice_10_comptonB_07() { Goto("conv_10_comptonB7"); yield return(true);}
	public IEnumerator choice_10_comptonB_08() { Goto("conv_10_comptonB8"); yield return(true);}
	public IEnumerator choice_10_comptonB_09() { Goto("conv_10_comptonB9"); yield return(true);}
	public IEnumerator choice_10_comptonB_10() { Goto("conv_10_comptonB10"); yield return(true);}
	public IEnumerator choice_10_comptonB_11() { Goto("conv_10_comptonB11"); yield return(true);}
	
	/// <summary>
	/// Swaps the storybook topic for B_03 within the menu now showing; B2 does the same for B_02
	/// and B_04.
	/// </summary>
	public IEnumerator conv_10_comptonB1_1() {Off("choice_10_comptonB_01");On("choice_10_comptonB_03");yield return(true);}
	public IEnumerator conv_10_comptonB1_2() {GotoChoices(); yield return(true);}
	public IEnumerator conv_10_comptonB2_1() {Off("choice_10_comptonB_02");On("choice_10_comptonB_04");yield return(true);}
	public IEnumerator conv_10_comptonB2_2() {GotoChoices(); yield return(true);}
	/// <summary>
	/// B3 to B6 each retire their topic with OffForever and enable the next link in its chain at
	/// once, matching what the rebuild's "OFF" checks offer. B7 to B9 end their chains with no
	/// successor.
	/// </summary>
	public IEnumerator conv_10_comptonB3_1() {OffForever("choice_10_comptonB_03"); On("choice_10_comptonB_06");yield return(true);}
	public IEnumerator conv_10_comptonB3_2() {GotoChoices(); yield return(true);}
	public IEnumerator conv_10_comptonB4_1() {OffForever("choice_10_comptonB_04"); On("choice_10_comptonB_07");yield return(true);}
	public IEnumerator conv_10_comptonB4_2() {GotoChoices(); yield return(true);}
	public IEnumerator conv_10_comptonB5_1() {OffForever("choice_10_comptonB_05"); On("choice_10_comptonB_08");yield return(true);}
	public IEnumerator conv_10_comptonB5_2() {GotoChoices(); yield return(true);}
	public IEnumerator conv_10_comptonB6_1() {OffForever("choice_10_comptonB_06"); On("choice_10_comptonB_09");yield return(true);}
	public IEnumerator conv_10_comptonB6_2() {GotoChoices(); yield return(true);}
	public IEnumerator conv_10_comptonB7_1() {OffForever("choice_10_comptonB_07");yield return(true);}
	public IEnumerator conv_10_comptonB7_2() {GotoChoices(); yield return(true);}
	public IEnumerator conv_10_comptonB8_1() {OffForever("choice_10_comptonB_08");yield return(true);}
	public IEnumerator conv_10_comptonB8_2() {GotoChoices(); yield return(true);}
	public IEnumerator conv_10_comptonB9_1() {OffForever("choice_10_comptonB_09");yield return(true);}
	public IEnumerator conv_10_comptonB9_2() {GotoChoices(); yield return(true);}
	
	public IEnumerator conv_10_comptonB10_1() {Goto("conv_10_compton_choicesA");yield return(true);}
	/// <summary>
	/// Steps 3 to 6 close CONSULT_LIBRARY_PROF, open RECOVER_RAFF_MEMOIRS and GET_MEMOIRS_GRIM, and
	/// go back to menu A. Menu B offers B_11 only while CONSULT_LIBRARY_PROF is active, and B_05
	/// otherwise.
	/// </summary>
	public IEnumerator conv_10_comptonB11_3() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.CONSULT_LIBRARY_PROF); yield return(true);}
	public IEnumerator conv_10_comptonB11_4() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RECOVER_RAFF_MEMOIRS);yield return(true);}
	public IEnumerator conv_10_comptonB11_5() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.GET_MEMOIRS_GRIM);yield return(true);}
	public IEnumerator conv_10_comptonB11_6() {Goto("conv_10_compton_choicesA");yield return(true);}
	
	/// <summary>
	/// Opening LATE_FEES makes menu A put A_07 in its second slot ahead of every other option. Step
	/// 9 then rebuilds menu A.
	/// </summary>
	public IEnumerator conv_10_compton_return_books_5() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.LATE_FEES); yield return(true);}
	public IEnumerator conv_10_compton_return_books_9() {Goto("conv_10_compton_choicesA"); yield return(true);}
	/// <summary>
	/// Steps 5 to 9 take the OVERDUE_BOOK, close RETURN_LATE_BOOKS, record PROFESSOR_COMPTON
	/// evidence, open EARLY_EDITION, and rebuild menu A.
	/// </summary>
	public IEnumerator conv_10_compton_returning_books_5() {ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.OVERDUE_BOOK);yield return(true);}
	public IEnumerator conv_10_compton_returning_books_6() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LATE_BOOKS); yield return(true);}
	public IEnumerator conv_10_compton_returning_books_7() {ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.PROFESSOR_COMPTON); yield return(true);}
	/// <summary>
	/// EARLY_EDITION only earns menu A's A_08 while LATE_FEES is not active, because the rebuild
	/// tests LATE_FEES first.
	/// </summary>
	public IEnumerator conv_10_compton_returning_books_8() {ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.EARLY_EDITION); yield return(true);}
	public IEnumerator conv_10_compton_returning_books_9() {Goto("conv_10_compton_choicesA"); yield return(true);}

	/// <summary>
	/// Takes the NEWSPAPER, closes RETURN_EARLY_EDITION, records JUDY_GRUNDY evidence, and rebuilds
	/// menu A at step 6.
	/// </summary>
	public IEnumerator conv_10_compton_giving_truth_3() {ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.NEWSPAPER); yield return(true);}
	public IEnumerator conv_10_compton_giving_truth_4() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EARLY_EDITION); yield return(true);}
	public IEnumerator conv_10_compton_giving_truth_5() {ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.JUDY_GRUNDY); yield return(true);}
	public IEnumerator conv_10_compton_giving_truth_6() {Goto("conv_10_compton_choicesA"); yield return(true);}
	#endregion
	#region 10_compton_mission_ruby
	/// <summary>
	/// Closes RUBYS_LIBRARY_BOOK; this is the only step in its region.
	/// </summary>
	public IEnumerator conv_10_compton_returning_ruby_2() {ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RUBYS_LIBRARY_BOOK); yield return(true);}
	#endregion
}
