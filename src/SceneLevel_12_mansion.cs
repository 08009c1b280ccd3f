/*
 * Drives the mansion level: it registers named coroutines for statues, safes, pickups and Rena,
 * runs scene-entry cutscenes and the Alphonse boss fight, and loops ambient sounds. All progress
 * lives in string flags read with Get and written with Set, which the scene-entry code and the
 * handlers read again on later visits and respawns. Key chains include UsedThroneRoomDoor (set on
 * first entering 12_05, required before any knight can be placed), the DragonKnightFoundCount and
 * DragonKnightUsedCount counters shared by pickup and placement, and BossBattle_12_26, which moves
 * from 0 to 1 to 2 across the throne-room fight.
 */
using System.Collections;
using UnityEngine;

public class SceneLevel_12_mansion : SceneLevel {
    public SceneLevel_12_mansion(){}

	protected override void Awake() {
		base.Awake();

		// Each name is bound to a coroutine so it can be started later by that string; the key may
		// differ from the method name, as with UseKnight1 for UseKnightStatue1.
		ExposeScript("WolfToLucas",WolfToLucas);
		ExposeScript("GetKnightStatue1",GetKnightStatue1);
		ExposeScript("GetKnightStatue2",GetKnightStatue2);
		ExposeScript("GetKnightStatue3",GetKnightStatue3);
		ExposeScript("GetKnightStatue4",GetKnightStatue4);

		ExposeScript("UseKnight1",UseKnightStatue1);
		ExposeScript("UseKnight2",UseKnightStatue2);
		ExposeScript("UseKnight3",UseKnightStatue3);
		ExposeScript("UseKnight4",UseKnightStatue4);

		ExposeScript("LootSafe_12_03",LootSafe_12_03);
		ExposeScript("LootSafe_12_28",LootSafe_12_28);
		ExposeScript("LootSafe_12_26",LootSafe_12_26);
		
		ExposeScript("GetBronzeStatue1",GetBronzeStatue1);
		ExposeScript("GetBronzeStatue2",GetBronzeStatue2);
		ExposeScript("GetBronzeStatue3",GetBronzeStatue3);

		ExposeScript("GetSapphire",GetSapphire);

		ExposeScript("GetCrowsList",GetCrowsList);

		ExposeScript("RenaBlock", RenaBlock);
		ExposeScript("UpdateBubbleRena", UpdateBubbleRena);
	}

	protected override void Start() {
		base.Start();
	}

	protected override void FixedUpdate() {
		base.FixedUpdate();
	}

	//called when enter level first time, same thing when you respawn.
	protected override System.Collections.IEnumerator OnEnterLevel() {
		// The ambient coroutine restarts itself, so it is started only here and keeps running on
		// its own.
		StartCoroutine(AlphonseAmbient());

		yield return false;
	}

	//called when enter a scene in level first time, same thing when you respawn.
	protected override System.Collections.IEnumerator OnEnterScene() {
		//12_xx
		if(ManagerGame.instance.GetSceneName() == "12_26") {
			//boss battle 0 : intro
			if(Get("BossBattle_12_26") == "0") {
				// BossBattle_12_26 selects the entry path: 0 plays the full intro and fight, 1
				// resumes a fight already begun, 2 only silences the puppy's idle sound; any other
				// value does nothing.
				StartCoroutine(CutsceneAlIntro());
			}else if(Get("BossBattle_12_26") == "1") {
				StartCoroutine(CutsceneAlContinue());
			}else if(Get("BossBattle_12_26") == "2") {
				StartCoroutine(AlBattleDone());
			}

		} else if (ManagerGame.instance.GetSceneName() == "12_01") {

			// Entering 12_01 always completes the search quest, even when the wardrobe quest below
			// is not yet complete.
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_CONNELLS_MANSION);
			
		   if (ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.LOOK_IN_WARDROBE)){

				ObjectNPC rena = GetObjectNPC("ObjectNPCRena");
				// Rena and Alphonse are sent to limbo on every entry once the wardrobe quest is
				// done; only the FirstTimeMansion flag limits the cutscene after this to a single
				// run.
				ObjectBase.SendToLimbo(rena.gameObject);

				ObjectNPC al = GetObjectNPC("ObjectNPCAlphonse");
				ObjectNPCAlphonse alComponent = al.GetComponent<ObjectNPCAlphonse>();
				ObjectBase.SendToLimbo(al.gameObject);

				alComponent.SetForm(PLAYER_FORM.WOLF);
				if (Get("FirstTimeMansion") != "1"){
					Set("FirstTimeMansion", "1");
					// The cutscene count is incremented here and decremented at the end of this
					// block, so both calls must stay paired.
					ScriptMain.instance.IncrementCutsceneCount();
					yield return StartCoroutine(WaitTransition());

					ManagerGame.instance.CutsceneStart();
					//intro conversation A
					yield return StartCoroutine(RunConversation("conv_12_01_first_entryA",true));

					Waypoint jumpPoint1 = GetWaypoint("WaypointAlphonse1");
					Waypoint alphonseSpawn = GetWaypoint("WaypointAlphonseSpawn");
					// Alphonse is first placed at the spawn waypoint and then jumps down to the
					// first landing point; the loop below holds the cutscene until the jump ends.
					alComponent.JumpTo(alphonseSpawn.gameObject);
					alComponent.JumpDownTo(jumpPoint1.gameObject);

					while(alComponent.IsJumping()) {
						yield return true;
					}
					ScriptMain.instance.managerAudio.SwitchMusic("boss");
					//intro conversation B
					yield return StartCoroutine(RunConversation("conv_12_01_first_entryB",true));

					alComponent.JumpUp();
					while(alComponent.IsJumping()) {
						yield return true;
					}

					// After jumping back up he is sent to limbo again so he is absent once the
					// cutscene ends.
					ObjectBase.SendToLimbo(al.gameObject);

					yield return StartCoroutine(RunConversation("conv_12_01_first_entryC"));
					
					ScriptMain.instance.managerAudio.SwitchMusic("mansion");
					ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.ENTER_CONNELLS_MANSION);
					ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_FOR_THRONE_ROOM);
					ManagerGame.instance.CutsceneEnd();

					ScriptMain.instance.DecrementCutsceneCount();
				}
			}
		} else if(ManagerGame.instance.GetSceneName() == "12_25") {

			// Completing UNLOCK_DRAGON_CHAMBER only while it is active keeps repeat visits from
			// touching the quest again.
			if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.UNLOCK_DRAGON_CHAMBER)){
				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.UNLOCK_DRAGON_CHAMBER);
			}

		} else if(ManagerGame.instance.GetSceneName() == "12_05") {

			// The statue quest is added only once, and the UsedThroneRoomDoor flag set with it is
			// what UseKnightStatue requires before accepting any statue.
			if (!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTMAIN.FIND_FOUR_STATUES)){
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.FIND_FOUR_STATUES);
				yield return StartCoroutine(RunConversation("conv_12_enter_dragon_chamber"));
				Set("UsedThroneRoomDoor","1");
			}
		}
		yield return false;
	}

	protected override System.Collections.IEnumerator OnResetScene() {
		if(ManagerGame.instance.GetSceneName() == "12_26") {
			if(Get("BossBattle_12_26") == "1") {
				// A respawn during the fight (flag 1) restores the fight through AlReset; other
				// flag values need no reset.
				StartCoroutine(AlReset());
			}
		}

		yield return false;
	}

	/// <summary>
	/// Plays the throne-room intro, runs the whole Alphonse fight, then the ending, and finally
	/// starts the credits; it sets BossBattle_12_26 to 1 at the fight start and to 2 at the end.
	/// </summary>
	IEnumerator CutsceneAlIntro() {
		ObjectNPC al = GetObjectNPC("ObjectNPCAlphonse");
		ObjectNPC alphonsePuppy = GetObjectNPC("ObjectNPCAlphonsePuppy");
		ObjectNPCAlphonse alComponent = al.GetComponent<ObjectNPCAlphonse>();

		alphonsePuppy.StopIdleSFX();
		alComponent.SetForm(PLAYER_FORM.WOLF);

		al.FaceDirection(DIRECTION.DOWN);
		al.SetMindset((int)ObjectNPCAlphonse.MINDSET.ANGRY);

		yield return StartCoroutine(WaitTransition());

		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_FOR_THRONE_ROOM);

		ObjectGame handScannerDoor1 = GetObjectGame("ObjectGameHandScannerDoor");
		Waypoint jumpPoint1 = GetWaypoint("WaypointAlphonse1");
		Waypoint jumpPoint2 = GetWaypoint("WaypointAlphonse2");
		Waypoint jumpPoint3 = GetWaypoint("WaypointAlphonse3");
		Waypoint jumpPoint4 = GetWaypoint("WaypointAlphonse4");
		Waypoint jumpPoint5 = GetWaypoint("WaypointAlphonse5");
		Waypoint jumpPoint = jumpPoint1;
		Waypoint lucasMoonlight = GetWaypoint("WaypointLucasMoonlight");
		Waypoint lucasLeave = GetWaypoint("WaypointLucasLeave");

		ObjectPlayer player = ManagerGame.instance.player;
		string jumpconv = string.Empty;

		ManagerGame.instance.CutsceneStart();
		ScriptMenuGame.instance.BeginCutscene();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		// The player walks to the moonlight waypoint before Alphonse jumps in, and each loop waits
		// for the movement to finish.
		player.WalkTo(lucasMoonlight.gameObject,true);
		while(player.WalkingToPoint()) {
			yield return true;
		}

		alComponent.JumpDownTo(jumpPoint1.gameObject);

		while(alComponent.IsJumping()) {
			yield return true;
		}

		ScriptMain.instance.managerAudio.SwitchMusic("boss");

		// Closing the hand scanner door keeps the player inside for the fight; it opens again only
		// when the player leaves at the end.
		handScannerDoor1.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED);
		
		yield return StartCoroutine(RunConversation("conv_12_26_alphonse_intro",true));

		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE_IN_THRONE_ROOM);
		// Setting the flag to 1 here is what makes a later entry or respawn resume the fight
		// rather than replay the intro; the map menu stays off until the fight ends.
		Set("BossBattle_12_26","1");
		Set("MenuMapEnabled","0");
		BossFightBegin();

		// The loop re-reads 12_26_AlphonseAngry after each conversation; values 0 to 4 pick
		// waypoints 1 to 5 and conversations step0 to step4, so a value of 2 sends him to
		// WaypointAlphonse3 with conv_12_26_alphonse_step2. Any other value ends the fight, and an
		// unchanged value repeats the same jump and conversation.
		while(true){
			//update jump points based on the 12_26_AlphonseAngry flag and play the appropriate conversations
			string alphonseAngry = Get("12_26_AlphonseAngry");
			if(alphonseAngry == "0"){
				jumpPoint = jumpPoint1;
				jumpconv = "conv_12_26_alphonse_step0";

			}else if(alphonseAngry =="1"){
				jumpPoint = jumpPoint2;
				jumpconv = "conv_12_26_alphonse_step1";

			}else if(alphonseAngry =="2"){
				jumpPoint = jumpPoint3;
				jumpconv = "conv_12_26_alphonse_step2";

			}else if(alphonseAngry =="3"){
				jumpPoint = jumpPoint4;
				jumpconv = "conv_12_26_alphonse_step3";

			}else if(alphonseAngry =="4"){
				jumpPoint = jumpPoint5;
				jumpconv = "conv_12_26_alphonse_step4";

			}else{
				break;
			}

			// Each round he jumps up out of view and then down to the new point, waiting for each
			// jump before the next step.
			alComponent.JumpUp();
			while(alComponent.IsJumping()) {
				yield return true;
			}

			alComponent.JumpDownTo(jumpPoint.gameObject);
			while(alComponent.IsJumping()) {
				yield return true;
			}

			yield return StartCoroutine(RunConversation(jumpconv,true));
		}

		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE_IN_THRONE_ROOM);
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.STOP_WOLF_ALPHONSE);
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.SHOWDOWN);
		ScriptMenuGame.instance.LoadCutsceneComic(ScriptComic.COMIC.COMIC_13);

		// The comic blocks the rest of the ending until its display closes.
		while(ScriptMenuGame.instance.GetShowCutsceneComic()){
			yield return true;
		}

		// The Unity object check is false when the puppy was not found, so its jump and idle sound
		// are skipped then.
		if(alphonsePuppy){
			alphonsePuppy.JumpTo(jumpPoint5.gameObject);
			alphonsePuppy.StartIdleSFX();
		}
		
		ObjectBase.SendToLimbo(al.gameObject);
		player.SetForm(PLAYER_FORM.WOLF);
		// Setting the flag to 2 makes later entries to 12_26 run only AlBattleDone, and the map
		// menu is turned back on.
		Set("BossBattle_12_26","2");
		Set("MenuMapEnabled","1");
		ScriptMain.instance.SetCurrentRoomComplete();
		ScriptMain.instance.managerAudio.SwitchMusic(string.Empty);

		yield return StartCoroutine(RunConversation("conv_12_26_alphonse_finished",true));

		// The player was set to wolf form just above, so this change returns them to human form,
		// and the walk waits until the transform state ends.
		player.ChangeForm();
		while(player.GetCurrentState() == (int)PLAYER_STATE.TRANSFORM_HUMAN){
			yield return true;
		}

		player.WalkTo(lucasLeave.gameObject,true);
		handScannerDoor1.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPENED);

		while(player.WalkingToPoint()){
			yield return true;
		}
		
		ActionHandScannerDoor actionDoor = handScannerDoor1.GetComponentInChildren<ActionHandScannerDoor>();
		// Clearing the room transition before triggering the door opens the door without moving to
		// another room, leaving the credits as the next step.
		actionDoor.roomTransition = null;
		actionDoor.Trigger(null,player.gameObject,ACTION_TYPE.FACE_ACTION1);

		ManagerGame.instance.StartCredits();

		yield return false;
	}

	/// <summary>
	/// Resumes a fight already in progress on entering 12_26 with the flag at 1: boss music, closed
	/// door, an angry Alphonse and the fight start.
	/// </summary>
	IEnumerator CutsceneAlContinue() {
		ObjectGame handScannerDoor1 = GetObjectGame("ObjectGameHandScannerDoor1");
		ObjectNPC al = GetObjectNPC("ObjectNPCAlphonse");

		yield return StartCoroutine(WaitTransition());

		ScriptMain.instance.managerAudio.SwitchMusic("boss");         

		handScannerDoor1.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED);
		
		al.SetMindset((int)ObjectNPCAlphonse.MINDSET.ANGRY);

		BossFightBegin();
		
		yield return false;
	}

	/// <summary>
	/// Restores the fight after a respawn; the fight begins before the transition wait and the door
	/// closes only after it.
	/// </summary>
	IEnumerator AlReset() {
		ObjectGame handScannerDoor1 = GetObjectGame("ObjectGameHandScannerDoor1");
		ObjectNPC al = GetObjectNPC("ObjectNPCAlphonse");

		BossFightBegin();
		al.FaceDirection(DIRECTION.DOWN);

		yield return StartCoroutine(WaitTransition());             

		handScannerDoor1.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED);
		
		al.SetMindset((int)ObjectNPCAlphonse.MINDSET.ANGRY);

		yield return false;
	}

	IEnumerator AlBattleDone() {
		ObjectNPC alphonsePuppy = GetObjectNPC("ObjectNPCAlphonsePuppy");
		alphonsePuppy.StopIdleSFX();
		yield return false;
	}

	/// <summary>
	/// Only when Alphonse is found does it change his form and set InSplitMirror; otherwise it does
	/// nothing.
	/// </summary>
	IEnumerator WolfToLucas() {
		ObjectNPC al = GetObjectNPC("ObjectNPCAlphonse");
		if(al){
			ObjectNPCAlphonse alphonse = al.GetComponent<ObjectNPCAlphonse>();
			alphonse.ChangeForm();
			ScriptMain.instance.Set("InSplitMirror","1");
		}

		yield return false;
	}

	//12_07
	IEnumerator GetKnightStatue1() {
		// Each of the four wrappers looks up its statue's inventory component and passes null when
		// the statue is not found.
		ObjectGame knightStatue = GetObjectGame("KnightStatue1");
		ObjectGameInventory inventory = null;
		if(knightStatue){
			inventory = knightStatue.GetComponent<ObjectGameInventory>();
		}
		yield return StartCoroutine(GetKnightStatue(inventory));
	}

	IEnumerator GetKnightStatue2() {
		ObjectGame knightStatue = GetObjectGame("KnightStatue2");
		ObjectGameInventory inventory = null;
		if(knightStatue){
			inventory = knightStatue.GetComponent<ObjectGameInventory>();
		}
		yield return StartCoroutine(GetKnightStatue(inventory));
	}

	IEnumerator GetKnightStatue3() {
		ObjectGame knightStatue = GetObjectGame("KnightStatue3");
		ObjectGameInventory inventory = null;
		if(knightStatue){
			inventory = knightStatue.GetComponent<ObjectGameInventory>();
		}
		yield return StartCoroutine(GetKnightStatue(inventory));
	}

	IEnumerator GetKnightStatue4() {
		ObjectGame knightStatue = GetObjectGame("KnightStatue4");
		ObjectGameInventory inventory = null;
		if(knightStatue){
			inventory = knightStatue.GetComponent<ObjectGameInventory>();
		}
		yield return StartCoroutine(GetKnightStatue(inventory));
	}

	//12_05
	IEnumerator GetKnightStatue(ObjectGameInventory statue) {
		// Outside the FIND_FOUR_STATUES quest a statue can only be looked at, not taken.
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.FIND_FOUR_STATUES)) {
			yield return StartCoroutine(PlayerGetInventory(statue));


			// DragonKnightFoundCount must hold an integer string, as short.Parse throws otherwise.
			// The count, not which statue was picked, decides the conversation suffix and the item
			// given: picking KnightStatue3 first makes the count 1 and gives KNIGHT_STATUE_1.
			int knightCount = short.Parse(Get("DragonKnightFoundCount"));
			knightCount++;
			Set("DragonKnightFoundCount", string.Empty + knightCount);
			yield return StartCoroutine(RunConversation("conv_12_get_knight_statue" + knightCount));

			switch(knightCount) {
				case 1:
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.KNIGHT_STATUE_1);
					break;
				case 2:
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.KNIGHT_STATUE_2);
					break;
				case 3:
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.KNIGHT_STATUE_3);
					break;
				case 4:
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.KNIGHT_STATUE_4);
					// The fourth statue closes the finding quest and opens the quest to return the
					// statues to the dragon chamber.
					if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.FIND_FOUR_STATUES)) {
						ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_FOUR_STATUES);
						ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RETURN_STATUES_DRAGON_CHAMBER);
					}
					break;
			}
		} else {
			yield return StartCoroutine(RunConversation("conv_12_look_knight_statue"));
		}

	}

	//12_07
	IEnumerator UseKnightStatue1() {
		// Each wrapper passes its slot number, which selects the KnightStatuePlaced object and the
		// DragonKnightPlaced flag.
		yield return StartCoroutine(UseKnightStatue(1));
		yield return false;
	}
	
	IEnumerator UseKnightStatue2() {
		yield return StartCoroutine(UseKnightStatue(2));
	}
	
	IEnumerator UseKnightStatue3() {
		yield return StartCoroutine(UseKnightStatue(3));
	}
	
	IEnumerator UseKnightStatue4() {
		yield return StartCoroutine(UseKnightStatue(4));
	}

	//12_05
	IEnumerator UseKnightStatue(int knightNumber) {
		ObjectGameInventory knight = null;
		
		ObjectGame objectGameKnight = GetObjectGame("KnightStatuePlaced" + knightNumber);
		// All three flags must hold integer strings for short.Parse; DragonKnightPlaced plus the
		// slot number marks that slot as filled.
		int knightFoundCount = short.Parse(Get("DragonKnightFoundCount"));
		int knightUsedCount = short.Parse(Get("DragonKnightUsedCount"));
		int placedKnight = short.Parse(Get("DragonKnightPlaced" + knightNumber));
		ObjectPlayer player = ManagerGame.instance.player;

		ManagerGame.instance.CutsceneStart();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		if(objectGameKnight) {
			knight = objectGameKnight.GetComponent<ObjectGameInventory>();
		}

		// A filled slot gets the all-placed conversation when the used count is 4, and the
		// already-placed one otherwise.
		if(placedKnight == 1) {			
			if(knightUsedCount == 4) {
				yield return StartCoroutine(RunConversation("conv_12_all_knights_placed"));
			} else {
				yield return StartCoroutine(RunConversation("conv_12_knight_already_placed"));
			}
		} else if(Get("UsedThroneRoomDoor") != "1") {
			yield return StartCoroutine(RunConversation("conv_12_lookat_knight_slots_before_door_1"));
		} else if(knightFoundCount > knightUsedCount) {
			knightUsedCount++;
			Set("DragonKnightUsedCount", string.Empty + knightUsedCount);
			Set("DragonKnightPlaced" + knightNumber, "1");
			
			// The placed statue is switched on between the begin and middle animation states, so
			// it appears while the placing animation plays.
			player.ChangeState((int)PLAYER_STATE.INTERACT_BEGIN);
			while(player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_BEGIN){
				yield return true;
			}

			if(knight) {
				knight.ChangeState((int)ObjectGameInventory.STATE.ON);
				ScriptMain.instance.managerAudio.PlayAudio("sfx_stone_place");
			}

			//loop while it's playing the placing stone animation
			while(player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_MID){
				yield return true;
			}

			// The screen shake grows with each placement, from 0.03 at the first to 0.17 at the
			// fourth.
			switch(knightUsedCount) {
				case 1:
					ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.KNIGHT_STATUE_1);
					ManagerGame.instance.ScreenShake(1f, 0.03f, 0.03f);
					break;
				case 2:
					ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.KNIGHT_STATUE_2);
					ManagerGame.instance.ScreenShake(1f, 0.07f, 0.07f);
					break;
				case 3:
					ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.KNIGHT_STATUE_3);
					ManagerGame.instance.ScreenShake(1f, 0.12f, 0.12f);
					break;
				case 4:
					ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.KNIGHT_STATUE_4);
					ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_STATUES_DRAGON_CHAMBER);
					ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.UNLOCK_DRAGON_CHAMBER);

					ObjectGame handscannerdoor = GetObjectGame("ObjectGameHandScannerDoorDragon");

					ManagerGame.instance.ScreenShake(1f, 0.17f, 0.17f);
					ScriptMain.instance.managerAudio.PlaySFX("sfx_earthquake_growl");

					// A one-second pause after the earthquake shake and sound comes before the
					// dragon door opens, which happens only if that door is found;
					// ThroneRoomUnlocked is set either way.
					yield return new WaitForSeconds(1.0f);

					if(handscannerdoor){
						handscannerdoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPENED);
					}

					Set("ThroneRoomUnlocked", "1");

					break;
			}
		} else if(knightFoundCount == 0) {
			yield return StartCoroutine(RunConversation("conv_12_no_knights_found"));
		} else {
			yield return StartCoroutine(RunConversation("conv_12_find_more_knights"));
		}

		// Every branch ends here, returning control to the player and closing the cutscene opened
		// above.
		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		ManagerGame.instance.CutsceneEnd();
	}

	//12_03
	IEnumerator LootSafe_12_03() {
		ObjectPlayer player = ManagerGame.instance.player;
		ManagerGame.instance.CutsceneStart();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		yield return StartCoroutine(RunConversation("conv_12_03_loot_safe"));
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_1);
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.PIRATED_DISC,false);
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.PIRATED_DISC);

		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		ManagerGame.instance.CutsceneEnd();


		yield return false;
	}

	//12_28
	IEnumerator LootSafe_12_28() {
		ObjectPlayer player = ManagerGame.instance.player;
		ManagerGame.instance.CutsceneStart();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		yield return StartCoroutine(RunConversation("conv_12_28_loot_safe"));
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_4);
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.ASSASSINS_GUILD_CARD,false);
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.ASSASSINS_GUILD_CARD);

		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		ManagerGame.instance.CutsceneEnd();


		yield return false;
	}

	//12_26
	IEnumerator LootSafe_12_26() {
		ObjectPlayer player = ManagerGame.instance.player;
		ManagerGame.instance.CutsceneStart();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		yield return StartCoroutine(RunConversation("conv_12_26_loot_safe"));
		// This safe adds evidence only, with no quest or inventory item.
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.WOLF_ALPHONSE);

		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		ManagerGame.instance.CutsceneEnd();

		yield return false;
	}

	IEnumerator GetBronzeStatue1() {
		yield return StartCoroutine(GetBronzeState(1));
	}

	IEnumerator GetBronzeStatue2() {
		yield return StartCoroutine(GetBronzeState(2));
	}

	IEnumerator GetBronzeStatue3() {
		yield return StartCoroutine(GetBronzeState(3));
	}

	//12_01
	IEnumerator GetBronzeState(int num) {
		// Without the RAID_MANSION quest the statue can only be looked at, which sets
		// 12_LookBronzeStatue; when the statue object is not found, nothing happens.
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RAID_MANSION)) {

			ObjectGame statue = GetObjectGame("BronzeStatue" + num);

			if(statue) {
				yield return StartCoroutine(PlayerGetInventory(statue.
				GetComponent<ObjectGameInventory>()));

				//count statue total
				Set("12_GotBronzeStatue" + num, "1");

				int statueCount = 0;
				// For example, with statues 1 and 3 already flagged, taking statue 2 makes the
				// count 3, gives BRONZE_IDOL_3 and closes the raid quest.
				for(int i = 1; i <= 3; i++) {
					statueCount += Get("12_GotBronzeStatue" + i) == "1" ? 1 : 0;
				}
				
				ManagerGame.instance.CutsceneStart();

				switch(statueCount) {
					case 1:
						ScriptInventory.AddInventory(ScriptInventory.INVENTORY.BRONZE_IDOL_1);
						break;
					case 2:
						ScriptInventory.AddInventory(ScriptInventory.INVENTORY.BRONZE_IDOL_2);
						break;
					case 3:
						ScriptInventory.AddInventory(ScriptInventory.INVENTORY.BRONZE_IDOL_3);
						break;
				}

				// Both branches play the conversation for the current count; only the third adds
				// the quest to return the statues.
				if(statueCount == 1 || statueCount == 2) {
					yield return StartCoroutine(RunConversation("conv_12_get_bronze_statue" + statueCount));
				} else {
					yield return StartCoroutine(RunConversation("conv_12_get_bronze_statue" + statueCount));
					ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RAID_MANSION);
					ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_STATUES_HARVEY);
				}

				ManagerGame.instance.CutsceneEnd();
			}
		} else {
			Set("12_LookBronzeStatue", "1");
			yield return StartCoroutine(RunConversation("conv_12_look_bronze_statue" + num));
		}
	}

	//12_31
	IEnumerator GetSapphire() {
		ObjectGame sapphire = GetObjectGame("Sapphire");

		if(sapphire) {
			ManagerGame.instance.CutsceneStart();
			ObjectPlayer player = ManagerGame.instance.player;
			player.SetMode(ObjectPlayer.MODE.CUTSCENE);

			// The sapphire is switched off before the conversation so it disappears from the scene
			// when picked up.
			sapphire.GetComponent<ObjectGameInventory>().ChangeState(
					(int)ObjectGameInventory.STATE.OFF);

			// Which conversation plays depends on whether LOST_GEMS was added; the return quest
			// and the sapphire item are given in both cases.
			if(ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.LOST_GEMS)) {
				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.LOST_GEMS);
				yield return StartCoroutine(RunConversation("conv_12_get_sapphireA"));
			} else {
				yield return StartCoroutine(RunConversation("conv_12_get_sapphireB"));
			}

			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_GEMS_HARVEY);

			ScriptInventory.AddInventory(ScriptInventory.INVENTORY.SAPPHIRE);
			player.SetMode(ObjectPlayer.MODE.INTERACTIVE);

			ManagerGame.instance.CutsceneEnd();
		}
	}

	//12_26
	IEnumerator GetCrowsList() {
		// The list can be taken only once SEARCH_ALPHONSES_OFFICE has been added; until then the
		// first look, with the flag at 0, plays variant A and sets the flag, and every later look
		// plays B.
		if(ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.SEARCH_ALPHONSES_OFFICE)) {
			ObjectGame list = GetObjectGame("CrowsList");

			if(list) {
				yield return StartCoroutine(PlayerGetInventory(
						list.GetComponent<ObjectGameInventory>()));
				yield return StartCoroutine(RunConversation("conv_12_get_crows_list"));
				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.SEARCH_ALPHONSES_OFFICE);
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LIST_GRIM);
				ScriptInventory.AddInventory(ScriptInventory.INVENTORY.CROWS_LIST);
			}
		} else if(Get("12_LookedCrowsList") == "0") {
			Set("12_LookedCrowsList","1");
			yield return StartCoroutine(RunConversation("conv_12_look_crows_listA"));
		} else {
			yield return StartCoroutine(RunConversation("conv_12_look_crows_listB"));
		}
	}

	IEnumerator RenaBlock() {
		// The four branches cover each pair of 0 and 1 values for the two flags; a first meeting
		// plays an A conversation and sets 12_Rena_First, later meetings play B, and any other
		// flag value plays nothing.
		if(Get("12_Rena_First") == "0" && Get("05_RenaName") == "1") {
			Set("12_Rena_First", "1");
			yield return StartCoroutine(RunConversation("conv_12_01_renayesnameA"));
		} else if(Get("12_Rena_First") == "1" && Get("05_RenaName") == "1") {
			yield return StartCoroutine(RunConversation("conv_12_01_renayesnameB"));
		} else if(Get("12_Rena_First") == "0" && Get("05_RenaName") == "0") {
			Set("12_Rena_First", "1");
			yield return StartCoroutine(RunConversation("conv_12_01_renanonameA"));
		} else if(Get("12_Rena_First") == "1" && Get("05_RenaName") == "0") {
			yield return StartCoroutine(RunConversation("conv_12_01_renanonameB"));
		}
	}

	// howl randomly
	IEnumerator AlphonseAmbient() {
		// Runs only outside 12_26 and before Alphonse is defeated; each pass waits for the
		// transition, for interactive play and then 5 to 15 seconds before one sound.
		if(ManagerGame.instance.GetSceneName()!= "12_26" 
			&& !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE_IN_THRONE_ROOM)) {

			yield return StartCoroutine(WaitTransition());

			// ManagerGame.instance is checked after every wait because a Unity object reads as
			// false once destroyed, which stops the loop when the game manager is gone.
			if(ManagerGame.instance){
				while(ManagerGame.instance && ScriptMain.instance.NonInteractive()){
					yield return true;
				}

				if(ManagerGame.instance){
					yield return new WaitForSeconds(Random.Range(5.0f,15.0f));
				}

				if(ManagerGame.instance && !ScriptMain.instance.NonInteractive()){
					// The integer Random.Range excludes its upper bound, so the value is 1 to 4: 4
					// plays the howl and 1 to 3 pick one of three junk-break sounds.
					int randomAmbient = Random.Range(1,5);
					if(randomAmbient == 4){
						ScriptMain.instance.managerAudio.PlayAudio("sfx_howl_distant");
					} else {
						ScriptMain.instance.managerAudio.PlayAudio("sfx_distant_junk_break" + randomAmbient);
					}
				} 

				// The coroutine starts a new copy of itself while the current level index plus one
				// equals 12, which keeps exactly one ambient loop going.
				if(ManagerGame.instance && ScriptMain.instance.GetCurrentLevel() + 1 == 12){
					StartCoroutine(AlphonseAmbient());
				}
			}      
		}          

		yield return false;
	} 

	IEnumerator UpdateBubbleRena() {
		ObjectGameBubble bubble = GetBubbleCaller();

		if(bubble) {
			// Rena's bubble shows as incomplete until ASK_GYPSY_ABOUT_CURSE is complete, and is
			// hidden after that; nothing changes when no bubble caller is found.
			if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE)) {
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			} else {
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
		}

		yield return false;
	}
}
