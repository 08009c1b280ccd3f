/*
 * Scene scripts for level one, chosen by scene name on entry and reset. The boss encounter in
 * "01_15" is tracked by the "BossBattle_01_15" value: the intro runs while it is "0" and sets it
 * to "1". While it is "1", a re-entry resumes the fight and GrimDialog plays the moonlight dialog,
 * then starts the outro, which sets it to "2" outside the demo. Once it is "2", a re-entry removes
 * Grim. Other scenes use one-time hint flags, a repeating alarm tint that stops when the scene
 * exits, a chainsaw- and form-gated archives door, a safe loot and demo upsells. runningGrimBattle
 * links the dialog to the Grim bubble, and runningAlarm links the alarm loop to scene exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneLevel_01_breakin : SceneLevel {

	/// <summary>
	/// Set true when the moonlight dialog starts and read by UpdateBubbleGrim; nothing in this
	/// class sets it back to false.
	/// </summary>
	bool runningGrimBattle = false;
	/// <summary>
	/// Keeps TriggerAlarm looping. OnExitScene clears it, and the loop checks it only after
	/// finishing its current two-second cycle.
	/// </summary>
	bool runningAlarm = false;

	public SceneLevel_01_breakin(){
		// empty
	}

	// Use this for initialization
	override protected void Awake () {
		base.Awake();
		ExposeScript("CutsceneGrimIntro", new SceneScriptDelegate(CutsceneGrimIntro));
		ExposeScript("CutsceneGrimOutro", new SceneScriptDelegate(CutsceneGrimOutro));
		ExposeScript("GrimReset", new SceneScriptDelegate(GrimReset));
		ExposeScript("GrimDialog", new SceneScriptDelegate(GrimDialog));
		ExposeScript("WaterTutorialWolf", new SceneScriptDelegate(WaterTutorialWolf));

		ExposeScript("UseArchivesDoor", new SceneScriptDelegate(UseArchivesDoor));
		ExposeScript("ArchivesDoorTransition", new SceneScriptDelegate(ArchivesDoorTransition));
		ExposeScript("Credits", new SceneScriptDelegate(Credits));
		ExposeScript("LootSafe_01_14", new SceneScriptDelegate(LootSafe_01_14));
		ExposeScript("UpdateBubbleGrim", new SceneScriptDelegate(UpdateBubbleGrim));
		ExposeScript("TriggerAlarm", new SceneScriptDelegate(TriggerAlarm));
		ExposeScript("ChangeFormAmuletFirst", new SceneScriptDelegate(ChangeFormAmuletFirst));
	}

	// Use this for initialization
	override protected void Start () {
		base.Start();
	}
	
	override protected void FixedUpdate () {
		base.FixedUpdate();
	}

	override protected IEnumerator OnEnterScene(){
		// The fight coroutines are started without yield, so they run alongside this hook. A value
		// other than "0", "1" or "2" starts none of them.
		if(ManagerGame.instance.GetSceneName() == "01_15"){
			if(ScriptMain.IsDemo()){
				// In the demo, saving is blocked once the player enters the boss scene.
				ScriptMain.instance.ForceBlockSaving(true);
			}
			if(Get("BossBattle_01_15") == "0"){
				StartCoroutine(CutsceneGrimIntro());
			}
			else if(Get("BossBattle_01_15") == "1"){
				StartCoroutine(CutsceneGrimContinue());
			}
			else if(Get("BossBattle_01_15") == "2"){
				StartCoroutine(GrimBattleDone());
			}
		}
		else if(ManagerGame.instance.GetSceneName() == "01_05"){
			// The chainsaw hint plays once, on the first entry with the chainsaw, because the flag
			// is set before the conversation.
			if(ScriptInventory.HasInventory(ScriptInventory.INVENTORY.CHAINSAW) &&
			   Get("EnteredAmuletRoomWithChainsaw") != "1"){
				Set("EnteredAmuletRoomWithChainsaw", "1");
				yield return StartCoroutine(RunConversation("conv_01_chainsaw_hint"));
			}
			
			string breakinAlarmOn = ScriptMain.instance.Get("BreakinAlarmOn");
			// Resumes the red alarm tint loop on entry while the break-in alarm flag is "1".
			if(breakinAlarmOn != null && breakinAlarmOn.Length > 0 && breakinAlarmOn == "1"){
				StartCoroutine(TriggerAlarm());
			}
		}
		else if(ManagerGame.instance.GetSceneName() == "01_09"){
			// The flag is cleared before the hint, so the hint plays once; the reset button is
			// re-enabled only after the conversation ends.
			if(Get("ResetButtonDisabled") == "1"){
				Set("ResetButtonDisabled", "0");
				yield return StartCoroutine(RunConversation("conv_01_reset_hint"));
				ScriptMenuGame.instance.SetResetButtonEnabled(true);
			}
		}
		else if(ManagerGame.instance.GetSceneName() == "01_10"){
			if(ScriptMain.IsDemo()){
				// The demo upsell shows on the first entry only.
				if(Get("01_10_SeenUpsellFirst") != "1"){
					Set("01_10_SeenUpsellFirst", "1");
					ScriptMenuGame.instance.ShowUpsell();
				}
			}
		}
		
		yield return false;
	}

	override protected IEnumerator OnResetScene(){
		if(ManagerGame.instance.GetSceneName() == "01_15"){
			// Only a fight in progress ("1") is restarted on reset; before or after the fight,
			// reset does nothing here.
			if(Get("BossBattle_01_15") == "1"){
				StartCoroutine(GrimReset());
			}
		}
		else if(ManagerGame.instance.GetSceneName() == "01_05"){
			// nothing
		}

		yield return false;
	}

	override protected IEnumerator OnExitScene(){
		// Stops the alarm loop when leaving any scene.
		runningAlarm = false;
		yield return false;
	}
	
	private IEnumerator CutsceneGrimIntro(){
		ObjectGame handScannerDoorStreets = GetObjectGame("ObjectGameHandScannerDoorStreets");
		// The street door is locked before waiting for the transition. It opens only after the
		// cutscene starts, and then Grim walks to the intro waypoint.
		handScannerDoorStreets.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);

		yield return StartCoroutine(WaitTransition());

		ObjectGame handScannerDoor = GetObjectGame("ObjectGameHandScannerDoor");
		ObjectGame moonlight = GetObjectGame("ObjectGameMoonlight");
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
		Waypoint grimWaypointIntro = GetWaypoint("GrimWaypoint_Intro");
		
		ManagerGame.instance.CutsceneStart();
		handScannerDoorStreets.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPEN);
		ScriptMain.instance.managerAudio.SwitchMusic("junkyard");
		grim.WalkTo(grimWaypointIntro.gameObject, true);
		yield return StartCoroutine(WaitWalkTo(grim));
		
		handScannerDoorStreets.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSE);
		// Waits for the street door to finish closing before sealing the inner door.
		while(handScannerDoorStreets.GetCurrentState() == (int)ObjectGameHandScannerDoor.STATE.CLOSE){
			yield return true;
		}
		handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);
		// The moonlight trigger stays disabled for the fight; CutsceneGrimOutro and GrimReset
		// switch it back on and off.
		if(moonlight){
			TriggerObjectPlayer moonlightTrigger = moonlight.GetComponentInChildren<TriggerObjectPlayer>();
			if(moonlightTrigger){
				moonlightTrigger.SetEnabled(false);
			}
		}
		yield return StartCoroutine(RunConversation("conv_grim_01_15_intro"));
		grim.SetMindset(ObjectNPC.MINDSET.WOLF_FIGHT);
		// The value is set to "1" before the fight begins, so a later entry or reset resumes the
		// fight instead of replaying this intro.
		Set("BossBattle_01_15", "1");
		BossFightBegin();
		ManagerGame.instance.CutsceneEnd();		
		yield return false;
	}

	/// <summary>
	/// On re-entry during the fight, the intro is skipped: the door is locked again and Grim faces
	/// down in fight mindset.
	/// </summary>
	private IEnumerator CutsceneGrimContinue(){
		ObjectGame handScannerDoor = GetObjectGame("ObjectGameHandScannerDoor");
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");

		handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);
		grim.SetMindset(ObjectNPC.MINDSET.WOLF_FIGHT);
		grim.FaceDirection(DIRECTION.DOWN);
		BossFightBegin();
		yield return false;
	}
	
	private IEnumerator CutsceneGrimOutro(){
		ObjectGame handScannerDoor = GetObjectGame("ObjectGameHandScannerDoor");
		ObjectGame moonlight = GetObjectGame("ObjectGameMoonlight");
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
		
		ManagerGame.instance.CutsceneStart();
		ScriptMenuGame.instance.BeginCutscene();
		
		grim.SetMindset(ObjectNPC.MINDSET.IDLE_WOLF);
		grim.ChangeState((int)ObjectNPCGrim.STATE.IDLE);
		if(moonlight){
			TriggerObjectPlayer moonlightTrigger = moonlight.GetComponentInChildren<TriggerObjectPlayer>();
			if(moonlightTrigger){
				moonlightTrigger.SetEnabled(true);
			}
		}
		grim.ChangeState(ObjectNPC.STATE_GRIM_WOLF_DIE_SLIDE);
		// Waits while Grim is sliding or winding up; the wall thud plays when he leaves both
		// states.
		while(grim.GetCurrentState() == ObjectNPC.STATE_GRIM_WOLF_DIE_SLIDE ||
		      grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.WINDUP){
			yield return true;
		}
		ScriptMain.instance.managerAudio.PlaySFX("sfx_wall_thud");
		yield return new WaitForSeconds(0.15f);
		ScriptMain.instance.managerAudio.StopCurrentMusic();
		// The fade-out is started, not awaited, and Grim is removed half a second later while the
		// screen is dark.
		StartCoroutine(ManagerGame.instance.FadeScreenOut(0.0f));

		yield return new WaitForSeconds(0.5f);

		ObjectBase.SendToLimbo(grim.gameObject);

		// In the demo, this path waits for the upsell and for unpause after fading in. It does not
		// set the value to "2" or end the cutscene.
		if(ScriptMain.IsDemo()){
			ScriptMenuGame.instance.ShowUpsell();
			while(!ScriptMenuGame.instance.UpsellShown()){
				yield return true;
			}
			yield return StartCoroutine(ManagerGame.instance.FadeScreenIn(2.0f));
			while(ScriptMain.instance.IsPaused()){
				yield return true;
			}
		}
		else{
			yield return new WaitForSeconds(3.5f);

			handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED);

			yield return StartCoroutine(ManagerGame.instance.FadeScreenIn(5.0f));
			
			ScriptMain.instance.managerAudio.SwitchMusic("break_in");
			yield return StartCoroutine(RunConversation("conv_grim_01_15_moonlightE"));
			// With "2" stored, later entries to 01_15 go straight to GrimBattleDone.
			Set("BossBattle_01_15", "2");

			ScriptMain.instance.SetCurrentRoomComplete();

			BossFightEnd();
			ScriptMenuGame.instance.EndCutscene();
			ManagerGame.instance.CutsceneEnd();
		}
		yield return false;
	}
	
	private IEnumerator GrimReset(){
		ObjectGame handScannerDoor = GetObjectGame("ObjectGameHandScannerDoor");
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
		Waypoint grimWaypointIntro = GetWaypoint("GrimWaypoint_Intro");
		ObjectGame moonlight = GetObjectGame("ObjectGameMoonlight");
		
		// Grim is moved back to the intro waypoint and the fight state is restored before the
		// transition wait; the door and moonlight are set after it.
		grim.JumpTo(grimWaypointIntro.gameObject);
		BossFightBegin();

		yield return StartCoroutine(WaitTransition());

		handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);
		grim.SetMindset(ObjectNPC.MINDSET.WOLF_FIGHT);
		if(moonlight){
			TriggerObjectPlayer moonlightTrigger = moonlight.GetComponentInChildren<TriggerObjectPlayer>();
			if(moonlightTrigger){
				moonlightTrigger.SetEnabled(false);
			}
		}

		yield return false;
	}

	private IEnumerator GrimBattleDone(){
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
		ObjectBase.SendToLimbo(grim.gameObject);
		yield return false;
	}

	private IEnumerator GrimDialog(){
		// Acts only while the fight is in progress; any other value makes this a no-op.
		if(Get("BossBattle_01_15") == "1"){
			yield return StartCoroutine(WaitTransition());

			ManagerGame.instance.CutsceneStart();
			ScriptMenuGame.instance.BeginCutscene();

			ObjectGameMoonlight moonlight = GetObjectGame("ObjectGameMoonlight").GetComponent<ObjectGameMoonlight>();
			ObjectPlayer player = ManagerGame.instance.player;

			player.FaceDirection(DIRECTION.UP);

			// Refreshing all bubbles after setting the flag lets UpdateBubbleGrim switch the Grim
			// bubble off.
			runningGrimBattle = true;
			ObjectGameBubble.RefreshAll();
			
			yield return StartCoroutine(RunConversation("conv_grim_01_15_moonlightA", true));
			// The moonlight is toggled between conversations A–B and B–C, each time followed by a
			// one-second pause.
			moonlight.ToggleState();
			yield return new WaitForSeconds(1.0f);
			yield return StartCoroutine(RunConversation("conv_grim_01_15_moonlightB", true));
			moonlight.ToggleState();
			yield return new WaitForSeconds(1.0f);
			yield return StartCoroutine(RunConversation("conv_grim_01_15_moonlightC", true));
			
			player.ChangeForm();
			// Waits for either transform animation to finish before the final conversation.
			while(player.GetCurrentState() == (int)PLAYER_STATE.TRANSFORM_WOLF || player.GetCurrentState() == (int)PLAYER_STATE.TRANSFORM_HUMAN){
				yield return true;
			}
			
			player.FaceDirection(DIRECTION.UP);
			yield return StartCoroutine(RunConversation("conv_grim_01_15_moonlightD", true));
			ScriptMenuGame.instance.EndCutscene();
			ManagerGame.instance.CutsceneEnd();

			// The outro is started without yield, so this coroutine ends while the outro runs.
			StartCoroutine(CutsceneGrimOutro());
		}
	}
	
	private IEnumerator WaterTutorialWolf(){
		yield return StartCoroutine(RunConversation("conv_01_water_tutorial_wolf"));
	}
	
	private IEnumerator UseArchivesDoor(){
		// Nothing happens while ManagerGame is in IDLE mode.
		if(ManagerGame.instance.GetMode() != ManagerGame.MODE.IDLE){
			if(ScriptInventory.HasInventory(ScriptInventory.INVENTORY.CHAINSAW) == false){
				ManagerGame.instance.CutsceneStart();
				ManagerGame.instance.player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
				// The first attempt without a chainsaw plays conversation A and later attempts
				// play B.
				if(Get("conv_01_look_archivesdoorA") != "1"){
					Set("conv_01_look_archivesdoorA", "1");
					yield return StartCoroutine(RunConversation("conv_01_look_archivesdoorA"));
				}
				else{
					yield return StartCoroutine(RunConversation("conv_01_look_archivesdoorB"));
				}
				ManagerGame.instance.CutsceneEnd();
			}
			else{
				ObjectPlayer player = ManagerGame.instance.player;
				ObjectGame lockpickDoor = GetObjectGame("ObjectGameLockPickDoor");
				ActionBase archivesTransition = GetAction("ActionLevelTransition");
				
				// Only the human form can pick the lock; the wolf form just gets a conversation.
				if(player.GetForm() == PLAYER_FORM.HUMAN){
					ManagerGame.instance.CutsceneStart();
					if(Get("01_ArchivesFirst") != "1"){
						yield return StartCoroutine(RunConversation("conv_01_use_archivesdoor_Lucas"));
					}
					player.ChangeState((int)PLAYER_STATE.INTERACT_BEGIN);
					while(player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_BEGIN){
						yield return true;
					}
					ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_dial");
					// After the dial sound, waits until the player is back to standing before
					// opening the door.
					while(player.GetCurrentState() != (int)PLAYER_STATE.STAND){
						yield return true;
					}
					lockpickDoor.ChangeState((int)ObjectGameLockPickDoor.STATE.OPEN);
					// The first time only, the player walks through after a pause; the flag is set
					// afterwards, so later uses skip the intro conversation and the walk.
					if(Get("01_ArchivesFirst") != "1"){
						yield return new WaitForSeconds(0.5f);
						player.ChangeState((int)PLAYER_STATE.WALK);
						while(player.GetCurrentState() == (int)PLAYER_STATE.WALK){
							yield return true;
						}
						yield return new WaitForSeconds(0.5f);
					}
					Set("01_ArchivesFirst", "1");
					ManagerGame.instance.CutsceneEnd();
					// The level transition action is fired directly as if the player had entered
					// it.
					archivesTransition.Trigger(null, null, ACTION_TYPE.PLAYER_ENTER);
				}
				else{
					yield return StartCoroutine(RunConversation("conv_01_use_archivesdoor_Wolf"));
				}
			}
		}
	}
	
	private IEnumerator ArchivesDoorTransition(){
		ObjectGame lockpickDoor = GetObjectGame("ObjectGameLockPickDoor");
		ObjectPlayer player = ManagerGame.instance.player;
		Debug.Log("ArchivesDoorTransition " + ScriptMain.instance.levelTransitioning + " " + ManagerGame.instance.IsResetting() + " " + ScriptMain.instance.GetLastLevel());

		// Applies only during a level transition or reset when the last level was 8. The door is
		// shown open, then unlocked once the transition is over and the player is interactive.
		if(ScriptMain.instance.levelTransitioning || ManagerGame.instance.IsResetting()){
			if(ScriptMain.instance.GetLastLevel() == 8){
				lockpickDoor.ChangeState((int)ObjectGameLockPickDoor.STATE.OPEN);
				while(ManagerGame.instance.IsTransitioning() || player.GetMode() != ObjectPlayer.MODE.INTERACTIVE){
					yield return true;
				}
				lockpickDoor.ChangeState((int)ObjectGameLockPickDoor.STATE.UNLOCKED);
			}
		}
	}

	private IEnumerator Credits(){
		// The thief-kit check decides whether conversation A plays; this calls GotoNextLevel(1,
		// 50).
		bool creditsCondition = ScriptInventory.HasInventory(ScriptInventory.INVENTORY.PRO_THIEF_KIT);
		yield return StartCoroutine(Credits(2, 50, "conv_01_creditsA", creditsCondition));
	}

	private IEnumerator LootSafe_01_14(){
		ObjectPlayer player = ManagerGame.instance.player;

		ManagerGame.instance.CutsceneStart();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);
		// The player stays in cutscene mode through the conversation, then receives the quest, the
		// photo item and the evidence before control returns.
		yield return StartCoroutine(RunConversation("conv_01_14_loot_safe"));
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_3);
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.HORRIFYING_PHOTO, false);
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.HORRIFYING_PHOTO);
		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		ManagerGame.instance.CutsceneEnd();
		yield return false;
	}

	private IEnumerator UpdateBubbleGrim(){
		ObjectGameBubble bubble = GetBubbleCaller();
		if(bubble){
			// The bubble shows COMPLETE only while the DEFEAT_GRIM quest is active and the
			// moonlight dialog has not started; otherwise it is OFF. No bubble caller means
			// nothing changes.
			if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.DEFEAT_GRIM) && !runningGrimBattle){
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
		}
		yield return false;
	}

	private IEnumerator TriggerAlarm(){
		runningAlarm = true;
		// Each cycle fades a translucent red tint on over 1 s, holds it 1 s, fades it off over 1 s
		// and waits 1 s. The yield return true lines each add one frame.
		while(runningAlarm){
			Color tintColor = new Color(0.7f, 0.0f, 0.0f, 0.35f);
			ScriptMenuGame.instance.FadeOnTint(tintColor, 1.0f);
			yield return new WaitForSeconds(1.0f);
			yield return true;
			ScriptMenuGame.instance.FadeOffTint(1.0f);
			yield return new WaitForSeconds(1.0f);
			yield return true;
		}
		yield return false;
	}
	
	private IEnumerator ChangeFormAmuletFirst(){
		// The wolf form is set only after the comic has been shown.
		while(!ScriptMenuGameMain.instance.ComicShown()){
			yield return true;
		}
		ObjectPlayer player = ManagerGame.instance.player;
		player.SetForm(PLAYER_FORM.WOLF);
		yield return false;
	}
}
