/*
 * Runs scripted conversation steps for levels 3 to 5 (bebot sounds, the red vase, Harvey's shop
 * and jobs, the wardrobe purchase and Rena's questions), with one public coroutine per step. Each
 * step runs its side effects straight away and then yields true once; only the two gem handover
 * animation steps also wait on a nested coroutine first. Branching passes a node name to Goto, a
 * list of names to GotoRand, or calls GotoChoices to show the current choice menu, and menus are
 * rebuilt by ClearChoices followed by On calls. Steps share state through string flags read and
 * written with Get and Set, through the quest log and through the inventory, so later branches
 * depend on what earlier steps recorded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CompiledScriptsGame : CompiledScriptsBase
{
    /// <summary>
    /// The bebot look steps form a set over seven sound names: each _1 step stops the six other
    /// names and then plays its own, so a new look does not stack its sound on the previous one.
    /// Here sound8 plays, and sound1, sound2, secret, sound5, sound6 and sound7 are stopped first.
    /// </summary>
    public IEnumerator conv_03_look_bebot3_1()
    {
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound1");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound2");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_secret");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound5");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound6");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound7");
        ScriptMain.instance.managerAudio.PlayAudio("sfx_bebot_sound8");

        // The single yield true ends the step once its calls are done; nothing here waits for the
        // sound to finish.
        yield return true;
    }

    /// <summary>
    /// The _2 step has no side effects of its own; it only yields.
    /// </summary>
    public IEnumerator conv_03_look_bebot3_2()
    {
        yield return true;
    }

    /// <summary>
    /// Same pattern with sfx_bebot_secret as the played sound; sound8 is now in the stop list
    /// instead.
    /// </summary>
    public IEnumerator conv_03_look_bebot4_1()
    {
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound1");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound2");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound8");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound5");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound6");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound7");
        ScriptMain.instance.managerAudio.PlayAudio("sfx_bebot_secret");

        yield return true;
    }

    public IEnumerator conv_03_look_bebot4_2()
    {
        yield return true;
    }

    /// <summary>
    /// Plays sound5 and stops the other six names, including secret and sound8.
    /// </summary>
    public IEnumerator conv_03_look_bebot5_1()
    {
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound1");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound2");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound8");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_secret");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound6");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound7");
        ScriptMain.instance.managerAudio.PlayAudio("sfx_bebot_sound5");

        yield return true;
    }

    public IEnumerator conv_03_look_bebot5_2()
    {
        yield return true;
    }

    /// <summary>
    /// Plays sound6 and stops the other six names.
    /// </summary>
    public IEnumerator conv_03_look_bebot6_1()
    {
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound1");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound2");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound8");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_secret");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound5");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound7");
        ScriptMain.instance.managerAudio.PlayAudio("sfx_bebot_sound6");

        yield return true;
    }

    public IEnumerator conv_03_look_bebot6_2()
    {
        yield return true;
    }

    /// <summary>
    /// Plays sound7 and stops the other six names, which completes the rotation over the seven
    /// sounds.
    /// </summary>
    public IEnumerator conv_03_look_bebot7_1()
    {
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound1");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound2");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound8");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_secret");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound5");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound6");
        ScriptMain.instance.managerAudio.PlayAudio("sfx_bebot_sound7");

        yield return true;
    }

    public IEnumerator conv_03_look_bebot7_2()
    {
        yield return true;
    }

    /// <summary>
    /// The bean, paintings and vase _w steps have no side effects; each only yields true.
    /// </summary>
    public IEnumerator conv_03_look_bean()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_bean_w_1()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_bean_w_2()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_w_1()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_1()
    {
        // Routes on a visit counter held as a string: "0" goes to A, "1" goes to B, and any other
        // value goes to C. A_1 sets the counter to "1" and B_1 sets it to "2", so the first look
        // plays A, the second plays B, and every later look plays C, because C_1 never changes the
        // counter.
        if (Get("conv_03_looked_at_red_vase") == "0")
            Goto("conv_03_look_red_vase_A");
        else if (Get("conv_03_looked_at_red_vase") == "1")
            Goto("conv_03_look_red_vase_B");
        else
            Goto("conv_03_look_red_vase_C");

        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_A_1()
    {
        // Advances the counter at the start of the A branch, so the next look at the vase routes
        // to B.
        Set("conv_03_looked_at_red_vase", "1");
        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_A_2()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_A_3()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_A_4()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_B_1()
    {
        // Moves the counter to "2". Only "0" and "1" are tested, so from here on every look routes
        // to C.
        Set("conv_03_looked_at_red_vase", "2");
        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_B_2()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_B_3()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_red_vase_B_4()
    {
        yield return true;
    }

    /// <summary>
    /// The C branch leaves the counter untouched, so once reached it repeats on every look.
    /// </summary>
    public IEnumerator conv_03_look_red_vase_C_1()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_paintings_1()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_paintings_2()
    {
        yield return true;
    }

    public IEnumerator conv_03_look_paintings_w_1()
    {
        yield return true;
    }

    public IEnumerator conv_safe_03_02()
    {
        // Sets comic COMIC_11 with 4 as the second argument during this safe conversation step.
        ScriptComic.SetComic(ScriptComic.COMIC.COMIC_11, 4);
        yield return true;
    }

    /// <summary>
    /// The credits steps only yield and change no state.
    /// </summary>
    public IEnumerator conv_03_creditsA_1()
    {
        yield return true;
    }

    public IEnumerator conv_03_creditsA_2()
    {
        yield return true;
    }

    public IEnumerator conv_03_creditsA_3()
    {
        yield return true;
    }

    public IEnumerator conv_03_creditsA_4()
    {
        yield return true;
    }

    public IEnumerator conv_03_creditsA_5()
    {
        yield return true;
    }

    public IEnumerator conv_04_harvey_intro()
    {
        // The first meeting plays introA because harvey_intro is not "1" yet. introA_1 then stores
        // "1", so each later meeting takes introB. Both intros end by jumping to the same Harvey
        // menu.
        if (Get("harvey_intro") == "1")
            Goto("conv_04_harvey_introB");
        else
            Goto("conv_04_harvey_introA");

        yield return true;
    }

    public IEnumerator conv_04_harvey_introA_1()
    {
        Set("harvey_intro", "1");
        yield return true;
    }

    public IEnumerator conv_04_harvey_introA_2()
    {
        Goto("conv_04_harveyA_choices");
        yield return true;
    }

    public IEnumerator conv_04_harvey_introB_2()
    {
        Goto("conv_04_harveyA_choices");
        yield return true;
    }

    public IEnumerator conv_04_harveyA_choices()
    {
        // Clears the menu and rebuilds it on every visit, so the conditional options below follow
        // the quest log as it is at that moment.
        ClearChoices();

        // Shop, small talk and leave are offered on every visit.
        On("choice_04_harveyA_1", "choice_04_harveyA_2", "choice_04_harveyA_7");

        // The bronze idol hint is offered while RAID_MANSION is active.
        // conv_04_harvey_raid_mansion_3 adds that quest.
        if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RAID_MANSION))
            On("choice_04_harveyA_3");

        // The treasury hint needs two things at once: ASK_HARVEY_ABOUT_JOB must be active, and at
        // least one of BREAK_INTO_TREASURY or FIND_TREASURY_TREASURE must be active.
        if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.BREAK_INTO_TREASURY) || ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FIND_TREASURY_TREASURE))
            if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.ASK_HARVEY_ABOUT_JOB))
                On("choice_04_harveyA_4");

        // Refreshes the world bubbles before the menu appears, because quest changes made earlier
        // in the conversation can alter what they show.
        ObjectGameBubble.RefreshAll();
        GotoChoices();

        yield return true;
    }

    public IEnumerator choice_04_harveyA_1()
    {
        // When no shop items are available, the empty shop branch plays instead of opening the
        // shop menu.
        if (ScriptShopItems.GetAvailableShopItems() == 0)
            Goto("conv_04_harvey_shop_empty");
        else
            Goto("conv_04_harvey_shop");

        yield return true;
    }
    public IEnumerator choice_04_harveyA_2()
    {
        Goto("conv_04_harveyB_choices");
        yield return true;
    }
    public IEnumerator choice_04_harveyA_3()
    {
        Goto("conv_04_harvey_bronze_idol_hint");
        yield return true;
    }
    public IEnumerator choice_04_harveyA_4()
    {
        Goto("conv_04_harvey_treasury_hint");
        yield return true;
    }

    public IEnumerator choice_04_harveyA_7()
    {
        Goto("conv_04_harvey_leave");
        yield return true;
    }

    public IEnumerator conv_04_harvey_shop_1()
    {
        // Opens the shop menu; this step does not wait for the menu to close.
        ScriptMenuGame.instance.ShowMenuShop();
        yield return true;
    }

    /// <summary>
    /// The shop branches return with GotoChoices, which shows the existing menu and does not run
    /// the Harvey menu step that rebuilds it.
    /// </summary>
    public IEnumerator conv_04_harvey_shop_3()
    {
        GotoChoices();
        yield return true;
    }

    public IEnumerator conv_04_harvey_shop_empty_3()
    {
        GotoChoices();
        yield return true;
    }

    public IEnumerator conv_04_harvey_shop_exit()
    {
        GotoChoices();
        yield return true;
    }

    public IEnumerator conv_04_harveyB_choices()
    {
        // The small talk menu offers ferrets, feeling and "anyway". Picking ferrets or feeling
        // retires that option with OffForever, and "anyway" returns to the main Harvey menu.
        ClearChoices();

        On("choice_04_harveyB_1", "choice_04_harveyB_2", "choice_04_harveyB_3");

        GotoChoices();

        yield return true;
    }

    public IEnumerator choice_04_harveyB_1()
    {
        Goto("conv_04_harvey_ferrets");
        yield return true;
    }

    public IEnumerator choice_04_harveyB_2()
    {
        Goto("conv_04_harvey_feeling");
        yield return true;
    }

    public IEnumerator choice_04_harveyB_3()
    {
        Goto("conv_04_harvey_anyway");
        yield return true;
    }

    public IEnumerator conv_04_harvey_anyway_1()
    {
        // Uses Goto to the menu step rather than GotoChoices, so the main Harvey menu and its
        // quest-dependent options are rebuilt.
        Goto("conv_04_harveyA_choices");
        yield return true;
    }

    public IEnumerator conv_04_harvey_feeling_1()
    {
        // Retires the feeling option as soon as its branch starts, before its lines play.
        OffForever("choice_04_harveyB_2");

        yield return true;
    }

    public IEnumerator conv_04_harvey_feeling_5()
    {
        GotoChoices(); 

        yield return true;
    }

    public IEnumerator conv_04_harvey_ferrets_1()
    {
        // Retires the ferrets option at the start of its branch, in the same way as the feeling
        // branch.
        OffForever("choice_04_harveyB_1");

        yield return true;
    }

    public IEnumerator conv_04_harvey_ferrets_7()
    {
        GotoChoices();

        yield return true;
    }

    /// <summary>
    /// Adds the follow-up quest to bring Harvey more loot.
    /// </summary>
    public IEnumerator conv_04_harvey_amuletA_9()
    {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_MORE_LOOT_HARVEY);
        yield return true;
    }

    public IEnumerator conv_04_harvey_scarf_7()
    {
        // The scarf handover takes several steps: step 7 completes RUG_UP, step 8 removes the
        // scarf, step 10 records the kit through BuyItem, and step 11 adds the kit to the
        // inventory with a separate call.
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RUG_UP);

        yield return true;
    }

    public IEnumerator conv_04_harvey_scarf_8()
    {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.SCARF);

        yield return true;
    }

    public IEnumerator conv_04_harvey_scarf_10()
    {
        // The kit goes through ScriptShopItems.BuyItem here, and step 11 then adds it to the
        // inventory on its own.
        ScriptShopItems.BuyItem(ScriptShopItems.SHOP_ITEM.PRO_THIEF_KIT);

        yield return true;
    }

    public IEnumerator conv_04_harvey_scarf_11()
    {
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.PRO_THIEF_KIT);

        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_mansion_2()
    {
        // Completes SEE_HARVEY_AGAIN, and the next step adds RAID_MANSION. That new quest is what
        // makes the bronze idol hint appear in the main Harvey menu.
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SEE_HARVEY_AGAIN);

        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_mansion_3()
    {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RAID_MANSION);
        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_mansion_5()
    {
        // If 12_LookBronzeStatue is "0", the A variant plays; any other value takes B.
        if (Get("12_LookBronzeStatue") == "0")
            Goto("conv_04_harvey_raid_mansionA");
        else
            Goto("conv_04_harvey_raid_mansionB");

        yield return true;
    }

    public IEnumerator conv_04_harvey_bronze_idol_hint_1()
    {
        // Uses Off rather than OffForever. The main Harvey menu calls On for this option again on
        // its next rebuild while RAID_MANSION stays active.
        Off("choice_04_harveyA_3");
        yield return true;
    }

    public IEnumerator conv_04_harvey_bronze_idol_hint_3()
    {
        // Returns to the current menu without rebuilding it, so the option switched off above
        // stays hidden for now.
        GotoChoices();
        yield return true;
    }

    public IEnumerator conv_04_harvey_raided_mansion_1()
    {
        // The statue handover completes RETURN_STATUES_HARVEY and removes idol 1 in step 2. Step 3
        // then removes idols 2 and 3 and records the LUCAS_MACGUFFIN evidence.
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_STATUES_HARVEY);

        yield return true;
    }

    public IEnumerator conv_04_harvey_raided_mansion_2()
    {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BRONZE_IDOL_1);

        yield return true;
    }

    public IEnumerator conv_04_harvey_raided_mansion_3()
    {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BRONZE_IDOL_2);
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BRONZE_IDOL_3);

        ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.LUCAS_MACGUFFIN);

        yield return true;
    }

    public IEnumerator conv_04_harvey_raided_mansion_5()
    {
        // Adds ASK_HARVEY_ABOUT_JOB. This quest is one of the two conditions for the treasury hint
        // option in the main Harvey menu.
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.ASK_HARVEY_ABOUT_JOB);

        yield return true;
    }

    public IEnumerator conv_04_harvey_raided_mansion_6()
    {
        // Goes straight to the yes/no treasury menu.
        Goto("conv_04_harvey_raid_treasury_choices");
        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_treasury_1()
    {
        // The first ask plays A, which stores "1" in ask_harvey_raid_treasury; every later ask
        // plays B. Both paths end at the yes/no treasury menu.
        if (Get("ask_harvey_raid_treasury") == "0")
            Goto("conv_04_harvey_raid_treasuryA");
        else
            Goto("conv_04_harvey_raid_treasuryB");

        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_treasuryA_1()
    {
        Set("ask_harvey_raid_treasury", "1");
        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_treasuryA_3()
    {
        Goto("conv_04_harvey_raid_treasury_choices");
        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_treasuryB_1()
    {
        Goto("conv_04_harvey_raid_treasury_choices");
        yield return true;
    }
    
    public IEnumerator conv_04_harvey_raid_treasury_choices()
    {
        // Builds a menu with only two options. Yes leads to the treasury job and No returns to the
        // main Harvey menu.
        ClearChoices();

        On("choice_04_harvey_raid_treasury_1", "choice_04_harvey_raid_treasury_2");

        GotoChoices();

        yield return true;
    }

    public IEnumerator choice_04_harvey_raid_treasury_1()
    {
        Goto("conv_04_harvey_raid_treasury_yes");
        yield return true;
    }

    public IEnumerator choice_04_harvey_raid_treasury_2()
    {
        Goto("conv_04_harvey_raid_treasury_no");
        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_treasury_yes_5()
    {
        // Accepting the job takes four steps: step 5 completes ASK_HARVEY_ABOUT_JOB, step 6 adds
        // BREAK_INTO_TREASURY, step 8 gives the treasury key, and step 9 refreshes the bubbles so
        // they reflect the new quest and item.
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.ASK_HARVEY_ABOUT_JOB);
        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_treasury_yes_6()
    {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.BREAK_INTO_TREASURY);
        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_treasury_yes_8()
    {
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.TREASURY_KEY);
        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_treasury_yes_9()
    {
        ObjectGameBubble.RefreshAll();
        yield return true;
    }

    public IEnumerator conv_04_harvey_raid_treasury_no_2()
    {
        // Goto comes before the refresh in the same step; the main Harvey menu step that it names
        // also refreshes the bubbles itself.
        Goto("conv_04_harveyA_choices");
        ObjectGameBubble.RefreshAll();

        yield return true;
    }

    public IEnumerator conv_04_harvey_treasury_hint_1()
    {
        // Hides the treasury hint with Off until the main Harvey menu is next rebuilt, in the same
        // way as the bronze idol hint.
        Off("choice_04_harveyA_4");
        yield return true;
    }

    public IEnumerator conv_04_harvey_treasury_hint_5()
    {
        GotoChoices();
        yield return true;
    }

    public IEnumerator conv_04_harvey_raided_treasury_2()
    {
        // Step 2 completes RETURN_TREASURY_TREASURE and step 3 removes the treasure from the
        // inventory. Step 4 changes nothing.
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_TREASURY_TREASURE);

        yield return true;
    }

    public IEnumerator conv_04_harvey_raided_treasury_3()
    {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.TREASURY_TREASURE);

        yield return true;
    }

    public IEnumerator conv_04_harvey_raided_treasury_4()
    {
        yield return true;
    }

    public IEnumerator conv_04_harvey_raided_treasury_10()
    {
        // The BEAGLE_BOY achievement is set only if SPRUCE_UP_APARTMENT is already complete when
        // this step runs. Otherwise this step does nothing, and nothing here retries it later.
        if (ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.SPRUCE_UP_APARTMENT))
        {
            ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.BEAGLE_BOY);
        }

        yield return true;
    }

    
    public IEnumerator conv_04_harvey_give_gems_3()
    {
        // If LOST_GEMS is not complete yet, variant A plays; once it is complete, variant B plays.
        // Both variants complete RETURN_GEMS_HARVEY and remove the sapphire.
        if (!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.LOST_GEMS))
            Goto("conv_04_harvey_give_gemsA");
        else
            Goto("conv_04_harvey_give_gemsB");

        yield return true;
    }

    public IEnumerator conv_04_harvey_give_gemsA_1()
    {
        // Variant A does all of its bookkeeping in one step: it completes both gem quests and
        // removes the sapphire before the animation starts.
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.LOST_GEMS);
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_GEMS_HARVEY);
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.SAPPHIRE);

        // yield return StartCoroutine holds this step until the treasure animation coroutine
        // finishes. The animation gets 800 and the player's current position, and the final yield
        // runs only after that.
        yield return StartCoroutine(ScriptMenuGame.instance.PlayTreasureAnimation(800, ManagerGame.instance.player.transform.position) );
        yield return true;
    }

    public IEnumerator conv_04_harvey_give_gemsB_1()
    {
        // Variant B spreads the same bookkeeping over steps 1 to 3, then runs the animation in
        // step 5 with 1200 instead of 800.
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_GEMS_HARVEY);
        yield return true;
    }

    public IEnumerator conv_04_harvey_give_gemsB_2()
    {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.LOST_GEMS);
        yield return true;
    }

    public IEnumerator conv_04_harvey_give_gemsB_3()
    {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.SAPPHIRE);

        yield return true;
    }

    public IEnumerator conv_04_harvey_give_gemsB_5()
    {
        // Waits for the nested animation coroutine to finish, as variant A does, before the step's
        // own yield.
        yield return StartCoroutine(ScriptMenuGame.instance.PlayTreasureAnimation(1200, ManagerGame.instance.player.transform.position));
        yield return true;
    }

    public IEnumerator conv_04_find_treasure_hack()
    {
        // Forwards straight to conv_04_find_treasure; the steps of that node only yield.
        Goto("conv_04_find_treasure");
        yield return true;
    }

    public IEnumerator conv_04_find_treasure_1()
    {
        yield return true;
    }

    public IEnumerator conv_04_find_treasure_2()
    {
        yield return true;
    }

    public IEnumerator conv_04_find_treasure_3()
    {
        yield return true;
    }

    public IEnumerator conv_04_find_treasure_4()
    {
        yield return true;
    }

    public IEnumerator conv_04_look_randomabuse()
    {
        // GotoRand gets the ten randomabuse node names; adding or removing a line means editing
        // this list.
        GotoRand(
        "conv_04_randomabuse01",
        "conv_04_randomabuse02",
        "conv_04_randomabuse03",
        "conv_04_randomabuse04",
        "conv_04_randomabuse05",
        "conv_04_randomabuse06",
        "conv_04_randomabuse07",
        "conv_04_randomabuse08",
        "conv_04_randomabuse09",
        "conv_04_randomabuse10"    );

        yield return true;
    }

    public IEnumerator conv_04_wardrobe_8()
    {
        // The wardrobe purchase runs in order: step 8 completes the main quest
        // BUY_WARDROBE_PAWN_SHOP, step 9 adds LOOK_IN_WARDROBE, step 10 takes the poem, step 11
        // buys the wardrobe, and step 12 refreshes the bubbles and plays the purchase sound.
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.BUY_WARDROBE_PAWN_SHOP);
        yield return true;
    }

    public IEnumerator conv_04_wardrobe_9()
    {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.LOOK_IN_WARDROBE);
        yield return true;
    }

    public IEnumerator conv_04_wardrobe_10()
    {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.HARVEY_POEM);

        yield return true;
    }

    public IEnumerator conv_04_wardrobe_11()
    {
        ScriptShopItems.BuyItem(ScriptShopItems.SHOP_ITEM.WARDROBE);
        yield return true;
    }

    public IEnumerator conv_04_wardrobe_12()
    {
        ObjectGameBubble.RefreshAll();
        // Uses PlaySFX, whereas the bebot steps above use PlayAudio.
        ScriptMain.instance.managerAudio.PlaySFX("sfx_shop_purchase");
        yield return true;
    }

    public IEnumerator conv_05_rena_A_3()
    {
        // Intro A hands over to intro B, and intros B, C and D all end at the Rena menu.
        Goto("conv_05_rena_B");
        yield return true;
    }

    public IEnumerator conv_05_rena_B_4()
    {
        Goto("conv_05_rena_choicesA");
        yield return true;
    }

    public IEnumerator conv_05_rena_C_2()
    {
        Goto("conv_05_rena_choicesA");
        yield return true;
    }

    public IEnumerator conv_05_rena_D_1()
    {
        // Enables the A_08 option before jumping to the menu, and the menu step's own checks then
        // add the rest.
        On("choice_05_rena_A_08");
        yield return true;
    }

    public IEnumerator conv_05_rena_D_2()
    {
        Goto("conv_05_rena_choicesA");
        yield return true;
    }

    public IEnumerator conv_05_rena_choicesA()
    {
        // Clears the menu and then offers three options on every visit: A_01, A_20 and A_10.
        ClearChoices();
        On("choice_05_rena_A_01", "choice_05_rena_A_20", "choice_05_rena_A_10");

        // These checks read a choice's state through Get and compare it with "OFF". Each one
        // offers a later option only after an earlier one reads "OFF", giving the chains A_01
        // before A_02, A_04 before A_03, A_03 before A_05, A_05 before A_06, and A_07 before A_08.
        // The branches that handle those earlier options call OffForever on them.
        if (Get("choice_05_rena_A_01") == "OFF")
            On("choice_05_rena_A_02");

        if (Get("choice_05_rena_A_03") == "OFF")
            On("choice_05_rena_A_05");

        if (Get("choice_05_rena_A_04") == "OFF")
            On("choice_05_rena_A_03");

        if (Get("choice_05_rena_A_05") == "OFF")
            On("choice_05_rena_A_06");

        if(Get("choice_05_rena_A_07") == "OFF")
            On("choice_05_rena_A_08");

        // While RETURN_LOST_WATCH is active, this offers the watch return option (A_04) and
        // retires A_02 for good. This runs after the A_02 check above, so both calls reach A_02 in
        // the same rebuild.
        if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_WATCH))
        {
            On("choice_05_rena_A_04");
            OffForever("choice_05_rena_A_02");
        }

        // While RETURN_GYPSY_BOOK is active, this offers the book return option (A_07) and retires
        // A_06 for good, in the same way as the watch block.
        if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_GYPSY_BOOK))
        {
            On("choice_05_rena_A_07");
            OffForever("choice_05_rena_A_06");
        }

        GotoChoices();

        // The refresh happens after GotoChoices in this step, the reverse of the order in the main
        // Harvey menu.
        ObjectGameBubble.RefreshAll();

        yield return true;
    }

    /// <summary>
    /// The choice handlers map one-to-one onto conv_05_rena_A nodes, except A_20, which goes to A9,
    /// and A_11, which only yields.
    /// </summary>
    public IEnumerator choice_05_rena_A_01()
    {
        Goto("conv_05_rena_A1");
        yield return true;
    }

    public IEnumerator choice_05_rena_A_02()
    {
        Goto("conv_05_rena_A2");
        yield return true;
    }

    public IEnumerator choice_05_rena_A_03()
    {
        Goto("conv_05_rena_A3");
        yield return true;
    }

    public IEnumerator choice_05_rena_A_04()
    {
        Goto("conv_05_rena_A4");
        yield return true;
    }

    public IEnumerator choice_05_rena_A_05()
    {
        Goto("conv_05_rena_A5");
        yield return true;
    }

    public IEnumerator choice_05_rena_A_06()
    {
        Goto("conv_05_rena_A6");
        yield return true;
    }

    public IEnumerator choice_05_rena_A_07()
    {
        Goto("conv_05_rena_A7");
        yield return true;
    }

    public IEnumerator choice_05_rena_A_08()
    {
        Goto("conv_05_rena_A8");
        yield return true;
    }

    public IEnumerator choice_05_rena_A_10()
    {
        Goto("conv_05_rena_A10");
        yield return true;
    }

    public IEnumerator choice_05_rena_A_11()
    {
        yield return true;
    }

    public IEnumerator choice_05_rena_A_20()
    {
        Goto("conv_05_rena_A9");

        yield return true;
    }

    public IEnumerator conv_05_rena_A1_2()
    {
        // Asking about the watch adds FIND_GYPSY_LOST_WATCH and retires A_01. The next rebuild of
        // the menu then offers A_02 through the OFF check.
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_GYPSY_LOST_WATCH);
        yield return true;
    }

    public IEnumerator conv_05_rena_A1_3()
    {
        OffForever("choice_05_rena_A_01");
        yield return true;
    }

    public IEnumerator conv_05_rena_A1_4()
    {
        // Goes back through the menu step rather than GotoChoices, so the OFF checks run again
        // straight away.
        Goto("conv_05_rena_choicesA");
        yield return true;
    }

    public IEnumerator conv_05_rena_A2_4()
    {
        GotoChoices();
        yield return true;
    }

    public IEnumerator conv_05_rena_A3_4()
    {
        // Enables A_05 directly because A3_6 returns with GotoChoices and does not rebuild the
        // menu; without this, A_05 would appear only after the next rebuild.
        On("choice_05_rena_A_05");

        yield return true;
    }

    public IEnumerator conv_05_rena_A3_5()
    {
        OffForever("choice_05_rena_A_03");

        yield return true;
    }

    public IEnumerator conv_05_rena_A3_6()
    {
        GotoChoices();

        yield return true;
    }

    public IEnumerator conv_05_rena_A4_1()
    {
        // Returning the watch enables A_03 directly, removes the watch and completes
        // RETURN_LOST_WATCH. A4_3 returns with GotoChoices, so A_03 would not appear until the
        // next rebuild without this On.
        On("choice_05_rena_A_03");
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.POCKET_WATCH);
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_WATCH);
        yield return true;
    }

    public IEnumerator conv_05_rena_A4_2()
    {
        OffForever("choice_05_rena_A_04");

        yield return true;
    }

    public IEnumerator conv_05_rena_A4_3()
    {
        ObjectGameBubble.RefreshAll();
        GotoChoices();

        yield return true;
    }

    public IEnumerator conv_05_rena_A5_2()
    {
        // Adds HAVE_FORTUNE_READ, and the next step retires A_05, which opens A_06 on the next
        // rebuild.
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.HAVE_FORTUNE_READ);
        yield return true;
    }

    public IEnumerator conv_05_rena_A5_3()
    {
        OffForever("choice_05_rena_A_05");

        yield return true;
    }

    public IEnumerator conv_05_rena_A5_4()
    {
        ObjectGameBubble.RefreshAll();
        // Rebuilds through the menu step, so the A_05 to A_06 chain takes effect straight away.
        Goto("conv_05_rena_choicesA");
        yield return true;
    }

    public IEnumerator conv_05_rena_A6_3()
    {
        GotoChoices();
        yield return true;
    }

    public IEnumerator conv_05_rena_A7_1()
    {
        // Returning the book enables A_08 directly, removes the book, completes RETURN_GYPSY_BOOK
        // and stores "1" in 05_RenaName.
        On("choice_05_rena_A_08");
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.FORTUNE_TELLER_BOOK);
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_GYPSY_BOOK);
        Set("05_RenaName", "1");
        yield return true;
    }

    public IEnumerator conv_05_rena_A7_2()
    {
        // Retires the book option and also the A_10 random pickup option.
        OffForever("choice_05_rena_A_07");
        OffForever("choice_05_rena_A_10");
        yield return true;
    }

    public IEnumerator conv_05_rena_A7_3()
    {
        ObjectGameBubble.RefreshAll();
        GotoChoices();
        yield return true;
    }

    public IEnumerator conv_05_rena_A8_3()
    {
        // Reads the hints in a fixed order and takes the first one whose flag is still "0". For
        // example, if streets1 reads anything else and park reads "0", B2 plays; B7 plays only
        // when none of the six flags reads "0".
        if (Get("BREAK_OBJECT_streets1_secretwall") == "0")
            Goto("conv_05_rena_B1");
        else if (Get("BREAK_OBJECT_park_secretwall") == "0")
            Goto("conv_05_rena_B2");
        else if (Get("BREAK_OBJECT_library_secretwall") == "0")
            Goto("conv_05_rena_B3");
        else if (Get("VaultItem4_LOOTED") == "0")
            Goto("conv_05_rena_B4");
        else if (Get("BREAK_OBJECT_streets2_secretwall") == "0")
            Goto("conv_05_rena_B5");
        else if (Get("BREAK_OBJECT_mansion_secretwall") == "0")
            Goto("conv_05_rena_B6");
        else
            Goto("conv_05_rena_B7");

        yield return true;
    }

    public IEnumerator conv_05_rena_A10()
    {
        // GotoRand gets eight pickup node names. Each pickup ends with GotoChoices (step 3 for 05,
        // step 2 for the rest), so the menu comes back without being rebuilt.
        GotoRand(
        "conv_05_renapickup_01",
        "conv_05_renapickup_02",
        "conv_05_renapickup_03",
        "conv_05_renapickup_04",
        "conv_05_renapickup_05",
        "conv_05_renapickup_06",
        "conv_05_renapickup_07",
        "conv_05_renapickup_08");

        yield return true;
    }

    public IEnumerator conv_05_renapickup_01_2()
    {
        GotoChoices();
        yield return true;
    }

    public IEnumerator conv_05_renapickup_02_2()
    {
        GotoChoices(); 
        yield return true;
    }

    public IEnumerator conv_05_renapickup_03_2()
    {
        GotoChoices(); 
        yield return true;
    }

    public IEnumerator conv_05_renapickup_04_2()
    {
        GotoChoices(); 
        yield return true;
    }

    public IEnumerator conv_05_renapickup_05_3()
    {
        GotoChoices(); 
        yield return true;
    }

    public IEnumerator conv_05_renapickup_06_2()
    {
        GotoChoices(); 
        yield return true;
    }

    public IEnumerator conv_05_renapickup_07_2()
    {
        GotoChoices(); 
        yield return true;
    }

    public IEnumerator conv_05_renapickup_08_2()
    {
        GotoChoices(); 
        yield return true;
    }

    
}
