using System.Collections;
using UnityEngine;

public partial class CompiledScriptsGame : CompiledScriptsBase
{

	public IEnumerator conv_05_renapickup_09_2()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_renapickup_10_2()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_censusA_6()
	{
		OffForever("choice_05_rena_A_11");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_censusB_5()
	{
		OffForever("choice_05_rena_A_11");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_censusC_7()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_censusD_6()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_curseA_6()
	{
		Goto("conv_05_rena_choicesA");

		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE);
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.CONSULT_LIBRARY_PROF);
		ObjectGameBubble.RefreshAll();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_curseB_5()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_curseC_6()
	{
		Goto("conv_05_rena_choicesA");

		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE);
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.CONSULT_LIBRARY_PROF);
		ObjectGameBubble.RefreshAll();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_curseD_5()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_mapA_5()
	{
		ScriptMain.instance.Set("MenuMapEnabled", "1");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_mapA_6()
	{
		ScriptMenuGame.instance.DisplayPopup("alert_map");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_choicesB()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_rena_B_1()
	{
		Goto("conv_05_rena_B1");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_rena_B_2()
	{
		Goto("conv_05_rena_B2");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_rena_B_3()
	{
		Goto("conv_05_rena_B3");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_rena_B_4()
	{
		Goto("conv_05_rena_B4");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_B1_2()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_B2_2()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_B3_2()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_B4_3()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_B5_2()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_B6_2()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_B7_4()
	{
		OffForever("choice_05_rena_A_08");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_B7_5()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_B8_2()
	{
		Goto("conv_05_rena_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_medicine_noname_5()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SUDDEN_ILLNESS);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_medicine_noname_6()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_CURE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_medicine_noname_7()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.MEDICINE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_medicine_yesname_5()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SUDDEN_ILLNESS);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_medicine_yesname_6()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_CURE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_medicine_yesname_7()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.MEDICINE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_charm_noname_3()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_charm_noname_4()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.CEREAL_BOX);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_charm_yesname_2()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_rena_charm_yesname_3()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.CEREAL_BOX);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A_3()
	{
		Goto("conv_05_jane_B");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_B_4()
	{
		Goto("conv_05_jane_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_C_1()
	{
		Goto("conv_05_jane_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_choicesA()
	{
		ClearChoices();

		On("choice_05_jane_A_01", "choice_05_jane_A_02", "choice_05_jane_A_03", "choice_05_jane_A_10");

		if (Get("choice_05_jane_A_03") == "OFF")
			On("choice_05_jane_A_04");

		if (ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.BIN_SCAB))
		{
			On("choice_05_jane_A_05");
			OffForever("choice_05_jane_A_04");
		}

		if (Get("choice_05_jane_A_05") == "OFF")
			On("choice_05_jane_A_06");

		if (!ScriptInventory.HasInventory(ScriptInventory.INVENTORY.SEALED_ENVELOPE))
			Off("choice_05_jane_A_06");

		GotoChoices();
		ObjectGameBubble.RefreshAll();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_01()
	{
		Goto("conv_05_jane_A1");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_02()
	{
		Goto("conv_05_jane_A2");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_03()
	{
		Goto("conv_05_jane_A3");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_04()
	{
		Goto("conv_05_jane_A4");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_05()
	{
		Goto("conv_05_jane_A5");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_06()
	{
		Goto("conv_05_jane_A6");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_07()
	{
		Goto("conv_05_jane_A7");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_08()
	{
		Goto("conv_05_jane_A8");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_09()
	{
		Goto("conv_05_jane_A9");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_05_jane_A_10()
	{
		Goto("conv_05_jane_A10");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A1_6()
	{
		OffForever("choice_05_jane_A_01");
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A2_1()
	{
		OffForever("choice_05_jane_A_02");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A2_6()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A3_8()
	{
		OffForever("choice_05_jane_A_03");
		On("choice_05_jane_A_04");

		Set("05_PurseBinLook", "1");

		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.BIN_SCAB);
		ObjectGameBubble.RefreshAll();

		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A4_5()
	{
		Goto("conv_05_jane_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A5_2()
	{
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.JANE_DOE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A5_4()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_PURSE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A5_5()
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.PURSE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A5_6()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.ERRAND_BOY);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A5_7()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.SEALED_ENVELOPE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A5_9()
	{
		OffForever("choice_05_jane_A_05");
		ObjectGameBubble.RefreshAll();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A6_4()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A7_1()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A8_1()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_A9_1()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_hankie_1()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.GIVE_A_HANKIE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_hankie_2()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.AN_APPLE_A_DAY);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_hankie_3()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.APPLE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_hankie_4()
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.HANDKERCHIEF);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_jane_censusB_3()
	{
		Goto("conv_05_jane_choicesA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_look_bin_check()
	{
		Goto("conv_05_look_bin");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_look_binquestfail()
	{
		GotoRand("conv_05_binquestfail01", "conv_05_binquestfail02", "conv_05_binquestfail03");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_look_binquestsuccess_1()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.PURSE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_look_binquestsuccess_2()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.BIN_SCAB);
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_PURSE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_look_binquestsuccess_3()
	{
		Set("05_PurseBinLook", "0");
		ObjectGameBubble.RefreshAll();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_heavy_crate_hint_1()
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_heavy_crate_hint_4()
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_open_vault_1()
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_01, 0);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_bikerA_intro_w_1()
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_bikerA_intro_w_5()
	{
		ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_bikerA_intro_w_6()
	{
		Set("05_ScaredBikerA", "1");
		ScriptMain.instance.managerAudio.PlayAudio("sfx_cowardly_gasp");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_bikerB_intro_w_1()
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_bikerB_intro_w_3()
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_bikerB_intro_w_5()
	{
		ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_bikerB_intro_w_6()
	{
		Set("05_ScaredBikerB", "1");
		ScriptMain.instance.managerAudio.PlayAudio("sfx_cowardly_gasp");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_safe_05_03()
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_08, 1);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_safe_05_12()
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05, 0);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_safe_05_14()
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06, 0);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_look_rena_doorA()
	{
		if (ScriptMain.instance.Get("MenuMapEnabled") == "1")
			Goto("conv_05_look_rena_doorD");
		else if (Get("conv_05_look_rena_doorA") == "1")
			Goto("conv_05_look_rena_doorC");
		else
			Goto("conv_05_look_rena_doorA1");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_look_rena_doorB()
	{
		if (ScriptMain.instance.Get("MenuMapEnabled") == "1")
			Goto("conv_05_look_rena_doorD");
		else if (Get("conv_05_look_rena_doorB") == "1")
			Goto("conv_05_look_rena_doorC");
		else
			Goto("conv_05_look_rena_doorB1");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_look_rena_doorA1_1()
	{
		Set("conv_05_look_rena_doorA", "1");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_05_look_rena_doorB1_1()
	{
		Set("conv_05_look_rena_doorB", "1");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_PreFightA_1()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_PreFightA_2()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_PreFightA_3()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_PreFightB_1()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_PreFightC_1()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_PostFight_1()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_GRIM_ON_HOME_TURF);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_PostFight_6()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_GRIM_LAIR);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_postgametalk_2()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_postgametalk_3()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_postgametalk_4()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_postgametalk_5()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_postgametalk_6()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.VISIT_GRIM);
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.SEARCH_ALPHONSES_OFFICE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_ledgerhint_1()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_ledgerhint_2()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_ledgerhint_3()
	{
		if (ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
			Goto("conv_06_12_wolf_grimA_choices");
		else
			Goto("conv_06_12_human_grimA_choices");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_ledgersolve_1()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_ledgersolve_2()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_ledgersolve_3()
	{
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.ALPHONSE_CONNELL);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_ledgersolve_4()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LIST_GRIM);
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.CROWS_LIST);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirs_1()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirs_2()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirs_3()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirs_4()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirs_5()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GET_MEMOIRS_GRIM);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirs_6()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.BUY_WARDROBE_PAWN_SHOP);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirs_7()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.HARVEY_POEM);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirshint_1()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirshint_2()
	{
		if (ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
			Goto("conv_06_12_wolf_grimA_choices");
		else
			Goto("conv_06_12_human_grimA_choices");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirswardrobe_1()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirswardrobe_2()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirswardrobe_3()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirswardrobe_4()
	{
		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirswardrobe_5()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.BUY_WARDROBE_PAWN_SHOP);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirswardrobe_6()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GET_MEMOIRS_GRIM);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_grim_06_12_memoirswardrobe_7()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.LOOK_IN_WARDROBE);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_grim_intro()
	{
		if (ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
			Goto("conv_06_12_wolf_grim_introA");
		else
			Goto("conv_06_12_human_grim_introA");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grim_introA_2()
	{
		Goto("conv_06_12_human_grimA_choices");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grimA_choices()
	{
		ClearChoices();

		On("choice_06_12_human_grimA_20", "choice_06_12_human_grimA_01", "choice_06_12_human_grimA_02", "choice_06_12_human_grimA_03");

		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS))
		{
			On("choice_06_12_human_grimA_06");
			OffForever("choice_06_12_human_grimA_05");
			OffForever("choice_06_12_wolf_grimA_05");
		}

		if (Get("choice_06_12_human_grimA_03") == "OFF")
			On("choice_06_12_human_grimA_05");

		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_human_grimA_01()
	{
		Goto("conv_06_12_human_grim_yard");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_human_grimA_02()
	{
		Goto("conv_06_12_human_grimB_choices");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_human_grimA_03()
	{
		Goto("conv_06_12_human_crows_quest");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_human_grimA_05()
	{
		Goto("conv_06_12_human_crows_hint");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_human_grimA_06()
	{
		Goto("conv_06_12_human_crows_solve");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_human_grimA_20()
	{
		Goto("conv_06_12_human_grim_leave");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grim_yard_3()
	{
		OffForever("choice_06_12_human_grimA_01");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grim_yard_4()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_crows_quest_3()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_crows_hint_5()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_crows_solve_3()
	{
		OffForever("choice_06_12_wolf_grimA_06");
		OffForever("choice_06_12_human_grimA_06");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_crows_solve_4()
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.LEATHER_JACKET_1);
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.LEATHER_JACKET_2);
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS);
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.GRIM);

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_crows_solve_5()
	{
		ObjectGameBubble.RefreshAll();

		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grimB_choices()
	{
		ClearChoices();

		On("choice_06_12_human_grimB_20", "choice_06_12_human_grimB_01", "choice_06_12_human_grimB_02");

		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_human_grimB_01()
	{
		Goto("conv_06_12_human_grim_ferrets");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_human_grimB_02()
	{
		Goto("conv_06_12_human_grim_feeling");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_human_grimB_20()
	{
		Goto("conv_06_12_human_grim_anyway");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grim_anyway_1()
	{
		Goto("conv_06_12_human_grimA_choices");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grim_feeling_1()
	{
		OffForever("choice_06_12_human_grimB_02");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grim_feeling_4()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grim_ferrets_1()
	{
		OffForever("choice_06_12_human_grimB_01");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_human_grim_ferrets_3()
	{
		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_wolf_grim_introA_1()
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_wolf_grim_introA_2()
	{
		Goto("conv_06_12_wolf_grimA_choices");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_wolf_grimA_choices()
	{
		ClearChoices();

		On("choice_06_12_wolf_grimA_20", "choice_06_12_wolf_grimA_01", "choice_06_12_wolf_grimA_02", "choice_06_12_wolf_grimA_03");

		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS))
		{
			On("choice_06_12_wolf_grimA_06");
			OffForever("choice_06_12_human_grimA_05");
			OffForever("choice_06_12_wolf_grimA_05");
		}

		if (Get("choice_06_12_wolf_grimA_03") == "OFF")
			On("choice_06_12_wolf_grimA_05");

		GotoChoices();

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_wolf_grimA_01()
	{
		Goto("conv_06_12_wolf_grim_yard");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_wolf_grimA_02()
	{
		Goto("conv_06_12_wolf_grimB_choices");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_wolf_grimA_03()
	{
		Goto("conv_06_12_wolf_crows_quest");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_wolf_grimA_05()
	{
		Goto("conv_06_12_wolf_crows_hint");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_wolf_grimA_06()
	{
		Goto("conv_06_12_wolf_crows_solve");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator choice_06_12_wolf_grimA_20()
	{
		Goto("conv_06_12_wolf_grim_leave");

		yield return true; //to make unity coroutines work
	}

	public IEnumerator conv_06_12_wolf_grim_yard_1()
	{
		OffForever("choice_06_12_wolf_grimA_01");

		yield return true; //to make unity coroutines work
	}
}
