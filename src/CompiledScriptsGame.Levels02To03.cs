/*
 * Scripted dialogue steps for conversation nodes in levels 01 to 03, written as Unity coroutines
 * that apply one step's side effects and then yield true once. Most steps change game state
 * through static helpers: quests, inventory items, evidence, comics, audio and menus. Other steps
 * branch by passing a node name as a string to Goto. The string must match the target node
 * exactly, and some of these names are built or read at run time. The steps share state through
 * string variables read with Get and written with Set, such as RubySeenWolf, PostGame and the
 * stored postbox target. Many steps have no effect and only yield, and each ends with a single
 * yield return true.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public partial class CompiledScriptsGame : CompiledScriptsBase {
    /// <summary>
    /// Settles the first extra-evidence errand: the optional quest is marked complete, then the
    /// pirated disc is taken from the inventory. Steps F2_1 to F5_1 repeat this pattern, each with
    /// its own quest and item.
    /// </summary>
    public IEnumerator conv_02_judy_F1_1() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_1);
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.PIRATED_DISC);
        yield return true;
    }
    /// <summary>
    /// Reward step for the first evidence item. It plays the success sound and sets comic 07 to
    /// page 0. It then waits on the nested treasure animation, because yield return StartCoroutine
    /// suspends this step until that coroutine ends. Only after that does it call OffForever on
    /// this item's choice and jump to the shared F8 node. Steps F2_4, F3_2, F4_4 and F5_4 are the
    /// same except for comic pages 1 to 4 and choice suffixes 2 to 5. Every one passes 350 and the
    /// player's current position to the animation.
    /// </summary>
    public IEnumerator conv_02_judy_F1_3() {
        ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_success");
        ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07,0);
        yield return StartCoroutine(ScriptMenuGame.instance.PlayTreasureAnimation(350,ManagerGame.instance.player.transform.position));
        OffForever("choice_02_judy_F_1");
        Goto("conv_02_judy_F8");
        yield return true;
    }
    /// <summary>
    /// Second evidence errand: marks RETURN_EXTRA_EVIDENCE_2 complete and removes the receipt.
    /// </summary>
    public IEnumerator conv_02_judy_F2_1() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_2);
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.RECEIPT);
        yield return true;
    }
    /// <summary>
    /// Yields once with no side effect, so the dialogue line runs without changing state.
    /// </summary>
    public IEnumerator conv_02_judy_F2_3() {
        yield return true;
    }
    /// <summary>
    /// Reward for the second item: comic 07 page 1, then the choice_02_judy_F_2 choice is handled
    /// and control goes to F8 once the animation has finished.
    /// </summary>
    public IEnumerator conv_02_judy_F2_4() {
        ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_success");
        ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07,1);
        yield return StartCoroutine(ScriptMenuGame.instance.PlayTreasureAnimation(350,ManagerGame.instance.player.transform.position));
        OffForever("choice_02_judy_F_2");
        Goto("conv_02_judy_F8");
        yield return true;
    }
    /// <summary>
    /// Third evidence errand: completes RETURN_EXTRA_EVIDENCE_3 and removes the horrifying photo.
    /// </summary>
    public IEnumerator conv_02_judy_F3_1() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_3);
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.HORRIFYING_PHOTO);
        yield return true;
    }
    /// <summary>
    /// Reward for the third item, using comic page 2 and choice suffix 3. It is numbered _2 rather
    /// than _4 like its neighbours, but the effects and their order are the same.
    /// </summary>
    public IEnumerator conv_02_judy_F3_2() {
        ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_success");
        ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07,2);
        yield return StartCoroutine(ScriptMenuGame.instance.PlayTreasureAnimation(350,ManagerGame.instance.player.transform.position));
        OffForever("choice_02_judy_F_3");
        Goto("conv_02_judy_F8");
        yield return true;
    }
    /// <summary>
    /// Fourth evidence errand: completes RETURN_EXTRA_EVIDENCE_4 and removes the guild card.
    /// </summary>
    public IEnumerator conv_02_judy_F4_1() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_4);
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.ASSASSINS_GUILD_CARD);
        yield return true;
    }
    /// <summary>
    /// Reward for the fourth item, using comic page 3 and choice suffix 4.
    /// </summary>
    public IEnumerator conv_02_judy_F4_4() {
        ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_success");
        ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07,3);
        yield return StartCoroutine(ScriptMenuGame.instance.PlayTreasureAnimation(350,ManagerGame.instance.player.transform.position));
        OffForever("choice_02_judy_F_4");
        Goto("conv_02_judy_F8");
        yield return true;
    }
    /// <summary>
    /// Fifth evidence errand: completes RETURN_EXTRA_EVIDENCE_5 and removes the shredded letter.
    /// </summary>
    public IEnumerator conv_02_judy_F5_1() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_5);
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.SHREDDED_LETTER);
        yield return true;
    }
    public IEnumerator conv_02_judy_F5_3() {
        yield return true;
    }
    /// <summary>
    /// Reward for the fifth item, using comic page 4 and choice suffix 5. Like the other rewards,
    /// it hands control to F8, where the completed count is checked.
    /// </summary>
    public IEnumerator conv_02_judy_F5_4() {
        ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_success");
        ScriptComic.SetComic(ScriptComic.COMIC.COMIC_07,4);
        yield return StartCoroutine(ScriptMenuGame.instance.PlayTreasureAnimation(350,ManagerGame.instance.player.transform.position));
        OffForever("choice_02_judy_F_5");
        Goto("conv_02_judy_F8");
        yield return true;
    }
    /// <summary>
    /// F6 and F7 both end by returning to the choicesE menu and change no state first.
    /// </summary>
    public IEnumerator conv_02_judy_F6_2() {
        Goto("conv_02_judy_choicesE");
        yield return true;
    }
    public IEnumerator conv_02_judy_F7_2() {
        Goto("conv_02_judy_choicesE");
        yield return true;
    }
    /// <summary>
    /// Every reward step meets here. The step counts the completed Judy extra-evidence quests and
    /// branches on exactly 5. For example, a count of 5 goes to F11; a count of 3 goes to F12. Any
    /// count other than 5, including one above 5, takes the F12 path.
    /// </summary>
    public IEnumerator conv_02_judy_F8_1() {
        int evidenceQuestsComplete = ScriptQuestlog.GetNumJudyExtraEvidenceQuestsComplete();
        if (evidenceQuestsComplete == 5) {
            Goto("conv_02_judy_F11");
        }
        else {
            Goto("conv_02_judy_F12");
        }
        yield return true;
    }
    /// <summary>
    /// F11 is the path for having all five items; its state change comes at step 4.
    /// </summary>
    public IEnumerator conv_02_judy_F11_1() {
        yield return true;
    }
    public IEnumerator conv_02_judy_F11_2() {
        yield return true;
    }
    public IEnumerator conv_02_judy_F11_3() {
        yield return true;
    }
    public IEnumerator conv_02_judy_F11_4() {
        // The umbrella FIND_EXTRA_EVIDENCE quest is completed here. It is reached only through
        // F8's count of 5, so it follows all five individual completions.
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE);
        yield return true;
    }
    public IEnumerator conv_02_judy_F11_5() {
        yield return true;
    }
    public IEnumerator conv_02_judy_F11_6() {
        yield return true;
    }
    public IEnumerator conv_02_judy_F11_7() {
        // Closes the all-evidence path by returning to the choicesE menu.
        Goto("conv_02_judy_choicesE");
        yield return true;
    }
    /// <summary>
    /// Path for a partial collection. ObjectGameBubble.RefreshAll runs before the jump to choicesF,
    /// so any bubbles are refreshed against the quest and inventory changes the reward step just
    /// made.
    /// </summary>
    public IEnumerator conv_02_judy_F12_1() {
        ObjectGameBubble.RefreshAll();
        Goto("conv_02_judy_choicesF");
        yield return true;
    }
    /// <summary>
    /// Turns the player to face right at the start of the opened-gate node.
    /// </summary>
    public IEnumerator conv_02_judy_opened_gate_1() {
        ManagerGame.instance.player.FaceDirection(DIRECTION.RIGHT);
        yield return true;
    }
    /// <summary>
    /// Ends the errand-boy exchange: completes the ERRAND_BOY optional quest, then removes the
    /// sealed envelope.
    /// </summary>
    public IEnumerator conv_02_judy_errand_boy_5() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.ERRAND_BOY);
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.SEALED_ENVELOPE);
        yield return true;
    }
    public IEnumerator conv_02_judy_censusA_6() {
        yield return true;
    }
    /// <summary>
    /// Chooses the menu after the census talk. choicesC is taken only when PostGame is the string
    /// "0" and SEARCH_EVIDENCE_JUDY is not complete; every other case goes to choicesE. For
    /// example, PostGame "0" with the quest done goes to choicesE, and so does PostGame "1" with
    /// the quest open. The test is a string comparison, so any value other than exactly "0" counts
    /// as post-game here.
    /// </summary>
    public IEnumerator conv_02_judy_censusB_3() {
        if ((Get("PostGame") == "0")&&(!(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY)))) {
            Goto("conv_02_judy_choicesC");
        }
        else {
            Goto("conv_02_judy_choicesE");
        }
        yield return true;
    }
    /// <summary>
    /// Jumps to whatever node name is stored in conv_02_look_postbox_next. The step only works if
    /// that variable was set to a valid node name before this runs.
    /// </summary>
    public IEnumerator conv_02_look_postbox() {
        Goto(Get("conv_02_look_postbox_next"));
        yield return true;
    }
    /// <summary>
    /// Walkie-talkie exchange: step 1 plays the hint-use audio, step 2 shakes the dialog with the
    /// three given float arguments, and step 6 plays static.
    /// </summary>
    public IEnumerator conv_01_strump_1() {
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
        yield return true;
    }
    public IEnumerator conv_01_strump_2() {
        ScriptMenuGame.instance.DialogShake(0.25f,0.15f,0.15f);
        yield return true;
    }
    public IEnumerator conv_01_strump_6() {
        ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
        yield return true;
    }
    /// <summary>
    /// Chooses between the two record-player nodes. A result of 0 from GetAvailableRecords goes to
    /// playrecordB; any other value, such as 3, goes to playrecordA, which later opens the
    /// record-player menu.
    /// </summary>
    public IEnumerator conv_03_03_playrecord_1() {
        if (ScriptShopItems.GetAvailableRecords() == 0) {
            Goto("conv_03_03_playrecordB");
        }
        else {
            Goto("conv_03_03_playrecordA");
        }
        yield return true;
    }
    public IEnumerator conv_03_03_playrecordA_1() {
        yield return true;
    }
    /// <summary>
    /// Opens the record-player menu on the second line of the playrecordA node. The other lines of
    /// that node have no effect.
    /// </summary>
    public IEnumerator conv_03_03_playrecordA_2() {
        ScriptMenuGame.instance.ShowMenuRecordPlayer();
        yield return true;
    }
    public IEnumerator conv_03_03_playrecordA_3() {
        yield return true;
    }
    public IEnumerator conv_03_03_playrecordA_4() {
        yield return true;
    }
    public IEnumerator conv_03_03_playrecordB_1() {
        yield return true;
    }
    /// <summary>
    /// The stop-record node has no effect beyond yielding.
    /// </summary>
    public IEnumerator conv_03_03_stoprecord() {
        yield return true;
    }
    public IEnumerator conv_03_03_playsid_1() {
        yield return true;
    }
    /// <summary>
    /// Opens the SID-player menu on the second line of playsid, mirroring the record player's
    /// second step.
    /// </summary>
    public IEnumerator conv_03_03_playsid_2() {
        ScriptMenuGame.instance.ShowMenuSidPlayer();
        yield return true;
    }
    public IEnumerator conv_03_03_playsid_3() {
        yield return true;
    }
    public IEnumerator conv_03_03_playsid_4() {
        yield return true;
    }
    public IEnumerator conv_03_03_stopsid() {
        yield return true;
    }
    /// <summary>
    /// The eleven shop-record nodes and the three shop-SID nodes that follow carry no side effects.
    /// Each one yields once.
    /// </summary>
    public IEnumerator conv_03_03_play_shop_record_01() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_02() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_03() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_04() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_05() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_06() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_07() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_08() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_09() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_10() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_record_11() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_sid_04() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_sid_05() {
        yield return true;
    }
    public IEnumerator conv_03_03_play_shop_sid_06() {
        yield return true;
    }
    /// <summary>
    /// Every line of the head-home node yields without any effect.
    /// </summary>
    public IEnumerator conv_03_head_home_1() {
        yield return true;
    }
    public IEnumerator conv_03_head_home_2() {
        yield return true;
    }
    public IEnumerator conv_03_head_home_3() {
        yield return true;
    }
    public IEnumerator conv_03_head_home_4() {
        yield return true;
    }
    public IEnumerator conv_03_head_home_5() {
        yield return true;
    }
    public IEnumerator conv_03_head_home_6() {
        yield return true;
    }
    public IEnumerator conv_03_head_home_7() {
        yield return true;
    }
    /// <summary>
    /// Ruby's A and B nodes have no state changes; the trades start with the C node.
    /// </summary>
    public IEnumerator conv_03_rubyA_1() {
        yield return true;
    }
    public IEnumerator conv_03_rubyA_2() {
        yield return true;
    }
    public IEnumerator conv_03_rubyA_3() {
        yield return true;
    }
    public IEnumerator conv_03_rubyA_4() {
        yield return true;
    }
    public IEnumerator conv_03_rubyB_1() {
        yield return true;
    }
    public IEnumerator conv_03_rubyB_2() {
        yield return true;
    }
    public IEnumerator conv_03_rubyB_3() {
        yield return true;
    }
    public IEnumerator conv_03_rubyB_4() {
        yield return true;
    }
    public IEnumerator conv_03_rubyB_5() {
        yield return true;
    }
    public IEnumerator conv_03_rubyB_6() {
        yield return true;
    }
    public IEnumerator conv_03_rubyB_7() {
        yield return true;
    }
    /// <summary>
    /// Ruby's flower trade is spread over steps 1 to 4. WAXING_LYRICAL is completed and
    /// CHEERFUL_FLOWERS added first. Then the crayon is removed and the daffodil added, each in its
    /// own step, so every change runs on its own dialogue line.
    /// </summary>
    public IEnumerator conv_03_rubyC_1() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.WAXING_LYRICAL);
        yield return true;
    }
    public IEnumerator conv_03_rubyC_2() {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.CHEERFUL_FLOWERS);
        yield return true;
    }
    public IEnumerator conv_03_rubyC_3() {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.CRAYON);
        yield return true;
    }
    public IEnumerator conv_03_rubyC_4() {
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.DAFFODIL);
        yield return true;
    }
    public IEnumerator conv_03_rubyC_5() {
        yield return true;
    }
    public IEnumerator conv_03_rubyD_1() {
        yield return true;
    }
    /// <summary>
    /// Ruby's D node adds the library-book quest, and on the next step adds the second children's
    /// book.
    /// </summary>
    public IEnumerator conv_03_rubyD_2() {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RUBYS_LIBRARY_BOOK);
        yield return true;
    }
    public IEnumerator conv_03_rubyD_3() {
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.CHILDRENS_BOOK_2);
        yield return true;
    }
    public IEnumerator conv_03_rubyD_4() {
        yield return true;
    }
    public IEnumerator conv_03_rubyE_1() {
        yield return true;
    }
    public IEnumerator conv_03_rubyE_2() {
        yield return true;
    }
    public IEnumerator conv_03_rubyE_3() {
        yield return true;
    }
    public IEnumerator conv_03_rubyE_4() {
        yield return true;
    }
    public IEnumerator conv_03_rubyE_5() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_1() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_2() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_3() {
        yield return true;
    }
    /// <summary>
    /// Adds the lost-doll quest on the fourth line of the doll conversation.
    /// </summary>
    public IEnumerator conv_03_ruby_doll_4() {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.LITTLE_DOLL_LOST);
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_5() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_hint_1() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_hint_2() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_hint_3() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_hint_4() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_found_1() {
        yield return true;
    }
    /// <summary>
    /// Doll return across three steps: the plush toy is removed, then RETURN_LOST_DOLL is
    /// completed, then the RUBY_MACGUFFIN evidence is set.
    /// </summary>
    public IEnumerator conv_03_ruby_doll_found_2() {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.PLUSH_TOY);
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_found_3() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_DOLL);
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_found_4() {
        ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.RUBY_MACGUFFIN);
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_found_5() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_found_6() {
        yield return true;
    }
    public IEnumerator conv_03_ruby_doll_found_7() {
        yield return true;
    }
    /// <summary>
    /// Writes "1" to RubySeenWolf. The fridge checks below take their A path only when the value is
    /// "2", so this value alone sends them to B.
    /// </summary>
    public IEnumerator conv_03_rubyA_w_1() {
        Set("RubySeenWolf","1");
        yield return true;
    }
    public IEnumerator conv_03_rubyA_w_2() {
        yield return true;
    }
    public IEnumerator conv_03_rubyA_w_3() {
        yield return true;
    }
    public IEnumerator conv_03_rubyA_w_4() {
        yield return true;
    }
    public IEnumerator conv_03_rubyA_w_5() {
        yield return true;
    }
    public IEnumerator conv_03_rubyA_w_6() {
        yield return true;
    }
    public IEnumerator conv_03_rubyA_w_7() {
        yield return true;
    }
    public IEnumerator conv_03_rubyB_w_1() {
        yield return true;
    }
    public IEnumerator conv_03_rubyB_w_2() {
        yield return true;
    }
    public IEnumerator conv_03_rubyC_w_1() {
        yield return true;
    }
    public IEnumerator conv_03_rubyC_w_2() {
        yield return true;
    }
    public IEnumerator conv_03_rubyC_w_3() {
        yield return true;
    }
    public IEnumerator conv_03_rubyC_w_4() {
        yield return true;
    }
    public IEnumerator conv_03_rubyC_w_5() {
        yield return true;
    }
    /// <summary>
    /// Grandma's A and B nodes have no state changes.
    /// </summary>
    public IEnumerator conv_03_granA_1() {
        yield return true;
    }
    public IEnumerator conv_03_granA_2() {
        yield return true;
    }
    public IEnumerator conv_03_granB_1() {
        yield return true;
    }
    public IEnumerator conv_03_granB_2() {
        yield return true;
    }
    public IEnumerator conv_03_granB_3() {
        yield return true;
    }
    public IEnumerator conv_03_granB_4() {
        yield return true;
    }
    public IEnumerator conv_03_granB_5() {
        yield return true;
    }
    public IEnumerator conv_03_granB_6() {
        yield return true;
    }
    public IEnumerator conv_03_granC_1() {
        yield return true;
    }
    /// <summary>
    /// Grandma's apple trade over steps 2 to 5: AN_APPLE_A_DAY is completed, RUG_UP is added, the
    /// apple is removed and the scarf added.
    /// </summary>
    public IEnumerator conv_03_granC_2() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.AN_APPLE_A_DAY);
        yield return true;
    }
    public IEnumerator conv_03_granC_3() {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RUG_UP);
        yield return true;
    }
    public IEnumerator conv_03_granC_4() {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.APPLE);
        yield return true;
    }
    public IEnumerator conv_03_granC_5() {
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.SCARF);
        yield return true;
    }
    public IEnumerator conv_03_granC_6() {
        yield return true;
    }
    public IEnumerator conv_03_granC_7() {
        yield return true;
    }
    public IEnumerator conv_03_granC_8() {
        yield return true;
    }
    public IEnumerator conv_03_granD_1() {
        yield return true;
    }
    /// <summary>
    /// Grandma's D node adds the GRANDMAS_GIFTS quest, and on the next step the mittens.
    /// </summary>
    public IEnumerator conv_03_granD_2() {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.GRANDMAS_GIFTS);
        yield return true;
    }
    public IEnumerator conv_03_granD_3() {
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.MITTENS);
        yield return true;
    }
    public IEnumerator conv_03_granD_4() {
        yield return true;
    }
    public IEnumerator conv_03_granD_5() {
        yield return true;
    }
    public IEnumerator conv_03_granD_6() {
        yield return true;
    }
    public IEnumerator conv_03_granE_1() {
        yield return true;
    }
    public IEnumerator conv_03_granE_2() {
        yield return true;
    }
    public IEnumerator conv_03_granE_3() {
        yield return true;
    }
    /// <summary>
    /// Adds the eviction notice and the APARTMENT_DEMOLITION quest within one step, so both appear
    /// on the same dialogue line.
    /// </summary>
    public IEnumerator conv_03_granE_4() {
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.EVICTION_NOTICE);
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION);
        yield return true;
    }
    public IEnumerator conv_03_granE_5() {
        yield return true;
    }
    public IEnumerator conv_03_granE_6() {
        yield return true;
    }
    /// <summary>
    /// Opens three optional quests at once on the first line of the F node.
    /// </summary>
    public IEnumerator conv_03_granF_1() {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.SEE_HARVEY_AGAIN);
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.VISIT_GRIM);
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.SUDDEN_ILLNESS);
        yield return true;
    }
    public IEnumerator conv_03_granF_2() {
        yield return true;
    }
    public IEnumerator conv_03_granF_3() {
        yield return true;
    }
    public IEnumerator conv_03_granF_4() {
        yield return true;
    }
    public IEnumerator conv_03_granF_5() {
        yield return true;
    }
    public IEnumerator conv_03_granF_6() {
        yield return true;
    }
    public IEnumerator conv_03_granF_7() {
        yield return true;
    }
    public IEnumerator conv_03_granG_1() {
        yield return true;
    }
    public IEnumerator conv_03_granG_2() {
        yield return true;
    }
    public IEnumerator conv_03_granG_3() {
        yield return true;
    }
    public IEnumerator conv_03_granH_1() {
        yield return true;
    }
    public IEnumerator conv_03_granH_2() {
        yield return true;
    }
    public IEnumerator conv_03_granH_3() {
        yield return true;
    }
    public IEnumerator conv_03_granH_4() {
        yield return true;
    }
    public IEnumerator conv_03_granI_1() {
        yield return true;
    }
    /// <summary>
    /// Medicine return: GRANDMA_MACGUFFIN evidence is set, then RETURN_CURE is completed, then the
    /// medicine is removed, each on its own line.
    /// </summary>
    public IEnumerator conv_03_granI_2() {
        ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.GRANDMA_MACGUFFIN);
        yield return true;
    }
    public IEnumerator conv_03_granI_3() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_CURE);
        yield return true;
    }
    public IEnumerator conv_03_granI_4() {
        ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.MEDICINE);
        yield return true;
    }
    /// <summary>
    /// The census nodes for Grandma yield without effects.
    /// </summary>
    public IEnumerator conv_03_gran_censusA_1() {
        yield return true;
    }
    public IEnumerator conv_03_gran_censusA_2() {
        yield return true;
    }
    public IEnumerator conv_03_gran_censusA_3() {
        yield return true;
    }
    public IEnumerator conv_03_gran_censusA_4() {
        yield return true;
    }
    public IEnumerator conv_03_gran_censusA_5() {
        yield return true;
    }
    public IEnumerator conv_03_gran_censusB_1() {
        yield return true;
    }
    public IEnumerator conv_03_gran_censusB_2() {
        yield return true;
    }
    public IEnumerator conv_03_gran_censusB_3() {
        yield return true;
    }
    public IEnumerator conv_03_wardrobebook_1() {
        yield return true;
    }
    public IEnumerator conv_03_wardrobebook_2() {
        yield return true;
    }
    /// <summary>
    /// The wardrobe book's chain of steps. Step 3 adds the memoirs. Steps 4 to 6 complete three
    /// main quests in turn. Step 7 adds STOP_WOLF_ALPHONSE, so the new main quest appears after the
    /// earlier ones are closed.
    /// </summary>
    public IEnumerator conv_03_wardrobebook_3() {
        ScriptInventory.AddInventory(ScriptInventory.INVENTORY.RAFF_MEMOIRS);
        yield return true;
    }
    public IEnumerator conv_03_wardrobebook_4() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RECOVER_RAFF_MEMOIRS);
        yield return true;
    }
    public IEnumerator conv_03_wardrobebook_5() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.CURE_WOLF_ALPHONSE);
        yield return true;
    }
    public IEnumerator conv_03_wardrobebook_6() {
        ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.LOOK_IN_WARDROBE);
        yield return true;
    }
    public IEnumerator conv_03_wardrobebook_7() {
        ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.STOP_WOLF_ALPHONSE);
        yield return true;
    }
    public IEnumerator conv_03_granA_w_1() {
        yield return true;
    }
    public IEnumerator conv_03_granA_w_2() {
        yield return true;
    }
    /// <summary>
    /// The look-around nodes for the dining table, stove, TV and sink have no effects.
    /// </summary>
    public IEnumerator conv_03_look_diningtable_w() {
        yield return true;
    }
    public IEnumerator conv_03_look_stove() {
        yield return true;
    }
    public IEnumerator conv_03_look_stove_w() {
        yield return true;
    }
    public IEnumerator conv_03_look_tv() {
        yield return true;
    }
    public IEnumerator conv_03_look_tv_w() {
        yield return true;
    }
    public IEnumerator conv_03_look_kitchensink_1() {
        yield return true;
    }
    public IEnumerator conv_03_look_kitchensink_2() {
        yield return true;
    }
    public IEnumerator conv_03_look_kitchensink_w() {
        yield return true;
    }
    /// <summary>
    /// Branches on RubySeenWolf. Only the string "2" leads to fridgeA; "1", as written by
    /// rubyA_w_1, or any other value leads to fridgeB.
    /// </summary>
    public IEnumerator conv_03_look_fridge() {
        if (Get("RubySeenWolf") == "2") {
            Goto("conv_03_look_fridgeA");
        }
        else {
            Goto("conv_03_look_fridgeB");
        }
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_1() {
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_2() {
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_3() {
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_4() {
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_5() {
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_6() {
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeB_1() {
        yield return true;
    }
    /// <summary>
    /// Wolf-form version of the fridge check, using the same "2" test to choose between the two _w
    /// nodes.
    /// </summary>
    public IEnumerator conv_03_look_fridge_w() {
        if (Get("RubySeenWolf") == "2") {
            Goto("conv_03_look_fridgeA_w");
        }
        else {
            Goto("conv_03_look_fridgeB_w");
        }
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_w_1() {
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_w_2() {
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_w_3() {
        yield return true;
    }
    public IEnumerator conv_03_look_fridgeA_w_4() {
        yield return true;
    }
    public IEnumerator conv_03_look_books() {
        yield return true;
    }
    public IEnumerator conv_03_get_books() {
        yield return true;
    }
    /// <summary>
    /// Picks a random bebot line. UnityEngine.Random.Range with int arguments excludes the upper
    /// bound, so it returns 1 to 7. For example, a result of 3 jumps to "conv_03_look_bebot3".
    /// </summary>
    public IEnumerator conv_03_look_bebot() {
        Goto("conv_03_look_bebot"+UnityEngine.Random.Range(1,8));
        yield return true;
    }
    /// <summary>
    /// Wolf-form version of the same draw, also over 1 to 7 and into the same bebot node names.
    /// </summary>
    public IEnumerator conv_03_look_bebot_w() {
        Goto("conv_03_look_bebot"+UnityEngine.Random.Range(1,8));
        yield return true;
    }
    /// <summary>
    /// Stops the listed bebot sounds, then starts sound 1, so this clip does not play over one of
    /// them left running from an earlier look.
    /// </summary>
    public IEnumerator conv_03_look_bebot1_1() {
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound2");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound8");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_secret");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound5");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound6");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound7");
        ScriptMain.instance.managerAudio.PlayAudio("sfx_bebot_sound1");
        yield return true;
    }
    public IEnumerator conv_03_look_bebot1_2() {
        yield return true;
    }
    /// <summary>
    /// Same as bebot1_1, except it stops sound 1 instead of sound 2 before playing sound 2.
    /// </summary>
    public IEnumerator conv_03_look_bebot2_1() {
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound1");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound8");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_secret");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound5");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound6");
        ScriptMain.instance.managerAudio.StopSFX("sfx_bebot_sound7");
        ScriptMain.instance.managerAudio.PlayAudio("sfx_bebot_sound2");
        yield return true;
    }
    public IEnumerator conv_03_look_bebot2_2() {
        yield return true;
    }
}
