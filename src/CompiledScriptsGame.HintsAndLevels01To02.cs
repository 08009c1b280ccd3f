/*
 * Runs the conversation and choice steps for the hidden treasure lines, the walkie-talkie hint
 * menu, hint reminders, the first Strump talks, the level 01 tutorial and post-comic beats, the
 * Grim standoff, the safe comics and the start of Judy's gate talk in level 02. Each method is a
 * coroutine: its body runs on the first MoveNext, not when the method is called, and then it
 * yields true once. Steps are linked by strings, because Goto and GotoRand take names that match
 * methods here, and On with GotoChoices offers choice_ methods that each Goto one conv_ method.
 * Progress is kept as string flags through Get and Set, mostly "1" for done, so later branches
 * read flags that earlier steps wrote. Renaming any method means updating every string that names
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CompiledScriptsGame : CompiledScriptsBase {

    //HIDDEN TREASURE==================================================================================================
    public IEnumerator conv_find_hidden_treasure()
    {
        // Unity's integer Random.Range leaves out the upper bound, so rand is 0 to 8 and the
        // suffix is 1 to 9. For example, rand 4 builds "conv_find_hidden_treasure5" and rand 8
        // builds "conv_find_hidden_treasure9".
        int rand = Random.Range(0, 9);
        // The target name is built at run time, so a search for the literal name finds no caller
        // for these numbered variants.
        Goto("conv_find_hidden_treasure" + (rand + 1));
        yield return true;
    }

    /// <summary>
    /// The numbered variants below run no action and finish after their one yield.
    /// </summary>
    public IEnumerator conv_find_hidden_treasure1()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure2()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure3()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure4()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure5()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure7()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure8()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure10()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure_w()
    {
        // This is the same draw as conv_find_hidden_treasure, but with the "_w" prefix. Rand 0
        // targets "conv_find_hidden_treasure_w1" and rand 8 targets
        // "conv_find_hidden_treasure_w9".
        int rand = Random.Range(0, 9);
        Goto("conv_find_hidden_treasure_w" + (rand + 1));
        yield return true;
    }

    /// <summary>
    /// Like the plain variants, these "_w" steps do nothing but yield.
    /// </summary>
    public IEnumerator conv_find_hidden_treasure_w1()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure_w2()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure_w3()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure_w4()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure_w5()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure_w7()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure_w8()
    {
        yield return true;
    }

    public IEnumerator conv_find_hidden_treasure_w10()
    {
        yield return true;
    }

    //Pawnshop============

    public IEnumerator conv_treasure_pawnshop_1()
    {
        // The pawnshop steps have no actions, so they only complete.
        yield return true;
    }

    public IEnumerator conv_treasure_pawnshop_2()
    {
        yield return true;
    }

    public IEnumerator conv_treasure_pawnshop_3()
    {
        yield return true;
    }

    public IEnumerator conv_treasure_pawnshop_4()
    {
        yield return true;
    }

    public IEnumerator conv_treasure_pawnshop_5()
    {
        yield return true;
    }
        
    //USE HINT (STRUMP)==================================================================================================
    public IEnumerator conv_hint()
    {
        // This flag is read from ScriptMain.instance and tested for null, so only a missing key
        // counts as first use. Any stored value, not just "1", sends later calls to the other
        // branches.
        if (ScriptMain.instance.Get("conv_hint_initial") == null)
        {
            // The flag is written before the jump, so the next call to conv_hint skips the intro
            // and takes one of the later branches.
            ScriptMain.instance.Set("conv_hint_initial", "1");
            Goto("conv_hint_init");
        }
        else if (ScriptMain.instance.Get("PostGame") == null)
        {
            // PostGame only has to exist to switch to the postgame line. Until it does, one of
            // three openers is picked at random each time.
            GotoRand("conv_hintA", "conv_hintB", "conv_hintC");
        }
        else
        {
            Goto("conv_hint_postgame");
        }

        yield return true;
    }

    public IEnumerator conv_hint_init_3()
    {
        // The intro, each opener and the postgame line end by calling HintChoices, so every path
        // out of conv_hint lands on the same hint menu.
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }

    public IEnumerator conv_hintA_2()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }

    public IEnumerator conv_hintB_2()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }

    public IEnumerator conv_hintC_2()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }

    public IEnumerator conv_hint_postgame()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }

    public IEnumerator choice_hint_1()
    {
        // The six choice_hint_ methods each forward to exactly one conv_ target and do nothing
        // else. Changing a target string changes where that menu option leads.
        Goto("conv_hint_so");
        yield return true;
    }

    public IEnumerator choice_hint_2()
    {
        Goto("conv_hint_tutorial");
        yield return true;
    }

    public IEnumerator choice_hint_3()
    {
        Goto("conv_hint_escape");
        yield return true;
    }

    public IEnumerator choice_hint_4()
    {
        Goto("conv_hint_solve");
        yield return true;
    }

    public IEnumerator choice_hint_5()
    {
        Goto("conv_hint_strump");
        yield return true;
    }

    public IEnumerator choice_hint_6()
    {
        Goto("conv_hint_exit");
        yield return true;
    }
    
    //SO============

    public IEnumerator conv_hint_so()
    {
        // One of five idle lines is picked. The final step of each idle conversation calls
        // HintChoices, so this option always returns to the menu.
        GotoRand("conv_hint_idle1", "conv_hint_idle2", "conv_hint_idle3", "conv_hint_idle4", "conv_hint_idle5");
        yield return true;
    }

    //Tutorial============

    public IEnumerator conv_hint_tutorial()
    {
        // Tutorial and escape hand off to ScriptMenuGame screens instead of using Goto, so their
        // next step is decided there.
        ScriptMenuGame.instance.HintChoiceTutorial();
        yield return true;
    }

    //Escape============

    public IEnumerator conv_hint_escape()
    {
        ScriptMenuGame.instance.HintChoiceHint();
        yield return true;
    }

    //Solve============

    public IEnumerator conv_hint_solve()
    {
        // Both quips jump to conv_hint_solve_final, so the random pick only changes the line heard
        // before the confirm menu.
        GotoRand("conv_hint_solve_quipA", "conv_hint_solve_quipB");
        yield return true;
    }

    public IEnumerator conv_hint_solve_quipA()
    {
        Goto("conv_hint_solve_final");
        yield return true;
    }

    public IEnumerator conv_hint_solve_quipB()
    {
        Goto("conv_hint_solve_final");
        yield return true;
    }

    public IEnumerator conv_hint_solve_final()
    {
        // The choices are cleared before On, so this menu is built only from the two solve
        // options.
        ClearChoices();
        On("choice_hint_solve_1", "choice_hint_solve_2");
        GotoChoices();
        yield return true;
    }
    
    /// <summary>
    /// Option 1 leads to the refusal path and option 2 to the acceptance path. Swapping these
    /// strings would swap what the player agrees to.
    /// </summary>
    public IEnumerator choice_hint_solve_1()
    {
        Goto("conv_hint_solve_no");
        yield return true;
    }

    public IEnumerator choice_hint_solve_2()
    {
        Goto("conv_hint_solve_yes");
        yield return true;
    }
    
    public IEnumerator conv_hint_solve_yes()
    {
        // UsedStrumpHint is written before the random quip, so it is recorded whichever of the
        // four quips plays.
        Set("UsedStrumpHint", "1");
        // All four yes quips call UnlockRoomDoor, so the outcome is the same and only the spoken
        // line varies.
        GotoRand("conv_hint_solve_yes_quipA", "conv_hint_solve_yes_quipB", "conv_hint_solve_yes_quipC", "conv_hint_solve_yes_quipD");
        yield return true;
    }

    public IEnumerator conv_hint_solve_no()
    {
        // Every no quip calls HintChoices without UnlockRoomDoor, so refusing puts the player back
        // at the hint menu.
        GotoRand("conv_hint_solve_no_quipA", "conv_hint_solve_no_quipB", "conv_hint_solve_no_quipC", "conv_hint_solve_no_quipD");
        yield return true;
    }
    
    public IEnumerator conv_hint_solve_yes_quipA()
    {
        ScriptMenuGame.instance.UnlockRoomDoor();
        yield return true;
    }

    public IEnumerator conv_hint_solve_yes_quipB()
    {
        ScriptMenuGame.instance.UnlockRoomDoor();
        yield return true;
    }

    public IEnumerator conv_hint_solve_yes_quipC()
    {
        ScriptMenuGame.instance.UnlockRoomDoor();
        yield return true;
    }

    public IEnumerator conv_hint_solve_yes_quipD()
    {
        ScriptMenuGame.instance.UnlockRoomDoor();
        yield return true;
    }

    public IEnumerator conv_hint_solve_no_quipA()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }
    
    public IEnumerator conv_hint_solve_no_quipB()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }
    
    public IEnumerator conv_hint_solve_no_quipC()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }
    
    public IEnumerator conv_hint_solve_no_quipD()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }

    //Strump============
    
    public IEnumerator conv_hint_strump_4()
    {
        // SeenStrumpHintGone is written in conv_hint_strump_4, one step before conv_hint_strump_5
        // reopens the menu.
        Set("SeenStrumpHintGone", "1");
        yield return true;
    }
    
    public IEnumerator conv_hint_strump_5()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }

    //Idle============
    
    public IEnumerator conv_hint_idle1_2()
    {
        // Each idle line's last step reopens the hint menu. The step numbers differ because idle3
        // ends at step 4 while the others end at step 2.
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }
    
    public IEnumerator conv_hint_idle2_2()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }
    
    public IEnumerator conv_hint_idle3_4()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }
    
    public IEnumerator conv_hint_idle4_2()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }
    
    public IEnumerator conv_hint_idle5_2()
    {
        ScriptMenuGame.instance.HintChoices();
        yield return true;
    }
    
    //HINT REMINDER==================================================================================================
    public IEnumerator conv_hint_reminder_intro()
    {
        // The sound plays before branching, so both intro variants start with it.
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
        
        // The test uses != "1", so a missing key or any other value counts as the first reminder.
        // conv_hint_reminder_introA_3 writes "1", and after that every call goes to introB.
        if (Get("FirstStrumpHintReminder") != "1")
        {
            Goto("conv_hint_reminder_introA");
        }
        else
        {
            Goto("conv_hint_reminder_introB");
        }
        yield return true;
    }

    public IEnumerator conv_hint_reminder_introA_1()
    {
        // The same three DialogShake values appear in the other shake calls in this file.
        ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
        yield return true;
    }

    public IEnumerator conv_hint_reminder_introA_3()
    {
        Set("FirstStrumpHintReminder", "1");
        yield return true;
    }

    public IEnumerator conv_hint_reminder_introA_6()
    {
        // Both intro variants end at the same three-option reminder menu.
        Goto("conv_hint_reminder_choices");
        yield return true;
    }

    public IEnumerator conv_hint_reminder_introB_1()
    {
        Goto("conv_hint_reminder_choices");
        yield return true;
    }

    public IEnumerator conv_hint_reminder_choices()
    {
        // The reminder menu offers three options, and each forwards to one conv_hint_reminder
        // target.
        On("choice_hint_reminder_1", "choice_hint_reminder_2", "choice_hint_reminder_3");
        GotoChoices();
        yield return true;
    }
    
    public IEnumerator choice_hint_reminder_1()
    {
        Goto("conv_hint_reminderA");
        yield return true;
    }

    public IEnumerator choice_hint_reminder_2()
    {
        Goto("conv_hint_reminderB");
        yield return true;
    }
    
    public IEnumerator choice_hint_reminder_3()
    {
        Goto("conv_hint_reminderC");
        yield return true;
    }

    public IEnumerator conv_hint_reminderA_1()
    {
        // Reminder option A opens the same HintChoiceHint screen as the escape option in the main
        // hint menu.
        ScriptMenuGame.instance.HintChoiceHint();
        yield return true;
    }
    
    public IEnumerator conv_hint_reminderB_2()
    {
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
        yield return true;
    }

    public IEnumerator conv_hint_reminderC_2()
    {
        // Option C does not turn reminders off directly. It first passes through a two-option
        // confirm menu.
        Goto("conv_hint_reminders_off");
        yield return true;
    }

    public IEnumerator conv_hint_reminders_off()
    {
        // The menu is cleared first, so only the two confirm options are offered.
        ClearChoices();
        On("choice_hint_reminders_off_1", "choice_hint_reminders_off_2");
        GotoChoices();
        yield return true;
    }
    
    public IEnumerator choice_hint_reminders_off_1()
    {
        Goto("conv_hint_reminders_offA");
        yield return true;
    }

    public IEnumerator choice_hint_reminders_off_2()
    {
        Goto("conv_hint_reminders_offB");
        yield return true;
    }

    public IEnumerator conv_hint_reminders_offA_2()
    {
        // The offA path only plays static and leaves HintRemindersOff unchanged.
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
        yield return true;
    }

    public IEnumerator conv_hint_reminders_offB_1()
    {
        // Only this step writes HintRemindersOff, and it stores "1" like the other flags.
        Set("HintRemindersOff", "1");
        yield return true;
    }
    
    public IEnumerator conv_hint_reminders_offB_2()
    {
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
        yield return true;
    }
    
    //Harvey Artifacts==================================================================================================
    public IEnumerator harvey_shop_art_05()
    {
        // The Harvey artifact and buy steps have no actions, so each only completes.
        yield return true;
    }
    
    public IEnumerator harvey_shop_art_06()
    {
        yield return true;
    }
    
    public IEnumerator harvey_shop_art_07()
    {
        yield return true;
    }
    
    public IEnumerator harvey_shop_art_12()
    {
        yield return true;
    }
    
    public IEnumerator harvey_shop_art_13()
    {
        yield return true;
    }
    
    public IEnumerator harvey_shop_art_14()
    {
        yield return true;
    }
    
    public IEnumerator harvey_shop_art_15()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_05()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_06()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_07()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_08()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_09()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_10()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_11()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_12()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_13()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_14()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_15()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_16()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_17()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_18()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_19()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_20()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_21()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_22()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_23()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_24()
    {
        yield return true;
    }
    
    public IEnumerator buy_harvey_shop_art_25()
    {
        yield return true;
    }
    
    //Harvey Treasury Messages==========================================================================================
    public IEnumerator conv_harvey_treasury_message_1()
    {
        // This uses the same shake values as the reminder intro. The later treasury steps only
        // play the walkie-talkie sound.
        ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
        yield return true;
    }
    
    public IEnumerator conv_harvey_treasury_message_6()
    {
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
        yield return true;
    }
    
    public IEnumerator conv_harvey_treasury_message_8()
    {
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
        yield return true;
    }
    
    public IEnumerator conv_harvey_treasury_message_10()
    {
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
        yield return true;
    }
    
    //Strump============================================================================================================
    
    public IEnumerator conv_strump_intro_1()
    {
        // Flags are checked newest first. Trace: with no flags the player gets A. Then
        // conv_strump_introA_7 sets introA, so the next talk is B. Then conv_strump_introB_2 sets
        // introB, so every talk after that is C. Checking A first would keep sending the player to
        // B.
        if (Get("conv_strump_introB") == "1")
        {
            Goto("conv_strump_introC");
        }
        else if (Get("conv_strump_introA") == "1")
        {
            Goto("conv_strump_introB");
        }
        else
        {
            Goto("conv_strump_introA");
        }
        yield return true;
    }

    public IEnumerator conv_strump_introA_7()
    {
        // The flag is set in the same step that enables the hint button, completes the
        // scruffy-detective quest and adds the walkie-talkie. All of these happen together, once,
        // when talk A reaches step 7.
        Set("conv_strump_introA", "1");
        ScriptMenuGame.instance.SetHintButtonEnabled(true);
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.TALK_SCRUFFY_DETECTIVE);
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.WALKIE_TALKIE);
        yield return true;
    }

    public IEnumerator conv_strump_introB_2()
    {
        // Writing introB sends every later conv_strump_intro_1 call to introC.
        Set("conv_strump_introB", "1");
        yield return true;
    }
    
    public IEnumerator conv_01_reset_hint_1()
    {
        // The reset-hint lines follow the walkie-talkie pattern used across this file: the use
        // sound at the start and static at the end.
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
        yield return true;
    }
    
    public IEnumerator conv_01_reset_hint_3()
    {
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
        yield return true;
    }
    
    
    
    //Post-comics (01)==================================================================================================
    
    public IEnumerator conv_post_comic_01_05_1()
    {
        // The amulet is added and its find quest is completed before GET_OUT_MUSEUM is added, and
        // the achievement is set in the same step.
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.LUPINE_TWINE_AMULET);
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_LUPINE_TWINE_AMULET);
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.GET_OUT_MUSEUM);
        ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.SNEAKY_THIEF);
        yield return true;
    }

    public IEnumerator conv_post_comic_01_05_2()
    {
        // The no-amulet sprite is removed in the next step, alongside the walkie-talkie sound.
        ManagerGame.instance.DestroyNoAmuletSprite();
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
        yield return true;
    }

    public IEnumerator conv_post_comic_01_05_6()
    {
        // This is the only place in this file that starts the Strump hint timer. It runs at the
        // end of the post-comic talk, together with the static sound.
        ManagerGame.instance.StartStrumpHintTimer();
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
        yield return true;
    }
    
    public IEnumerator conv_post_battery_01_05_1()
    {
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
        yield return true;
    }

    public IEnumerator conv_post_battery_01_05_6()
    {
        yield return true;
    }
    
    public IEnumerator conv_post_battery_01_05_7()
    {
        // FirstTimeBattery is written through ScriptMain.instance directly, the same store
        // conv_hint reads its keys from.
        ScriptMain.instance.Set("FirstTimeBattery", "1");
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
        yield return true;
    }
    
    //Tutorial (01)=====================================================================================================
    
    public IEnumerator conv_tutorial_01_05_init_1()
    {
        // NoAmulet must be exactly "1" to reach the Lucas intro. A missing key or any other value
        // goes to conv_tutorial_01_05_wolf.
        if (ScriptMain.instance.Get("NoAmulet") == "1")
        {
            Goto("conv_tutorial_01_05_init_lucas");
        }
        else
        {
            Goto("conv_tutorial_01_05_wolf");
        }

        yield return true;
    }
    
    public IEnumerator conv_01_look_archivesdoor_1()
    {
        // The first look plays A, and conv_01_look_archivesdoorA_2 stores "1" under A's own name,
        // so every later look plays B.
        if (Get("conv_01_look_archivesdoorA") == "1")
        {
            Goto("conv_01_look_archivesdoorB");
        }
        else
        {
            Goto("conv_01_look_archivesdoorA");
        }
        yield return true;
    }

    public IEnumerator conv_01_look_archivesdoorA_2()
    {
        Set("conv_01_look_archivesdoorA", "1");
        yield return true;
    }
    
    public IEnumerator conv_tutorial_01_05_1()
    {
        // This uses the same NoAmulet test as the init step, but Lucas goes to
        // conv_tutorial_01_05_lucas instead of the init variant. Both methods share the wolf
        // target.
        if (ScriptMain.instance.Get("NoAmulet") == "1")
        {
            Goto("conv_tutorial_01_05_lucas");
        }
        else
        {
            Goto("conv_tutorial_01_05_wolf");
        }

        yield return true;
    }
    
    public IEnumerator conv_grim_01_15_intro_2() 
	{
		yield return true;
	}

	public IEnumerator conv_grim_01_15_intro_3() 
	{
		// DEFEAT_GRIM is added here and completed in conv_grim_01_15_moonlightE_5.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_GRIM);
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_moonlightB_1() 
	{
		Goto("conv_grim_01_15_choicesA");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_choicesA()
	{
		// Each of the four A options leads to one answer, and the last step of every answer jumps
		// to conv_grim_01_15_choicesB.
		On("choice_grim_01_15_A_1","choice_grim_01_15_A_2","choice_grim_01_15_A_3","choice_grim_01_15_A_4");
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_A_1()
	{
		Goto("conv_grim_01_15_A1");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_A_2()
	{
		Goto("conv_grim_01_15_A2");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_A_3()
	{
		Goto("conv_grim_01_15_A3");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_A_4()
	{
		Goto("conv_grim_01_15_A4");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_A1_3() 
	{
		Goto("conv_grim_01_15_choicesB");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_A2_3() 
	{
		Goto("conv_grim_01_15_choicesB");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_A3_4() 
	{
		Goto("conv_grim_01_15_choicesB");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_A4_3() 
	{
		Goto("conv_grim_01_15_choicesB");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_choicesB()
	{
		// The menu is cleared and rebuilt on every entry. B_3 and B_6 are always turned on, and
		// the other pair depends on MoonlightOut.
		ClearChoices();
		On("choice_grim_01_15_B_3","choice_grim_01_15_B_6");
		
		// Only an exact "0" offers B_1 and B_4. Any other value, including a missing key or the
		// "1" written by conv_grim_01_15_moonlightC_1, offers B_2 and B_5 instead.
		if (Get("01_15_MoonlightOut")=="0")
		{On("choice_grim_01_15_B_1","choice_grim_01_15_B_4");}
		else
		{On("choice_grim_01_15_B_2","choice_grim_01_15_B_5");}
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_B_1()
	{
		Goto("conv_grim_01_15_B1");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_B_2()
	{
		Goto("conv_grim_01_15_B2");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_B_3()
	{
		Goto("conv_grim_01_15_B3");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_B_4()
	{
		Goto("conv_grim_01_15_B4");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_B_5()
	{
		Goto("conv_grim_01_15_B5");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_B_6()
	{
		Goto("conv_grim_01_15_B6");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_B1_2() 
	{
		// B1 moves on to the D menu instead of returning to this one.
		Goto("conv_grim_01_15_choicesD");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_B2_1()
	{
		// B2 is turned off with Off, while B3, B4 and B6 use OffForever. Keep the matching call
		// when changing an option.
		Off("choice_grim_01_15_B_2");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_B2_2() 
	{
		// No ClearChoices or On comes before this call, so it reuses the options last set up,
		// after the previous step's Off call.
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_B3_2()
	{
		// OffForever runs in the step before the return to the menu.
		OffForever("choice_grim_01_15_B_3");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_B3_3() 
	{
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_B4_2()
	{
		OffForever("choice_grim_01_15_B_4");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_B4_3() 
	{
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_B6_1()
	{
		OffForever("choice_grim_01_15_B_6");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_B6_2() 
	{
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_choicesD()
	{
		// The D menu is cleared and rebuilt with four options. D1 and D2 switch themselves off
		// with OffForever before returning to it.
		ClearChoices();
		On("choice_grim_01_15_D_1","choice_grim_01_15_D_2","choice_grim_01_15_D_3","choice_grim_01_15_D_4");
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_D_1()
	{
		Goto("conv_grim_01_15_D1");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_D_2()
	{
		Goto("conv_grim_01_15_D2");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_D_3()
	{
		Goto("conv_grim_01_15_D3");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_D_4()
	{
		Goto("conv_grim_01_15_D4");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_D1_2()
	{
		OffForever("choice_grim_01_15_D_1");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_D1_5()
	{
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_D2_2()
	{
		OffForever("choice_grim_01_15_D_2");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_D2_5()
	{
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_D4_1()
	{
		// D4 returns to choicesB, which clears the menu and runs On again for its options.
		Goto("conv_grim_01_15_choicesB");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_moonlightC_1() 
	{
		// Writing "1" here changes the MoonlightOut test in choicesB. The next step jumps there,
		// so the rebuilt menu offers B_2 and B_5.
		Set("01_15_MoonlightOut", "1");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_moonlightC_2() 
	{
		Goto("conv_grim_01_15_choicesB");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_moonlightD_1() 
	{
		// The growl plays at the first step of moonlightD, before the jump to the C menu at step
		// 4.
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_moonlightD_4() 
	{
		Goto("conv_grim_01_15_choicesC");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_choicesC()
	{
		// The C menu is cleared and rebuilt with four options. C1, C2 and C3 each call Off on an
		// option before going back to it with GotoChoices.
		ClearChoices();
		On("choice_grim_01_15_C_1","choice_grim_01_15_C_2","choice_grim_01_15_C_3","choice_grim_01_15_C_4");
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_C_1()
	{
		Goto("conv_grim_01_15_C1");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_C_2()
	{
		Goto("conv_grim_01_15_C2");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_C_3()
	{
		Goto("conv_grim_01_15_C3");
		yield return true;
	}
	
	public IEnumerator choice_grim_01_15_C_4()
	{
		Goto("conv_grim_01_15_C4");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_C1_1() 
	{
		Off("choice_grim_01_15_C_1");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_C1_4() 
	{
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_C2_1() 
	{
		// C2 growls before its Off call, which comes in the next step.
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_C2_2() 
	{
		Off("choice_grim_01_15_C_2");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_C2_5() 
	{
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_C3_1() 
	{
		Off("choice_grim_01_15_C_3");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_C3_2() 
	{
		GotoChoices();
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_C4_1() 
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_C4_2() 
	{
		Off("choice_grim_01_15_C_3");
		// The shake and the roar fire in the same step, right after the growl in
		// conv_grim_01_15_C4_1.
		ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar");
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_moonlightE_1() 
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
		yield return true;
	}

	public IEnumerator conv_grim_01_15_moonlightE_5() 
	{
		// This completes the quest added in conv_grim_01_15_intro_3, between the walkie-talkie use
		// sound and the static.
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_GRIM);
		yield return true;
	}
	
	public IEnumerator conv_grim_01_15_moonlightE_6() 
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
		yield return true;
	}
	
	public IEnumerator conv_safe_01_04() 
	{
		// Each safe step calls ScriptComic.SetComic with a different comic and its own integer
		// argument.
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06, 5);
		yield return true;
	}
	
	public IEnumerator conv_safe_01_07()
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_04, 0);
		yield return true;
	}
	
	public IEnumerator conv_safe_01_09()
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_11, 1);
		yield return true;
	}
	
	public IEnumerator conv_02_judy_gate_A_3() 
	{
		yield return true;
	}
	
	public IEnumerator conv_02_judy_gate_A_4() 
	{
		yield return true;
	}
	
	public IEnumerator conv_02_judy_gate_A_5() 
	{
		// The player is turned to face right before the jump. Both the gate A path and
		// conv_02_judy_A_6 continue into conv_02_judy_B.
		ManagerGame.instance.player.FaceDirection(DIRECTION.RIGHT);
		Goto("conv_02_judy_B");
		yield return true;
	}
	
	public IEnumerator conv_02_judy_A_6() 
	{
		Goto("conv_02_judy_B");
		yield return true;
	}
	
	public IEnumerator conv_02_judy_B_4() 
	{
		// The B and C branches both end at the same A menu.
		Goto("conv_02_judy_choicesA");
		yield return true;
	}
	
	public IEnumerator conv_02_judy_C_2() 
	{
		Goto("conv_02_judy_choicesA");
		yield return true;
	}
	
	public IEnumerator conv_02_judy_choicesA()
	{
		// A_1, A_3, A_4 and A_5 are turned on every time. A_2 is added only when the value stored
		// under the name choice_02_judy_A_1 is exactly "OFF".
		On("choice_02_judy_A_1","choice_02_judy_A_3","choice_02_judy_A_4","choice_02_judy_A_5");
		if (Get("choice_02_judy_A_1")=="OFF")
		{On("choice_02_judy_A_2");}
		GotoChoices();
		yield return true;
	}
}
