/*
 * Scripts the city hall rooms: Awake binds named callbacks to this class's coroutines, and
 * OnEnterScene and OnResetScene branch on the current scene name to run that room's cutscene or
 * setup. Progress is kept in string flags read with Get and written with Set; BossBattle_08_10
 * moves from "0" to "1" in the intro and to "2" after the chandelier sequence, and it decides
 * which boss coroutine later visits start. The alphonseFightRunning field is shared by the boss
 * coroutines, LightFall and UpdateBubbleAlphonse, and each change to it in the continue and
 * chandelier paths is followed by ObjectGameBubble.RefreshAll. Cutscenes are wrapped in
 * CutsceneStart and CutsceneEnd, and they wait on walks, state changes and conversations by
 * yielding once per frame.
 */
using UnityEngine;
using System.Collections;

public class SceneLevel_08_cityhall : SceneLevel
{
	/// <summary>
	/// True while the 08_10 boss fight is running. It is an ordinary field and is not saved in the
	/// flags, so CutsceneAlContinue sets it again on re-entry mid-fight. It is set in
	/// CutsceneAlIntro and CutsceneAlContinue, cleared in LightFall, and read only by
	/// UpdateBubbleAlphonse.
	/// </summary>
	private bool alphonseFightRunning;

	protected override void Awake ()
	{
		base.Awake ();
		
		// Expose script functions
		this.ExposeScript("LightFall", new SceneBase.SceneScriptDelegate(LightFall));
		this.ExposeScript("ShowWolfTransform", new SceneBase.SceneScriptDelegate(ShowWolfTransform));
		this.ExposeScript("BossDoor", new SceneBase.SceneScriptDelegate(BossDoor));
		this.ExposeScript("GetKeycard", new SceneBase.SceneScriptDelegate(GetKeycard));
		this.ExposeScript("GetEvidence", new SceneBase.SceneScriptDelegate(GetEvidence));
		this.ExposeScript("Credits", new SceneBase.SceneScriptDelegate(Credits));
        this.ExposeScript("AlphonseTaunt", new SceneBase.SceneScriptDelegate(AlphonseTaunt));
        this.ExposeScript("TalkMayor", new SceneBase.SceneScriptDelegate(TalkMayor));
        this.ExposeScript("UpdateBubbleBruce", new SceneBase.SceneScriptDelegate(UpdateBubbleBruce));

        this.ExposeScript("UpdateBubbleAlphonse", new SceneBase.SceneScriptDelegate(UpdateBubbleAlphonse));
    }

	protected override void Start()
	{
		base.Start();	
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}
	
	protected override IEnumerator OnEnterScene()
	{
		// Dispatch by room. Each coroutine here is started but not yielded, so OnEnterScene goes
		// on to finish while the cutscene keeps running on its own.
		if(ManagerGame.instance.GetSceneName() == "08_10")
		{
			// Entering 08_10 counts as finishing the office search, the keycards and the unlock.
			// DEFEAT_ALPHONSE is added only when it isn't already active, so re-entering never
			// adds a second copy.
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.UNLOCK_MAYORS_OFFICE);
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_MAYORS_OFFICE);
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_KEYCARDS);
			
			if(!ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE))
			{
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE);	
			}
			
			// "0" is the first visit and plays the full intro, "1" is a return in mid-fight, and
			// "2" means Alphonse is beaten, so only the fallen chandelier is shown. Any other
			// value starts no coroutine at all.
			if(Get("BossBattle_08_10") == "0")
			{
				StartCoroutine(CutsceneAlIntro());
			}	
			else if(Get("BossBattle_08_10") == "1")
			{
				StartCoroutine(CutsceneAlContinue());
			}	
			else if(Get("BossBattle_08_10") == "2")
			{
				StartCoroutine(AlBattleDone());
			}			
		}
        else if (ManagerGame.instance.GetSceneName() == "08_13")
        {
            // DO NOTHING DONT HIDE ALPHONSE!!!
        }
        else if (ManagerGame.instance.GetSceneName() == "08_01")
        {
            // Guarded in the same way, so entering 08_01 again does not add the quest a second
            // time.
            if(!ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.FIND_MAYORS_OFFICE))
            {
                ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.FIND_MAYORS_OFFICE);
            }
        }
        else if (ManagerGame.instance.GetSceneName() == "08_02")
		{
			// Fetched before the branch because both paths need Alphonse, one to play the meeting
			// and the other to remove him.
			ObjectNPC al = this.GetObjectNPC("ObjectNPCAlphonse");
			
			if(Get ("FirstTimeBruceAlphonse") == "0")
			{
				// The flag is set before the cutscene plays, so re-entering 08_02 after this point
				// takes the else path and only removes Alphonse.
				Set("FirstTimeBruceAlphonse", "1");
			
				ObjectGame handScannerDoor = this.GetObjectGame("ObjectGameHandScannerDoorAlphonse");
				ObjectPlayer player = ManagerGame.instance.player;
				Waypoint alWaypoint = GetWaypoint("WaypointAlphonse1");
				// The door and Alphonse are staged before WaitTransition, so the room already
				// looks right when it appears.
				handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPENED);
				al.FaceDirection(DIRECTION.RIGHT);
				yield return StartCoroutine (WaitTransition());
				
				player.SetMode(ObjectPlayer.MODE.CUTSCENE);
				yield return StartCoroutine(RunConversation("conv_alphonse_bruce"));
				al.WalkTo(alWaypoint.gameObject, true);
			
				// Polls once per frame until the walk ends. Only then is Alphonse sent to limbo
				// and the door closed behind him.
				while(al.WalkingToPoint())
				{
					yield return true;
				}
				ObjectBase.SendToLimbo(al.gameObject);
				handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSE);
				
				player.SetMode(ObjectPlayer.MODE.INTERACTIVE);	
			}
			else
			{
				ObjectBase.SendToLimbo(al.gameObject);
			}
		}

        yield return false;
	}
	
	protected override IEnumerator OnResetScene()
	{
		// A reset only restages the room while the fight is in progress ("1"). Before the fight or
		// after it, a reset does nothing here.
		if(ManagerGame.instance.GetSceneName() == "08_10")
		{
			if(Get("BossBattle_08_10") == "1")
			{
				StartCoroutine(AlReset());
			}
		}

		yield return false;
	}
	
	/// <summary>
	/// First boss encounter. Both chandelier tiles are hidden until LightFall shows them. The flags
	/// are written before the conversation, so any later entry or reset finds "1" and goes to
	/// CutsceneAlContinue or AlReset. The door is locked, the map menu is turned off, and the room
	/// exit is blocked for the length of the fight.
	/// </summary>
	IEnumerator CutsceneAlIntro()
	{
		ObjectGame handScannerDoor1 = this.GetObjectGame("ObjectGameHandScannerDoor1");
		Waypoint alphonseWalkTo = GetWaypoint("WaypointAlphonseWalkToBegin");
		ObjectNPC al = this.GetObjectNPC("ObjectNPCAlphonse");
		
		ObjectTile lightDown = this.GetObjectTile("ChandelierDown");
		ObjectTile lightUp = this.GetObjectTile("ChandelierUp");
		lightDown.HideSprite(true);
		lightUp.HideSprite(true);
		
        al.FaceDirection(DIRECTION.DOWN);
		yield return StartCoroutine(WaitTransition());
		ManagerGame.instance.CutsceneStart();

        ScriptMain.instance.managerAudio.SwitchMusic("boss");

		handScannerDoor1.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);
		al.SetMindset((int)ObjectNPCAlphonse.MINDSET.BOSS_FIGHT1);
		Set("BossBattle_08_10", "1");	
		Set("08_10_DoorBlocked", "1");
		Set ("MenuMapEnabled", "0");
		
		// Looks for the exit's ActionRoomTransition under the door's parent. If none is found, no
		// transition is blocked here.
		ActionRoomTransition actionTransition = handScannerDoor1.transform.parent.GetComponentInChildren(typeof(ActionRoomTransition)) as ActionRoomTransition;
		if(actionTransition)
			actionTransition.blockTransition = true;
		
		BossFightBegin();
		
		yield return StartCoroutine(RunConversation("conv_08_10_alphonse_introA"));
		al.WalkTo(alphonseWalkTo.gameObject, true);
		
		while(al.WalkingToPoint())
		{
			yield return true;
		}
		
		// The fight flag is set only after Alphonse reaches his starting waypoint, so his bubble
		// stays off during the walk.
		alphonseFightRunning = true;
		yield return StartCoroutine(RunConversation("conv_08_10_alphonse_introB"));		
		ManagerGame.instance.CutsceneEnd();

        yield return false;
	}
	
	/// <summary>
	/// Return to 08_10 while the fight is running. The flags are already "1" from the intro, so
	/// none are written. JumpTo puts Alphonse straight at the end waypoint instead of walking him
	/// there. The field and the bubbles are refreshed before WaitTransition.
	/// </summary>
	IEnumerator CutsceneAlContinue()
	{
		ObjectGame handScannerDoor1 = this.GetObjectGame("ObjectGameHandScannerDoor1");
		Waypoint alphonseWalkTo = GetWaypoint("WaypointAlphonseWalkToEnd");
		ObjectNPC al = this.GetObjectNPC("ObjectNPCAlphonse");
		
		ObjectTile lightDown = this.GetObjectTile("ChandelierDown");
		ObjectTile lightUp = this.GetObjectTile("ChandelierUp");
		lightDown.HideSprite(true);
		lightUp.HideSprite(true);
        alphonseFightRunning = true;
        ObjectGameBubble.RefreshAll();
		yield return StartCoroutine (WaitTransition());

        ScriptMain.instance.managerAudio.SwitchMusic("boss");

		handScannerDoor1.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);
		al.SetMindset((int)ObjectNPCAlphonse.MINDSET.BOSS_FIGHT1);
		al.JumpTo(alphonseWalkTo.gameObject);
		BossFightBegin();

        yield return false;
	}
	
	/// <summary>
	/// Restages the fight after a reset. It is like CutsceneAlContinue but touches neither the
	/// music nor alphonseFightRunning, and the door is locked only after the transition.
	/// </summary>
	IEnumerator AlReset()
	{
		ObjectGame handScannerDoor1 = this.GetObjectGame("ObjectGameHandScannerDoor1");
		Waypoint alphonseWalkTo = GetWaypoint("WaypointAlphonseWalkToEnd");
		ObjectNPC al = this.GetObjectNPC("ObjectNPCAlphonse");
		
		ObjectTile lightDown = this.GetObjectTile("ChandelierDown");
		ObjectTile lightUp = this.GetObjectTile("ChandelierUp");
		lightDown.HideSprite(true);
		lightUp.HideSprite(true);
		
		BossFightBegin();
		
		al.FaceDirection(DIRECTION.DOWN);
		al.SetMindset((int)ObjectNPCAlphonse.MINDSET.BOSS_FIGHT1);
		al.JumpTo(alphonseWalkTo.gameObject);
		
		yield return StartCoroutine (WaitTransition());
		handScannerDoor1.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);

        yield return false;
	}
	
	/// <summary>
	/// The fight is over: the hanging chandelier stays hidden and the fallen one is shown.
	/// </summary>
	IEnumerator AlBattleDone()
	{
		ObjectTile lightUp = this.GetObjectTile("ChandelierUp");
		lightUp.HideSprite(true);
		ObjectTile lightDown = this.GetObjectTile("ChandelierDown");
		lightDown.HideSprite(false);

        yield return false;
	}
	
	IEnumerator LightFall()
	{
		// Runs once per save. The flag is set first, so calling it again while the sequence plays
		// does nothing.
		if(Get ("LightFall_08_10") == "0")
		{
			Set("LightFall_08_10", "1");
			
			// The bubble turns off as soon as the sequence begins, because UpdateBubbleAlphonse
			// reads this field when RefreshAll runs.
			alphonseFightRunning = false;
            ObjectGameBubble.RefreshAll();
			
			ObjectTile lightUp = this.GetObjectTile("ChandelierUp");
			ObjectTile lightDown = this.GetObjectTile("ChandelierDown");
			
			ObjectNPC al = GetObjectNPC("ObjectNPCAlphonse");
			
			Waypoint waypointAlphonseCharge = GetWaypoint("WaypointAlphonseCharge");
			Waypoint waypointAlphonseRecoil = GetWaypoint("WaypointAlphonseRecoil");
			Waypoint waypointLucasChandelier = GetWaypoint("WaypointLucasChandelier");
			Waypoint waypointLucasDodge = GetWaypoint("WaypointLucasDodge");
			
			ObjectGame handScannerDoor1 = this.GetObjectGame("ObjectGameHandScannerDoor1");

			ObjectPlayer player = ManagerGame.instance.player;

			ObjectGameMoonlight moonlight = this.GetObjectGame("ObjectGameMoonlight").GetComponent<ObjectGameMoonlight>();

			// The three emitters are created now at the landing spot but emit only when the
			// chandelier hits.
			ParticleEmitter explosion1 = this.SpawnParticleEffect("ParticleJunk", lightDown.transform.position);
			ParticleEmitter explosion2 = this.SpawnParticleEffect("ParticleJunk", lightDown.transform.position);
			ParticleEmitter explosion3 = this.SpawnParticleEffect("ParticleJunk", lightDown.transform.position);
			
			// Vector3 is a struct, so the position is copied, changed and assigned back. With a
			// landing x of 5, the three bursts sit at 4, 5 and 6.
			Vector3 explosion2Pos = explosion2.transform.position;
			explosion2Pos.x -= 1;
			explosion2.transform.position = explosion2Pos;
			
			Vector3 explosion3Pos = explosion3.transform.position;
			explosion3Pos.x += 1;
			explosion3.transform.position = explosion3Pos;
			
            player.SetMode(ObjectPlayer.MODE.CUTSCENE);
            ScriptMenuGame.instance.BeginCutscene();
			ManagerGame.instance.CutsceneStart();

            player.FaceDirection(DIRECTION.UP);
			yield return StartCoroutine(RunConversation("conv_alphonse_08_10_moonlightA", true));
			
			// The moonlight is toggled between the conversations, and each toggle is followed by a
			// one-second pause.
			moonlight.ToggleState();
			yield return new WaitForSeconds(1.0f);
			
			yield return StartCoroutine(RunConversation("conv_alphonse_08_10_moonlightB", true));
			
			moonlight.ToggleState();
			yield return new WaitForSeconds(1.0f);
			
			yield return StartCoroutine(RunConversation("conv_alphonse_08_10_moonlightC", true));
			
			player.ChangeForm();
			
			// ChangeForm starts the change. The loop waits for as long as the player is in either
			// transform state, whichever way the change goes.
			while(player.GetCurrentState() == (int)PLAYER_STATE.TRANSFORM_WOLF || player.GetCurrentState() == (int)PLAYER_STATE.TRANSFORM_HUMAN)
			{
				yield return true;
			}
			
			player.FaceDirection(DIRECTION.UP);
			yield return StartCoroutine(RunConversation("conv_alphonse_08_10_moonlightD", true));
			
			al.ChangeState((int)ObjectNPCAlphonse.STATE.STOMP);
            ScriptMain.instance.managerAudio.PlayAudio("sfx_foot_stomp");
			// The screen shake starts 0.45 seconds after the stomp state and its sound begin. The
			// loop below then waits for the stomp state to end before the dash.
			yield return new WaitForSeconds(0.45f);
			ManagerGame.instance.ScreenShake(0.1f, 0.05f, 0.05f);
			
			while(al.GetCurrentState() == (int)ObjectNPCAlphonse.STATE.STOMP)
			{
				yield return true;
			}
			
			al.ChangeState((int)ObjectNPCAlphonse.STATE.START_DASH);
			
			while(al.GetCurrentState() == (int)ObjectNPCAlphonse.STATE.START_DASH)
			{
				yield return true;
			}
			
			// Alphonse charges at speed 3.0 and is later slowed to 2.0 for the recoil.
			al.ChangeSpeed(3.0f);
			
			al.WalkTo(waypointAlphonseCharge.gameObject, true);
			player.WalkTo(waypointLucasDodge.gameObject, true);
			
			// The player's dodge is awaited first so the player turns left at once. If Alphonse is
			// already there, the next loop exits right away.
			while(player.WalkingToPoint())
			{
				yield return true;
			}
			
			player.FaceDirection(DIRECTION.LEFT);
			
			while(al.WalkingToPoint())
			{
				yield return true;
			}
			
			al.ChangeState((int)ObjectNPCAlphonse.STATE.IMPACT_BEGIN);
			ScriptMain.instance.managerAudio.PlayAudio("sfx_wall_thud");
			yield return new WaitForSeconds(0.2f);
			ManagerGame.instance.ScreenShake(0.25f, 0.1f, 0.15f);
			
			while(al.GetCurrentState() == (int)ObjectNPCAlphonse.STATE.IMPACT_BEGIN)
			{
				yield return true;
			}
			
			al.ChangeSpeed(2.0f);
			al.WalkTo(waypointAlphonseRecoil.gameObject, true);
			
			while(al.WalkingToPoint())
			{
				yield return true;
			}
			
			lightUp.HideSprite(false);
			
			// A MovementScripted component is added at runtime to the hanging chandelier. It eases
			// in over 1.2 seconds to Alphonse's current position, after he has finished recoiling.
			MovementScripted lightMover = lightUp.gameObject.AddComponent<MovementScripted>();
			lightMover.UseLocalTransform();
			lightMover.moveTime = 1.2f;
			lightMover.moveType = MovementScripted.MOVE_TYPE.EASE_IN;
			lightMover.MoveToPosition(al.transform.position);
			
			ManagerGame.instance.player.FaceDirection(al.transform.position);
			
            ScriptMain.instance.managerAudio.SwitchMusic(string.Empty);
            ScriptMain.instance.managerAudio.PlayAudio("sfx_chandelier_fall");
			while(lightMover.IsMoving())
			{
				yield return true;
			}
			
			// On landing, the scene shakes, the three bursts fire, the hanging tile is swapped for
			// the fallen one, Alphonse is hidden, and the door is set to CLOSED.
			ManagerGame.instance.ScreenShake(0.25f, 0.1f, 0.15f);
			explosion1.Emit();
			explosion2.Emit();
			explosion3.Emit();
			ScriptMain.instance.managerAudio.PlayAudio("sfx_chandelier_crash");
			lightUp.HideSprite(true);
			lightDown.HideSprite(false);
			al.HideSprite(true);
			handScannerDoor1.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED);
			
			yield return StartCoroutine(RunConversation("conv_08_10_alphonse_crushed", true));
			player.WalkTo(waypointLucasChandelier.gameObject, true);
			
			while(player.WalkingToPoint())
			{
				yield return true;
			}
			
			player.FaceDirection(DIRECTION.UP);
			yield return new WaitForSeconds(0.5f);
			
			al.ChangeState((int)ObjectNPCAlphonse.STATE.CHANDELIER);
			
			while(al.GetCurrentState() == (int)ObjectNPCAlphonse.STATE.CHANDELIER)
			{
				yield return true;
			}
			
            // Shows a comic and waits each frame until the menu reports it is no longer showing.
            ScriptMenuGame.instance.LoadCutsceneComic(ScriptComic.COMIC.COMIC_12);
			while(ScriptMenuGame.instance.GetShowCutsceneComic())
			{
				yield return true;
			}
			
			ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.HONOURARY_MAYOR);
			
			// The Alphonse-specific component is needed for SetForm and JumpUp. Alphonse ends in
			// wolf form and the player in human form.
			ObjectNPCAlphonse alComponent = al.GetComponent<ObjectNPCAlphonse>();
			alComponent.ChangeState((int)ObjectNPCAlphonse.STATE.STAND);
			alComponent.SetForm(PLAYER_FORM.WOLF);
			player.SetForm(PLAYER_FORM.HUMAN);
			
			yield return StartCoroutine(RunConversation("conv_08_10_alphonse_wolf", true));
			
			alComponent.JumpUp();
			while(alComponent.IsJumping())
			{
				yield return true;	
			}
			
			yield return StartCoroutine(RunConversation("conv_08_10_alphonse_exited"));
			
			// Records the defeat. Flag "2" makes later entries run AlBattleDone. The exit and the
			// map are restored, the room is marked complete, and the quest is closed.
			Set("BossBattle_08_10", "2");
			Set("08_10_DoorBlocked", "0");
			Set("MenuMapEnabled", "1");
			
			ActionRoomTransition actionTransition = handScannerDoor1.transform.parent.GetComponentInChildren(typeof(ActionRoomTransition)) as ActionRoomTransition;
			if(actionTransition)
				actionTransition.blockTransition = false;
				
			ScriptMain.instance.SetCurrentRoomComplete();

            ScriptMain.instance.managerAudio.SwitchMusic("cityhall");

			ManagerGame.instance.CutsceneEnd();

			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE);
			
			ManagerGame.instance.CutsceneEnd();
			player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
			ScriptMenuGame.instance.EndCutscene();
            ObjectBase.SendToLimbo(al.gameObject);
		}
	}
	
	IEnumerator ShowWolfTransform()
	{
		// One-time scene, guarded by its own flag. The door is closed only after the conversation
		// ends.
		if(Get ("AlphonseSeenTransform") == "0")
		{
			Set("AlphonseSeenTransform", "1");
			
			ObjectGame handScannerDoor1 = this.GetObjectGame("ObjectGameHandScannerDoor1");
			ObjectNPC al = this.GetObjectNPC("ObjectNPCAlphonse");
			al.FaceDirection(DIRECTION.DOWN);
			yield return StartCoroutine (WaitTransition());
			ManagerGame.instance.CutsceneStart();
			
			BossFightBegin();
			yield return StartCoroutine(RunConversation("conv_08_10_alphonse_see_transform"));
			handScannerDoor1.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED);
			
			ManagerGame.instance.CutsceneEnd();
		}

        yield return false;
	}
	
	IEnumerator BossDoor()
	{
		// Only reacts while the fight is running. BossDoor_08_10 steps from "0" to "1" to "2"
		// across attempts, and each step plays a different response. The CutsceneStart here is
		// matched by a CutsceneEnd in every branch.
		if(Get("BossBattle_08_10") == "1")
		{
			ManagerGame.instance.CutsceneStart();
			if(Get ("BossDoor_08_10") == "0")
			{
				// First attempt: one conversation, and then the game is saved.
				Set("BossDoor_08_10", "1");
				yield return StartCoroutine(RunConversation("conv_08_10_bossdoor1"));
				ManagerGame.instance.CutsceneEnd();
				ScriptMain.instance.SaveGame();
			}
			else if(Get ("BossDoor_08_10") == "1")
			{
				// Second attempt: 08_10_DoorBlocked is cleared, the exit's transition is blocked,
				// and the game is saved.
				Set("BossDoor_08_10", "2");
				yield return StartCoroutine(RunConversation("conv_08_10_bossdoor2"));
				Set("08_10_DoorBlocked", "0");
				
				ObjectGame handScannerDoor1 = this.GetObjectGame("ObjectGameHandScannerDoor1");
				
				ActionRoomTransition actionTransition = handScannerDoor1.transform.parent.GetComponentInChildren(typeof(ActionRoomTransition)) as ActionRoomTransition;
				if(actionTransition)
					actionTransition.blockTransition = true;
				
				ManagerGame.instance.CutsceneEnd();
				ScriptMain.instance.SaveGame();	
			}
			else
			{
				// Third and later attempts. After one frame, the code waits for any walk already
				// in progress, so the new WalkTo is given only after it ends.
				yield return new WaitForEndOfFrame();
				
				while(ManagerGame.instance.player.WalkingToPoint())
				{
					yield return true;	
				}
				
				Waypoint resetEnd = GetWaypoint("WaypointResetEnd1");
				// The walk back to WaypointResetEnd1 and the conversation run together. The loop
				// below covers a walk that outlasts the conversation.
				ManagerGame.instance.player.WalkTo(resetEnd.gameObject, true);
				yield return StartCoroutine(RunConversation("conv_08_10_bossdoor3"));
				
				while(ManagerGame.instance.player.WalkingToPoint())
				{
					yield return true;	
				}
				
				ManagerGame.instance.CutsceneEnd();
			}
		}

        yield return false;		
	}

	/// <summary>
	/// Picks the first of Keycard1 to Keycard4 that the lookup finds, testing them in that order.
	/// Unity's bool conversion makes a missing object count as false. For example, if Keycard1 is
	/// not found and Keycard2 is, KEYCARD_2 is granted. keycard_inv is left at TOTAL only when none
	/// is found, and then inventory stays null, so nothing runs. The same happens if the found
	/// object has no ObjectGameInventory.
	/// </summary>
	IEnumerator GetKeycard()
	{
		ObjectGame keycard1 = this.GetObjectGame("Keycard1");
		ObjectGame keycard2 = this.GetObjectGame("Keycard2");
		ObjectGame keycard3 = this.GetObjectGame("Keycard3");
		ObjectGame keycard4 = this.GetObjectGame("Keycard4");
		
		ObjectGameInventory inventory = null;
		ScriptInventory.INVENTORY keycard_inv = ScriptInventory.INVENTORY.TOTAL;
		if(keycard1)
		{
			inventory = keycard1.GetComponent<ObjectGameInventory>();
			keycard_inv = ScriptInventory.INVENTORY.KEYCARD_1;
		}
		else if(keycard2)
		{
			inventory = keycard2.GetComponent<ObjectGameInventory>();
			keycard_inv = ScriptInventory.INVENTORY.KEYCARD_2;
		}
		else if(keycard3)
		{
			inventory = keycard3.GetComponent<ObjectGameInventory>();
			keycard_inv = ScriptInventory.INVENTORY.KEYCARD_3;
		}
		else if(keycard4)
		{
			inventory = keycard4.GetComponent<ObjectGameInventory>();
			keycard_inv = ScriptInventory.INVENTORY.KEYCARD_4;
		}
		
		if(inventory)
		{
			ManagerGame.instance.CutsceneStart();
			yield return StartCoroutine(PlayerGetInventory(inventory));
			ScriptInventory.AddInventory(keycard_inv);
			yield return StartCoroutine(RunConversation("conv_08_get_keycard"));
			ManagerGame.instance.CutsceneEnd();
		}
	}
	
	IEnumerator GetEvidence()
	{
		// There is no flag guard, so this only acts while the EvidenceCityHall object can be
		// found. The pickup is turned off before the conversation, and quest, inventory and
		// evidence records are updated after it.
		ObjectGame evidence = this.GetObjectGame("EvidenceCityHall");
		if(evidence)
		{
			evidence.GetComponent<ObjectGameInventory>().ChangeState((int)ObjectGameInventory.STATE.OFF);
			yield return StartCoroutine(RunConversation("conv_08_get_evidence"));
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_CITY_HALL_EVIDENCE);
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE);
			ScriptInventory.AddInventory(ScriptInventory.INVENTORY.BRAKE_SABOTAGE_APPROVAL, false);
            ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.BRAKE_SABOTAGE_APPROVAL);

		}
	}
	
	IEnumerator Credits()
	{
		// The credits condition holds only when both optional quests, SCARE_MAYOR and
		// RETURN_CENSUS_FORM, are complete. It is passed on to the base Credits overload.
		bool creditsCondition = ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.SCARE_MAYOR) &&
								ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_CENSUS_FORM);
		
		yield return StartCoroutine(Credits(7, 50, "conv_08_creditsA", creditsCondition));
	}
	
	IEnumerator AlphonseTaunt()
	{
		// Flips Alphonse between TAUNT and IDLE on each call during the fight, and keeps the
		// current phase in a flag. "0" leads to TAUNT and stores "1", and the next call goes to
		// IDLE and stores "0". Any value other than "0" counts as taunting. The flag is written
		// even if Alphonse isn't found.
		if (Get("BossBattle_08_10") == "1")
        {
			string inTaunt = Get ("BossBattle_08_10_Taunt");
			
			if(inTaunt == "0")
			{
				inTaunt = "1";
				
				ObjectNPC al = GetObjectNPC("ObjectNPCAlphonse");
				if(al)
				{
					al.ChangeState((int)ObjectNPCAlphonse.STATE.TAUNT);	
				}
			}
			else
			{
				inTaunt = "0";
				
				ObjectNPC al = GetObjectNPC("ObjectNPCAlphonse");
				if(al)
				{
					al.ChangeState((int)ObjectNPCAlphonse.STATE.IDLE);	
				}
			}
			
			Set("BossBattle_08_10_Taunt", inTaunt);
		}
		
		yield return false;
	}

    IEnumerator TalkMayor()
    {
		// The human and wolf branches run in parallel and choose matching conversations, with "_w"
		// marking the wolf ones. Each branch checks the same order: first meeting (one flag per
		// form), then active demolition, census taker, returning the census form, cheering the
		// museum guard, finished demolition, and finally the default. The demolition intro flag is
		// shared by both forms, so after seeing the intro in one form, the other form gets A1.
		ObjectPlayer player = ManagerGame.instance.player;
		if (player.GetForm() == PLAYER_FORM.HUMAN)
		{
			if (Get("08_TalkMayorFirst") == "0")
			{
				Set("08_TalkMayorFirst", "1");
				yield return StartCoroutine(RunConversation("conv_08_bruce_intro"));
			}
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION))
            {
                Set("08_TalkMayorFirst", "1");
                if (Get("08_TalkMayorDemolition") == "0")
                {
                    Set("08_TalkMayorDemolition", "1");
                    yield return StartCoroutine(RunConversation("conv_08_bruce_demolition_intro"));
                }
                else
                {
                    yield return StartCoroutine(RunConversation("conv_08_bruce_demolition_A1"));
                }
            }
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER))
            {
                yield return StartCoroutine(RunConversation("conv_08_bruce_guard_badge_hint"));
            }
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_CENSUS_FORM))
            {
                yield return StartCoroutine(RunConversation("conv_08_bruce_return_census"));
            }
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CHEER_MUSEUM_GUARD))
            {
                yield return StartCoroutine(RunConversation("conv_08_bruce_guard_badge"));
            }
            else if (ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION))
            {
                yield return StartCoroutine(RunConversation("conv_08_bruce_post_demolition"));
            }
            else
			{
				yield return StartCoroutine(RunConversation("conv_08_bruce_A1"));
			}
		}
		else
		{
			if(Get("08_TalkMayorFirstWolf") == "0")
			{
				Set("08_TalkMayorFirstWolf", "1");
				yield return StartCoroutine(RunConversation("conv_08_bruce_intro_w"));
			}
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION))
            {
                Set("08_TalkMayorFirstWolf", "1");
                if (Get("08_TalkMayorDemolition") == "0")
                {
                    Set("08_TalkMayorDemolition", "1");
                    yield return StartCoroutine(RunConversation("conv_08_bruce_demolition_intro_w"));
                }
                else
                {
                    yield return StartCoroutine(RunConversation("conv_08_bruce_demolition_A1_w"));
                }
            }
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER))
			{
                yield return StartCoroutine(RunConversation("conv_08_bruce_guard_badge_hint_w"));
            }
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_CENSUS_FORM))
            {
                yield return StartCoroutine(RunConversation("conv_08_bruce_return_census_w"));
            }
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CHEER_MUSEUM_GUARD))
            {
                yield return StartCoroutine(RunConversation("conv_08_bruce_guard_badge_w"));
            }
            else if (ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION))
            {
                yield return StartCoroutine(RunConversation("conv_08_bruce_post_demolition_w"));
            }
            else
			{
				yield return StartCoroutine(RunConversation("conv_08_bruce_A1_w"));
			}
		}
    }

    IEnumerator UpdateBubbleBruce()
    {
        // Sets the state of the bubble that made this call, and does nothing if there is none.
        // INCOMPLETE is used for active demolition or the museum guard quest, COMPLETE for
        // returning the census form, and OFF otherwise. Active census taking also gives OFF
        // because it is checked before the later quests.
        ObjectGameBubble bubble = this.GetBubbleCaller();
        if (bubble)
        {
            if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION))
            {
                bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
            }
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER))
            {
                bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
            }
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_CENSUS_FORM))
            {
                bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
            }
            else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CHEER_MUSEUM_GUARD))
            {
                bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
            }
            else
            {
                bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
            }
        }

        yield return false;
    }

    IEnumerator UpdateBubbleAlphonse()
    {
        // Shows INCOMPLETE while the fight field is true and OFF otherwise. The field is not
        // saved, so the bubble only updates when this runs, for example through
        // ObjectGameBubble.RefreshAll.
        ObjectGameBubble bubble = this.GetBubbleCaller();
        if (bubble)
        {
            if (alphonseFightRunning)
            {
                bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
            }
            else
            {
                bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
            }
        }

        yield return false;
    }
}
