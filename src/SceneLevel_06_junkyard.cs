/*
 * Runs the scripted events of the junkyard level. Awake registers named coroutines with the scene
 * scripting system so they can be started by name. The enter, exit and reset hooks start boss
 * coroutines based on the current room name and a per-room BossBattle flag. Each boss room (06_09,
 * 06_11, 06_12) follows the same string cycle: "0" runs an intro that sets "1", "1" means the
 * fight is in progress and is resumed or restarted, and the room's last smash script sets "2". The
 * GrimSmash set pieces run once, guarded by their own ScriptMain flags, which resets and exits
 * clear to "0" so they replay after a death. The remaining scripts pick biker and Grim
 * conversations and bubble states from quest log and flag values.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Scene script for level 06_junkyard
/// </summary>
public class SceneLevel_06_junkyard : SceneLevel {


	
	// Expose the script to the scene editor
	protected override void Awake()
	{
		// Call the base awake function
		base.Awake();

		// This initializes the scripting system
		ExposeScript("ZapGrim_06_09", new SceneBase.SceneScriptDelegate(ZapGrim_06_09));
		// Each name registered here matches its method name. The GrimSmash1 to GrimSmash7 names
		// are also the ScriptMain flag keys those methods read and set, so renaming one side alone
		// breaks the one-shot guard.
		ExposeScript("GrimSmash1", new SceneBase.SceneScriptDelegate(GrimSmash1));
		ExposeScript("GrimSmash2", new SceneBase.SceneScriptDelegate(GrimSmash2));
		ExposeScript("GrimSmash3", new SceneBase.SceneScriptDelegate(GrimSmash3));
		ExposeScript("GrimSmash4", new SceneBase.SceneScriptDelegate(GrimSmash4));
		ExposeScript("GrimSmash5", new SceneBase.SceneScriptDelegate(GrimSmash5));
		ExposeScript("GrimSmash6", new SceneBase.SceneScriptDelegate(GrimSmash6));
		ExposeScript("GrimSmash7", new SceneBase.SceneScriptDelegate(GrimSmash7));
		ExposeScript("GetEvidence", new SceneBase.SceneScriptDelegate(GetEvidence));
		ExposeScript("TalkBikerA", new SceneBase.SceneScriptDelegate(TalkBikerA));
		ExposeScript("TalkBikerB", new SceneBase.SceneScriptDelegate(TalkBikerB));
		ExposeScript("TalkBikerC", new SceneBase.SceneScriptDelegate(TalkBikerC));
		ExposeScript("TalkGrim", new SceneBase.SceneScriptDelegate(TalkGrim));
		ExposeScript("Credits", new SceneBase.SceneScriptDelegate(Credits));
		// The UpdateBubble scripts only change the bubble returned by GetBubbleCaller, so they do
		// nothing when no bubble invoked them.
		ExposeScript("UpdateBubbleBikerA", new SceneBase.SceneScriptDelegate(UpdateBubbleBikerA));
		ExposeScript("UpdateBubbleBikerB", new SceneBase.SceneScriptDelegate(UpdateBubbleBikerB));
		ExposeScript("UpdateBubbleBikerC", new SceneBase.SceneScriptDelegate(UpdateBubbleBikerC));
		ExposeScript("UpdateBubbleGrimLair", new SceneBase.SceneScriptDelegate(UpdateBubbleGrimLair));
	}
	
	// Use this for initialization
	protected override void Start()
	{
		// Call the base start function
		base.Start ();
	}

	
	// FixedUpdate is called once per physics step
	protected override void FixedUpdate()
	{
		// Call the base fixed update function
		base.FixedUpdate();
	}
	
	/// <summary>
	/// Called when the scene is entered
	/// </summary>
	protected override IEnumerator OnEnterScene()
	{
		// Update grim bosses
		if (ManagerGame.instance.GetSceneName() == "06_09")
		{
			// The battle flag is compared as a string. Any value other than "0", "1" or "2" starts
			// nothing in this room.
			if (Get ("BossBattle_06_09") == "0")
			{
				// Started, not yielded. OnEnterScene carries on at once while the intro waits for
				// the transition on its own.
				StartCoroutine (CutsceneGrimIntro());
			}
			else if (Get ("BossBattle_06_09") == "1")
			{
				// Flag "1" means the fight is already under way, for example on re-entry
				// mid-battle. This restores music and Grim's fight mindset without replaying the
				// intro or its conversation.
				StartCoroutine (CutsceneGrimContinue());
			}
			else if (Get ("BossBattle_06_09") == "2")
			{
				// GrimBattleDone only yields once, so a finished room gets no boss setup at all.
				StartCoroutine (GrimBattleDone());
			}
		}
		// These are separate ifs rather than else-if, but only one room name can match, so at most
		// one block runs per entry.
		if (ManagerGame.instance.GetSceneName() == "06_11")
		{
			if (Get ("BossBattle_06_11") == "0")
			{
				// Intro for the second boss room. It mirrors the first but does no quest updates
				// and no door change.
				StartCoroutine (CutsceneGrimIntro2());
			}
			else if (Get ("BossBattle_06_11") == "1")
			{
				StartCoroutine (CutsceneGrimContinue2());
			}
			else if (Get ("BossBattle_06_11") == "2")
			{
				StartCoroutine (GrimBattleDone2());
			}
		}
		if (ManagerGame.instance.GetSceneName() == "06_12")
		{
			if (Get ("BossBattle_06_12") == "0")
			{
				// Intro for the third boss room, with the same shape as CutsceneGrimIntro2.
				StartCoroutine (CutsceneGrimIntro3());
			}
			else if (Get ("BossBattle_06_12") == "1")
			{
				StartCoroutine (CutsceneGrimContinue3());
			}
			else if (Get ("BossBattle_06_12") == "2")
			{
				StartCoroutine (GrimBattleDone3());
			}
		}
			
		//If he's scared make him leave
		if(ManagerGame.instance.GetSceneName() == "06_01")
		{	
			// Scared-biker flag "1" means TalkBikerA has already sent the biker away, so his NPC
			// is removed on every later entry. In that case the head-to-lair quest is not handled
			// here.
			if(Get("01_06_ScaredBiker") == "1")
			{
				// Looked up by the generic name "ObjectNPC". The null check below tolerates the
				// object being absent.
				ObjectNPC biker = GetObjectNPC("ObjectNPC");

				if(biker)
				{
					ObjectBase.SendToLimbo(biker.gameObject);
				}
			}
			else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTMAIN.HEAD_TO_GRIMS_LAIR))
			{
				// QuestAdded guards this, so the quest and its conversation happen only the first
				// time 06_01 is entered without the scared flag.
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.HEAD_TO_GRIMS_LAIR);	
				// Unlike the boss coroutines this conversation is yielded, so OnEnterScene does
				// not finish until it ends.
				yield return StartCoroutine(RunConversation("conv_06_head_grims_lair"));
			}
		}
		// In a Unity coroutine, yielding a plain bool just waits one frame before the hook
		// completes.
		yield return false;
	}
	
	/// <summary>
	/// Called when scene is exited
	/// </summary>
	protected override IEnumerator OnExitScene()
	{
		// We've left the battle

		if (ManagerGame.instance.GetSceneName() == "06_11")
		{
			// Leaving 06_11 mid-fight ends the boss fight and clears both smash flags so the set
			// pieces run again. The battle flag stays "1", so re-entry goes through
			// CutsceneGrimContinue2.
			if (Get ("BossBattle_06_11") == "1")
			{
				BossFightEnd();	

				ScriptMain.instance.Set ("GrimSmash4", "0");
				ScriptMain.instance.Set ("GrimSmash5", "0");
			}
		}
		if (ManagerGame.instance.GetSceneName() == "06_12")
		{
			// The 06_12 exit clears its two smash flags the same way. This block calls no
			// BossFightEnd.
			if (Get ("BossBattle_06_12") == "1")
			{
				ScriptMain.instance.Set ("GrimSmash6", "0");
				ScriptMain.instance.Set ("GrimSmash7", "0");
			}
		}

		yield return false;	
	}

	/// <summary>
	/// Called when scene is reset.
	/// </summary>
	protected override IEnumerator OnResetScene()
	{
		// Start the grim fight after a reset
		if (ManagerGame.instance.GetSceneName() == "06_09")
		{
			// Only a reset during an active fight restarts it. Intro ("0") and finished ("2")
			// states are left to OnEnterScene.
			if (Get ("BossBattle_06_09") ==	"1")
			{
				StartCoroutine (GrimReset());
			}
		}

		if (ManagerGame.instance.GetSceneName() == "06_11")
		{
			if (Get ("BossBattle_06_11") ==	"1")
			{
				StartCoroutine (GrimReset2());
			}
		}

		if (ManagerGame.instance.GetSceneName() == "06_12")
		{
			if (Get ("BossBattle_06_12") ==	"1")
			{
				StartCoroutine (GrimReset3());
			}
		}

		yield return false;	
	}
	
	// Grim time!
	IEnumerator CutsceneGrimIntro()
	{
		// Both lookups are dereferenced later without null checks, so the room must contain
		// objects with exactly these names.
		ObjectGame handScannerDoor = GetObjectGame("ObjectGameHandScannerDoor");
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");

		// The quest changes happen once. After DEFEAT_GRIM_ON_HOME_TURF is active, later calls
		// skip straight to the fight setup.
		if(!ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.DEFEAT_GRIM_ON_HOME_TURF))
		{
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_JUNKYARD_EVIDENCE);
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.HEAD_TO_GRIMS_LAIR);
			
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.DEFEAT_GRIM_ON_HOME_TURF);
		}

		// Done before the transition wait, while the music, door and mindset changes below happen
		// after it.
		grim.FaceDirection(DIRECTION.LEFT);

		yield return StartCoroutine (WaitTransition());	

		// Everything up to CutsceneEnd runs inside the cutscene, including the optional pre-fight
		// conversation.
		ManagerGame.instance.CutsceneStart();

		ScriptMain.instance.managerAudio.SwitchMusic("boss");

		// The continue and reset paths set the same INACTIVE door state, so the door ends up the
		// same whichever way the 06_09 fight is entered.
		handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.INACTIVE);
		grim.SetMindset((int)ObjectNPCGrim.MINDSET.BOSS_FIGHT2);
		// Marks the fight as in progress. From here on, entering or resetting 06_09 goes through
		// CutsceneGrimContinue or GrimReset instead of this intro.
		Set ("BossBattle_06_09", "1");

		// Only GrimSmash7, at the end of the last fight, sets this back to "1", so the map stays
		// disabled across all three boss rooms.
		Set ("MenuMapEnabled", "0");

		// Begin the boss fight
		BossFightBegin ();

		// The flag is set unconditionally afterwards, so this conversation plays only on the first
		// intro.
		if(Get ("GrimPreFightConversationA") != "1")
		{
			yield return StartCoroutine(RunConversation("conv_grim_06_PreFightA"));
		}
		Set("GrimPreFightConversationA", "1");

		ManagerGame.instance.CutsceneEnd();

		yield return false;
	}
	
	IEnumerator CutsceneGrimContinue()
	{
		ObjectGame handScannerDoor = GetObjectGame("ObjectGameHandScannerDoor");
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");

		// If the second set piece has already run, its smashed door is removed again and Grim
		// faces down, restoring what GrimSmash2 left behind.
		if(Get ("GrimSmash2") == "1")
		{
			// Not null-checked. The room must contain GrimSmashDoor1 whenever GrimSmash2 is "1".
			ObjectTile grimDoor = GetObjectTile("GrimSmashDoor1");
			ObjectBase.SendToLimbo(grimDoor.gameObject);

			if(grim)
			{
				grim.FaceDirection(DIRECTION.DOWN);
			}
		}

		// Music and fight state are applied after the transition, as in the intro.
		yield return StartCoroutine (WaitTransition());	

		ScriptMain.instance.managerAudio.SwitchMusic("boss");

		handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.INACTIVE);
		// Without the BOSS_FIGHT2 mindset, re-entering would leave Grim in whatever mindset the
		// scene loads him with.
		grim.SetMindset((int)ObjectNPCGrim.MINDSET.BOSS_FIGHT2);

		yield return false;
	}
	
	/// <summary>
	/// Yields a single frame and ends, with no other effect.
	/// </summary>
	IEnumerator CutsceneGrimOutro()
	{
		yield return false;	
	}
	
	// After a death and reset, restart the grim battle
	IEnumerator GrimReset()
	{
		ObjectGame handScannerDoor = GetObjectGame("ObjectGameHandScannerDoor");
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");

		// The fight is restarted before the smash flags are cleared and before waiting for the
		// transition.
		BossFightBegin ();	

		// Clearing all three flags lets GrimSmash1 to GrimSmash3 replay from the start. The battle
		// flag stays "1", so later resets keep coming here.
		ScriptMain.instance.Set ("GrimSmash1", "0");
		ScriptMain.instance.Set ("GrimSmash2", "0");
		ScriptMain.instance.Set ("GrimSmash3", "0");

		// Grim faces left, the same direction the intro gives him.
		grim.FaceDirection(DIRECTION.LEFT);
		yield return StartCoroutine (WaitTransition());	
		handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.INACTIVE);
		grim.SetMindset((int)ObjectNPCGrim.MINDSET.BOSS_FIGHT2);

		yield return false;
	}
	
	/// <summary>
	/// Reached for a finished 06_09. It only waits one frame.
	/// </summary>
	IEnumerator GrimBattleDone()
	{
		yield return false;	
	}

	IEnumerator CutsceneGrimIntro2()
	{
		// The later intros wait for the transition before starting the cutscene, whereas
		// CutsceneGrimIntro sets Grim's facing first.
		yield return StartCoroutine (WaitTransition());
		ManagerGame.instance.CutsceneStart();
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
		ScriptMain.instance.managerAudio.SwitchMusic("boss");
		grim.SetMindset((int)ObjectNPCGrim.MINDSET.BOSS_FIGHT2);
		// From now on 06_11 resumes through CutsceneGrimContinue2, and resets go through
		// GrimReset2.
		Set ("BossBattle_06_11", "1");
		BossFightBegin ();
		ManagerGame.instance.CutsceneEnd();
		yield return false;
	}

	IEnumerator CutsceneGrimContinue2()
	{
		// Grim faces down on resume whatever the smash progress. Only CutsceneGrimContinue checks
		// a smash flag first.
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");

		if(grim)
		{
			grim.FaceDirection(DIRECTION.DOWN);
		}
		
		yield return StartCoroutine (WaitTransition());	
		
		ScriptMain.instance.managerAudio.SwitchMusic("boss");

		yield return false;
	}

	IEnumerator GrimBattleDone2()
	{
		yield return false;	
	}
	
	// After a death and reset, restart the grim battle
	IEnumerator GrimReset2()
	{
		// Same reset pattern as GrimReset, covering only the two 06_11 set pieces and without a
		// door change.
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");

		BossFightBegin ();	
		
		ScriptMain.instance.Set ("GrimSmash4", "0");
		ScriptMain.instance.Set ("GrimSmash5", "0");
		
		yield return StartCoroutine (WaitTransition());	
		
		// The mindset is applied after the transition wait, so the fight logic resumes once the
		// room is shown.
		grim.SetMindset((int)ObjectNPCGrim.MINDSET.BOSS_FIGHT2);
		
		yield return false;
	}

	IEnumerator CutsceneGrimIntro3()
	{
		yield return StartCoroutine (WaitTransition());
		ManagerGame.instance.CutsceneStart();
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
		ScriptMain.instance.managerAudio.SwitchMusic("boss");
		grim.SetMindset((int)ObjectNPCGrim.MINDSET.BOSS_FIGHT2);
		// Marks 06_12 as in progress. GrimSmash7 later moves it to "2".
		Set ("BossBattle_06_12", "1");
		BossFightBegin ();
		ManagerGame.instance.CutsceneEnd();

		yield return false;
	}

	IEnumerator CutsceneGrimContinue3()
	{
		// Grim faces down on resume, as in CutsceneGrimContinue2.
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
		
		if(grim)
		{
			grim.FaceDirection(DIRECTION.DOWN);
		}
		
		yield return StartCoroutine (WaitTransition());	
		ScriptMain.instance.managerAudio.SwitchMusic("boss");

		yield return false;
	}
		
	IEnumerator GrimBattleDone3()
	{
		yield return false;	
	}

	// After a death and reset, restart the grim battle
	IEnumerator GrimReset3()
	{
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
		
		BossFightBegin ();	
		
		// Clears the two 06_12 smash flags so GrimSmash6 and GrimSmash7 replay after a death.
		ScriptMain.instance.Set ("GrimSmash6", "0");
		ScriptMain.instance.Set ("GrimSmash7", "0");

		yield return StartCoroutine (WaitTransition());	
		
		grim.SetMindset((int)ObjectNPCGrim.MINDSET.BOSS_FIGHT2);
		
		yield return false;
	}
	// Zap grim with electricity
	IEnumerator ZapGrim_06_09()
	{
		// Unlike the GrimSmash scripts, this has no flag guard or cutscene count, so each call
		// plays the whole sequence.
		ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
		Waypoint waypointGrim = GetWaypoint("WaypointGrim");
		ObjectTile grimDoor = GetObjectTile("GrimDoor1");

		// Fly down below
		grim.FaceDirection(DIRECTION.DOWN);
		// Each step requests a state and then yields a frame at a time until Grim's state machine
		// moves on. If the state never changes, the loop never ends.
		grim.ChangeState((int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN);
		while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN)
		{
			yield return true;	
		}
		// Covers the follow-on STRONG_HIT_END state. If the machine has already moved past it,
		// this loop exits at once.
		while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_END)
		{
			yield return true;	
		}

		// Power through the door
		grim.speed = 12;
		// Speed 12 is set before FLYBACK and drops to 4 only after the fixed one-second wait
		// below.
		grim.ChangeState ((int)ObjectNPCGrim.STATE.FLYBACK);
		grim.FaceDirection (DIRECTION.UP);
		// The door is removed in the same frame Grim starts flying back, so nothing blocks his
		// path.
		ObjectBase.SendToLimbo (grimDoor.gameObject);

		// Fly up above towards the room
		grim.ChangeState ((int)ObjectNPCGrim.STATE.HIT_WALL);
		// Fixed one-second pause. The speed change after it does not depend on how far Grim has
		// flown.
		yield return new WaitForSeconds(1);
		grim.speed = 4;
		// HIT_WALL can pass through GET_UP, so waiting on both holds until Grim has fully
		// recovered.
		while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.HIT_WALL || grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.GET_UP)
		{
			yield return true;	
		}
		grim.ChangeState ((int)ObjectNPCGrim.STATE.EXIT_POSE);
		while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.EXIT_POSE)
		{
			yield return true;	
		}

		// Walk towards
		waypointGrim.transform.position = grim.transform.position + MovementBase.GetDirectionOffset(DIRECTION.UP) * 2;
		// The shared waypoint is moved to twice the UP direction offset from Grim's current
		// position before he walks to it.
		grim.WalkTo(waypointGrim.gameObject, true);

		yield return false;
	}

	// Grim smash objects in the room
	IEnumerator GrimSmash1()
	{
		// A missing, empty or "0" flag all count as not yet played. Any other value, such as "1",
		// skips the set piece entirely.
		string grimSmash1 = ScriptMain.instance.Get("GrimSmash1");
		
		if (grimSmash1 == null || grimSmash1.Length <= 0 || grimSmash1 == "0")
		{
			// The increment and the decrement at the end bracket the set piece. Both sit inside
			// the guard, so a skipped call leaves the count untouched.
			ScriptMain.instance.IncrementCutsceneCount ();
			// Set before the first yield, so a second trigger fired while this is still playing
			// reads "1" and does nothing.
			ScriptMain.instance.Set("GrimSmash1", "1");

			ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
			ObjectGame crate = GetObjectGame("ObjectGameCrate1");

			// Smash a crate
			grim.ChangeState((int)ObjectNPCGrim.STATE.SWIPE_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.SWIPE_BEGIN)
			{
				yield return true;	
			}

			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");

			// A temporary MovementScripted slides the crate two LEFT offsets over 0.5 s with
			// ease-out. It is destroyed once IsMoving reports false.
			MovementScripted crateMovement = crate.gameObject.AddComponent<MovementScripted>();
			crateMovement.UseLocalTransform();
			crateMovement.moveTime = 0.5f;
			crateMovement.moveType = MovementScripted.MOVE_TYPE.EASE_OUT;
			crateMovement.MoveToPosition(crate.transform.position + MovementBase.GetDirectionOffset(DIRECTION.LEFT) * 2);
			
			while (crateMovement.IsMoving())
			{
				yield return true;	
			}
			
			Destroy(crateMovement);
			ScriptMain.instance.DecrementCutsceneCount ();
		}
	}
	
	IEnumerator GrimSmash2()
	{
		// The local keeps the name grimSmash1 but reads this set piece's own flag.
		string grimSmash1 = ScriptMain.instance.Get("GrimSmash2");
		
		if (grimSmash1 == null || grimSmash1.Length <= 0 || grimSmash1 == "0")
		{
			ScriptMain.instance.IncrementCutsceneCount ();
			ScriptMain.instance.Set("GrimSmash2", "1");

			ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
			Waypoint waypointGrim = GetWaypoint("WaypointGrim");
			ObjectTile grimDoor = GetObjectTile("GrimSmashDoor1");
			ObjectGame crate1 = GetObjectGame("ObjectGameCrate1");
			ObjectGame crate2 = GetObjectGame("ObjectGameBattery");
			ObjectGame crate3 = GetObjectGame("ObjectGameCrateHeavy1");
			Waypoint grimPath = GetWaypoint("WaypointGrimPath");

			// Smash a crate
			ParticleEmitter explosion1 = SpawnParticleEffect("ParticleJunk", crate1.transform.position);
			// Both particle effects are spawned up front but only emitted later, in the frame each
			// object is removed.
			ParticleEmitter explosion2 = SpawnParticleEffect("ParticleJunk", grimDoor.transform.position);

			// Fly down below
			grim.ChangeState((int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN)
			{
				yield return true;	
			}
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_END)
			{
				yield return true;	
			}

			// Begin to attack!
			ObjectBase.SendToLimbo (crate1.gameObject);
			// Crate removal, particles and sound happen together once the strong-hit animation has
			// finished.
			explosion1.Emit();
			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");
			// Speed 8 for the flight, dropped to 3 after the one-second wait that follows the wall
			// hit.
			grim.ChangeSpeed (8);
			// The player stays in cutscene mode from here until one second after the battery stops
			// moving.
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.CUTSCENE);
			grim.ChangeState ((int)ObjectNPCGrim.STATE.FLYBACK);
			// Grim flies one RIGHT offset, then two more after breaking the door.
			waypointGrim.transform.position = grim.transform.position + MovementBase.GetDirectionOffset(DIRECTION.RIGHT);
			grim.WalkTo(waypointGrim.gameObject, true);
			// WalkingToPoint is polled each frame to wait for arrival before the next step.
			while (grim.WalkingToPoint())
			{
				yield return true;	
			}

			// Break through the door
			ObjectBase.SendToLimbo (grimDoor.gameObject);
			explosion2.Emit();
			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");
			waypointGrim.transform.position = grim.transform.position + MovementBase.GetDirectionOffset(DIRECTION.RIGHT) * 2;
			grim.WalkTo(waypointGrim.gameObject, true);
			while (grim.WalkingToPoint())
			{
				yield return true;	
			}
			
			// Go up to the top
			grim.ChangeState ((int)ObjectNPCGrim.STATE.HIT_WALL);
			// The screen shake and break sound start with HIT_WALL, before the one-second wait.
			ManagerGame.instance.ScreenShake(0.25f, 0.15f, 0.1f);
			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");
			yield return new WaitForSeconds(1);
			grim.ChangeSpeed (3);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.HIT_WALL || grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.GET_UP)
			{
				yield return true;	
			}

			// Face towards bot
			grim.FaceDirection(DIRECTION.UP);
			grim.ChangeState((int)ObjectNPCGrim.STATE.SWIPE_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.SWIPE_BEGIN)
			{
				yield return true;	
			}

			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");

			// Smash a crate
			{
				// The battery (crate2) slides three UP offsets over 1 s while Grim's swipe is
				// still finishing.
				MovementScripted crateMovement = crate2.gameObject.AddComponent<MovementScripted>();
				crateMovement.UseLocalTransform();
				crateMovement.moveTime = 1.0f;
				crateMovement.moveType = MovementScripted.MOVE_TYPE.EASE_OUT;
				crateMovement.MoveToPosition(crate2.transform.position + MovementBase.GetDirectionOffset(DIRECTION.UP) * 3);

				// Waits only for the swipe to end. The battery may still be moving when Grim sets
				// off along WaypointGrimPath.
				while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.SWIPE_END)
				{
					yield return true;	
				}

				grim.WalkTo(grimPath.gameObject, true);
				
				while (crateMovement.IsMoving())
				{
					yield return true;	
				}
				
				// Reached only after both the swipe and the battery movement have finished.
				Destroy(crateMovement);
			}

			yield return new WaitForSeconds(1);

			// Player control returns while Grim is still walking the path, so the rest of this set
			// piece plays with the player interactive.
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
			
			// This walk is waited on through the NPC mode rather than WalkingToPoint.
			while (grim.mode == ObjectNPC.MODE.WALKTO_CUTSCENE)
			{
				yield return true;	
			}

			// Face towards bot
			grim.FaceDirection(DIRECTION.DOWN);
			grim.ChangeState((int)ObjectNPCGrim.STATE.SWIPE_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.SWIPE_BEGIN)
			{
				yield return true;	
			}

			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");

			// Smash a crate
			{
				// crate3 slides two DOWN offsets over 1 s. It is the object GrimSmash3 later
				// removes.
				MovementScripted crateMovement = crate3.gameObject.AddComponent<MovementScripted>();
				crateMovement.UseLocalTransform();
				crateMovement.moveTime = 1.0f;
				crateMovement.moveType = MovementScripted.MOVE_TYPE.EASE_OUT;
				crateMovement.MoveToPosition(crate3.transform.position + MovementBase.GetDirectionOffset(DIRECTION.DOWN) * 2);

				while (crateMovement.IsMoving())
				{
					yield return true;	
				}
				
				Destroy(crateMovement);
			}

			// Balances the increment at the start. It is reached only after every wait above
			// completes.
			ScriptMain.instance.DecrementCutsceneCount ();
			yield return false;
		}	
	}
	IEnumerator GrimSmash3()
	{
		string grimSmash1 = ScriptMain.instance.Get("GrimSmash3");
		
		if (grimSmash1 == null || grimSmash1.Length <= 0 || grimSmash1 == "0")
		{
			ScriptMain.instance.IncrementCutsceneCount ();
			// Set before the first yield, as in GrimSmash1.
			ScriptMain.instance.Set("GrimSmash3", "1");
			
			ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
			Waypoint waypointGrim = GetWaypoint("WaypointGrim");
			// Uses the second door, GrimSmashDoor2. GrimSmash2 removed the first.
			ObjectTile grimDoor = GetObjectTile("GrimSmashDoor2");
			ObjectGame crate3 = GetObjectGame("ObjectGameCrateHeavy1");
			
			// Smash a crate
			ParticleEmitter explosion1 = SpawnParticleEffect("ParticleJunk", crate3.transform.position);
			ParticleEmitter explosion2 = SpawnParticleEffect("ParticleJunk", grimDoor.transform.position);

			// Fly down below
			grim.ChangeState((int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN)
			{
				yield return true;	
			}
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_END)
			{
				yield return true;	
			}
			
			// Break through the door
			ObjectBase.SendToLimbo (crate3.gameObject);
			// The crate Grim pushed in GrimSmash2 is now removed with its particle burst.
			explosion1.Emit();
			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");

			// Begin to attack!
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.CUTSCENE);
			grim.ChangeState ((int)ObjectNPCGrim.STATE.FLYBACK);
			grim.FaceDirection(DIRECTION.UP);
			// Door removal follows FLYBACK in the same frame, with no walk between them as
			// GrimSmash2 has.
			ObjectBase.SendToLimbo (grimDoor.gameObject);
			explosion2.Emit();
			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");
			
			// Go up to the top
			grim.ChangeState ((int)ObjectNPCGrim.STATE.HIT_WALL);
			// The shake arguments here are 0.25, 0.1, 0.15, where GrimSmash2 uses 0.25, 0.15, 0.1.
			ManagerGame.instance.ScreenShake(0.25f, 0.1f, 0.15f);
			yield return new WaitForSeconds(1);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.HIT_WALL || grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.GET_UP)
			{
				yield return true;	
			}
			grim.ChangeState ((int)ObjectNPCGrim.STATE.EXIT_POSE);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.EXIT_POSE)
			{
				yield return true;	
			}
			
			// Walk towards
			waypointGrim.transform.position = grim.transform.position + MovementBase.GetDirectionOffset(DIRECTION.UP) * 2;
			grim.WalkTo(waypointGrim.gameObject, true);
			// The wait is on the NPC mode leaving WALKTO_CUTSCENE before the player is released.
			while (grim.mode == ObjectNPC.MODE.WALKTO_CUTSCENE)
			{
				yield return true;	
			}
					
			// Release the player before grim leaves
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.INTERACTIVE);

			// Grim is strong!
			ObjectBase.SendToLimbo (grim.gameObject);
			// With Grim in limbo and 06_09 at "2", later entries run GrimBattleDone and resets no
			// longer restart the fight.
			Set ("BossBattle_06_09", "2");
			// Marks the current room complete in ScriptMain once the fight is won.
			ScriptMain.instance.SetCurrentRoomComplete();
			ScriptMain.instance.DecrementCutsceneCount ();
			yield return false;
		}	
	}
	
	// Grim smash objects in the room
	IEnumerator GrimSmash4()
	{
		// Same guard as the other set pieces, but this flag is set only after the transition wait
		// and conversation.
		string grimSmash1 = ScriptMain.instance.Get("GrimSmash4");
		
		if (grimSmash1 == null || grimSmash1.Length <= 0 || grimSmash1 == "0")
		{
			// The count is raised before the waits, so it covers the transition and the
			// conversation too.
			ScriptMain.instance.IncrementCutsceneCount ();

			yield return StartCoroutine (WaitTransition());	

			// Plays only once because the flag below is set whether or not the conversation ran.
			if(Get ("GrimPreFightConversationB") != "1")
			{
				yield return StartCoroutine(RunConversation("conv_grim_06_PreFightB"));
			}
			Set("GrimPreFightConversationB", "1");



			// Until this point the flag is still unset, so the guard above does not block another
			// start during the transition wait or conversation.
			ScriptMain.instance.Set("GrimSmash4", "1");

			ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");

			ObjectGame crate = GetObjectGame("ObjectGameBatteryGrim");
			Waypoint grimPath = GetWaypoint("WaypointGrimCover");
			ObjectGame crate2 = GetObjectGame("ObjectGameCrateGrim");
			ObjectGame crate3 = GetObjectGame("ObjectGameCrateHeavyGrim");

			// Face towards bot
			grim.FaceDirection(DIRECTION.DOWN);
			grim.ChangeState((int)ObjectNPCGrim.STATE.SWIPE_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.SWIPE_BEGIN)
			{
				yield return true;	
			}

			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");

			// Kick a crate
			{
				// The battery is kicked two DOWN offsets over 0.5 s, and Grim waits for it to stop
				// before moving.
				MovementScripted crateMovement = crate.gameObject.AddComponent<MovementScripted>();
				crateMovement.UseLocalTransform();
				crateMovement.moveTime = 0.5f;
				crateMovement.moveType = MovementScripted.MOVE_TYPE.EASE_OUT;
				crateMovement.MoveToPosition(crate.transform.position + MovementBase.GetDirectionOffset(DIRECTION.DOWN) * 2);

				while (crateMovement.IsMoving())
				{
					yield return true;	
				}
				
				Destroy(crateMovement);
			}

			// Grim walks to WaypointGrimCover between the first and second swipes.
			grim.WalkTo(grimPath.gameObject, true);
			while (grim.mode == ObjectNPC.MODE.WALKTO_CUTSCENE)
			{
				yield return true;	
			}

			grim.ChangeState((int)ObjectNPCGrim.STATE.SWIPE_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.SWIPE_BEGIN)
			{
				yield return true;	
			}

			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");

			// Smash a crate
			{
				// No wait here. crate2 keeps moving while Grim swipes at crate3, and its component
				// is fetched and waited on at the end.
				MovementScripted crateMovement = crate2.gameObject.AddComponent<MovementScripted>();
				crateMovement.UseLocalTransform();
				crateMovement.moveTime = 0.75f;
				crateMovement.moveType = MovementScripted.MOVE_TYPE.EASE_OUT;
				crateMovement.MoveToPosition(crate2.transform.position + MovementBase.GetDirectionOffset(DIRECTION.LEFT) * 2);
			}
			
			// Waits for the swipe to end before starting the next one.
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.SWIPE_END)
			{
				yield return true;	
			}
			grim.FaceDirection(DIRECTION.DOWN);
			grim.ChangeState((int)ObjectNPCGrim.STATE.SWIPE_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.SWIPE_BEGIN)
			{
				yield return true;	
			}

			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");

			// Smash a crate
			{
				MovementScripted crateMovement = crate3.gameObject.AddComponent<MovementScripted>();
				crateMovement.UseLocalTransform();
				crateMovement.moveTime = 0.75f;
				crateMovement.moveType = MovementScripted.MOVE_TYPE.EASE_OUT;
				crateMovement.MoveToPosition(crate3.transform.position + MovementBase.GetDirectionOffset(DIRECTION.DOWN) * 2);

				while (crateMovement.IsMoving())
				{
					yield return true;	
				}
				
				Destroy(crateMovement);
			}

			// Wait for crate 2 also!
			{
				// GetComponent fetches the MovementScripted added to crate2 above. It has not been
				// destroyed yet, so it is still present and may already have stopped.
				MovementScripted crateMovement = crate2.gameObject.GetComponent<MovementScripted>();
				
				while (crateMovement.IsMoving())
				{
					yield return true;	
				}
				
				Destroy(crateMovement);
			}

			// Reached only after both crate movements have finished and their components are
			// destroyed.
			ScriptMain.instance.DecrementCutsceneCount ();
		}	
	}
	
	// Grim smash objects in the room
	IEnumerator GrimSmash5()
	{
		string grimSmash1 = ScriptMain.instance.Get("GrimSmash5");
		
		if (grimSmash1 == null || grimSmash1.Length <= 0 || grimSmash1 == "0")
		{
			ScriptMain.instance.IncrementCutsceneCount ();
			// Set before the first yield, unlike in GrimSmash4.
			ScriptMain.instance.Set("GrimSmash5", "1");
			
			ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
			Waypoint waypointGrim = GetWaypoint("WaypointGrim");
			// GrimSmashDoor1, the same object name GrimSmash2 uses, is looked up again here for
			// 06_11.
			ObjectTile grimDoor = GetObjectTile("GrimSmashDoor1");
			ObjectGame crate3 = GetObjectGame("ObjectGameCrateHeavyGrim");

			// Smash a crate
			ParticleEmitter explosion1 = SpawnParticleEffect("ParticleJunk", crate3.transform.position);
			// Both effects are spawned now and emitted when the heavy crate and the door are
			// removed.
			ParticleEmitter explosion2 = SpawnParticleEffect("ParticleJunk", grimDoor.transform.position);

			// Fly down below
			grim.ChangeState((int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN)
			{
				yield return true;	
			}
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_END)
			{
				yield return true;	
			}
			
			// Break through the door
			ObjectBase.SendToLimbo (crate3.gameObject);
			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");
			// The effect is emitted after the sound in this set piece. GrimSmash3 emits first.
			explosion1.Emit();
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.CUTSCENE);
			grim.ChangeState ((int)ObjectNPCGrim.STATE.FLYBACK);
			grim.FaceDirection(DIRECTION.UP);
			ObjectBase.SendToLimbo (grimDoor.gameObject);
			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");
			explosion2.Emit();
			
			// Go up to the top
			grim.ChangeState ((int)ObjectNPCGrim.STATE.HIT_WALL);
			// Same shake arguments as GrimSmash3.
			ManagerGame.instance.ScreenShake(0.25f, 0.1f, 0.15f);
			yield return new WaitForSeconds(1);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.HIT_WALL || grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.GET_UP)
			{
				yield return true;	
			}
			grim.ChangeState ((int)ObjectNPCGrim.STATE.EXIT_POSE);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.EXIT_POSE)
			{
				yield return true;	
			}
			
			// Walk towards
			waypointGrim.transform.position = grim.transform.position + MovementBase.GetDirectionOffset(DIRECTION.UP) * 2;
			grim.WalkTo(waypointGrim.gameObject, true);
			while (grim.mode == ObjectNPC.MODE.WALKTO_CUTSCENE)
			{
				yield return true;	
			}

			// Release the player before grim leaves
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.INTERACTIVE);

			// Grim is strong!
			ObjectBase.SendToLimbo (grim.gameObject);
			// With 06_11 at "2", re-entry runs GrimBattleDone2, and exits and resets skip this
			// room's fight.
			Set ("BossBattle_06_11", "2");
			ScriptMain.instance.SetCurrentRoomComplete();
			ScriptMain.instance.DecrementCutsceneCount ();
			yield return false;
		}	
	}
	
	// Grim smash objects in the room
	IEnumerator GrimSmash6()
	{
		string grimSmash1 = ScriptMain.instance.Get("GrimSmash6");
		
		if (grimSmash1 == null || grimSmash1.Length <= 0 || grimSmash1 == "0")
		{
			{
				// Instead of a cutscene count, this holds both the player and the game manager in
				// cutscene mode and restores both to interactive at the end.
				ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.CUTSCENE);
				ManagerGame.instance.SetMode(ManagerGame.MODE.CUTSCENE);
			}

			yield return StartCoroutine (WaitTransition());	

			if(Get ("GrimPreFightConversationC") != "1")
			{
				// Only this conversation passes the extra true argument.
				yield return StartCoroutine(RunConversation("conv_grim_06_PreFightC", true));
			}
			Set("GrimPreFightConversationC", "1");

			// Set after the conversation, as in GrimSmash4.
			ScriptMain.instance.Set("GrimSmash6", "1");

			ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");

			ObjectGame crate = GetObjectGame("ObjectGameCrateHeavy");

			grim.ChangeState((int)ObjectNPCGrim.STATE.SWIPE_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.SWIPE_BEGIN)
			{
				yield return true;	
			}

			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");

			// Kick a crate
			{
				// The heavy crate is kicked two DOWN offsets over 0.5 s. GrimSmash7 later removes
				// the same object.
				MovementScripted crateMovement = crate.gameObject.AddComponent<MovementScripted>();
				crateMovement.UseLocalTransform();
				crateMovement.moveTime = 0.5f;
				crateMovement.moveType = MovementScripted.MOVE_TYPE.EASE_OUT;
				crateMovement.MoveToPosition(crate.transform.position + MovementBase.GetDirectionOffset(DIRECTION.DOWN) * 2);

				while (crateMovement.IsMoving())
				{
					yield return true;	
				}

				Destroy(crateMovement);
			}

			// The manager is set interactive before the player, the reverse of the order used at
			// the start.
			ManagerGame.instance.SetMode(ManagerGame.MODE.INTERACTIVE);
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		}	
	}

	// Grim smash objects in the room
	IEnumerator GrimSmash7()
	{
		string grimSmash1 = ScriptMain.instance.Get("GrimSmash7");
		
		if (grimSmash1 == null || grimSmash1.Length <= 0 || grimSmash1 == "0")
		{
			// The player stays in cutscene mode until after the post-fight conversation. No
			// cutscene count is used here.
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.CUTSCENE);

			// Set before the first yield, so a repeat trigger during the sequence is ignored.
			ScriptMain.instance.Set("GrimSmash7", "1");
			
			ObjectNPC grim = GetObjectNPC("ObjectNPCGrim");
			Waypoint waypointGrim = GetWaypoint("WaypointGrim");
			Waypoint waypointWalkToGrim = GetWaypoint("WaypointWalkToGrim");
			ObjectGame crate = GetObjectGame("ObjectGameCrateHeavy");

			// Smash a crate
			ParticleEmitter explosion1 = SpawnParticleEffect("ParticleJunk", crate.transform.position);

			// Fly down below
			grim.ChangeState((int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_BEGIN)
			{
				yield return true;	
			}
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.STRONG_HIT_END)
			{
				yield return true;	
			}

			// Break through the door
			ObjectBase.SendToLimbo (crate.gameObject);
			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");
			explosion1.Emit();

			// Begin to attack!
			grim.ChangeSpeed(8);
			grim.ChangeState ((int)ObjectNPCGrim.STATE.FLYBACK);
			// Grim flies two UP offsets from his current position before hitting the wall.
			waypointGrim.transform.position = grim.transform.position + MovementBase.GetDirectionOffset(DIRECTION.UP) * 2;
			grim.WalkTo(waypointGrim.gameObject, true);
			while (grim.WalkingToPoint())
			{
				yield return true;	
			}
			
			// Go up to the top
			grim.ChangeState ((int)ObjectNPCGrim.STATE.HIT_WALL);
			ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");
			ManagerGame.instance.ScreenShake(0.25f, 0.1f, 0.15f);
			// The player walks to WaypointWalkToGrim while Grim is recovering. Grim's recovery and
			// the player's walk are both waited on before the music changes.
			ManagerGame.instance.player.WalkTo(waypointWalkToGrim.gameObject, true);
			yield return new WaitForSeconds(1);
			grim.ChangeSpeed(3);
			while (grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.HIT_WALL || grim.GetCurrentState() == (int)ObjectNPCGrim.STATE.GET_UP)
			{
				yield return true;	
			}

			// Waits for the player's walk to finish after Grim's recovery is done.
			while (ManagerGame.instance.player.WalkingToPoint())
			{
				yield return true;	
			}
			// Switching back to the level music marks the end of the fight before the post-fight
			// talk.
			ScriptMain.instance.managerAudio.SwitchMusic("junkyard");


			// Talk 
			yield return StartCoroutine(RunConversation("conv_grim_06_12_PostFight"));

			// The final fight sets 06_12 to "2" and re-enables the map that CutsceneGrimIntro
			// disabled.
			Set ("BossBattle_06_12", "2");
			Set ("MenuMapEnabled", "1");
			// The achievement is granted only here, after the post-fight conversation.
			ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.JUNKYARD_DOG);
			ScriptMain.instance.SetCurrentRoomComplete();

			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.INTERACTIVE);

			yield return false;
		}	
	}

	// Gather junkyard evidence
	IEnumerator GetEvidence()
	{
		//Get references
		ObjectGame evidence = GetObjectGame("EvidenceJunkyard");
		
		//If it exists, run the evidence conversation
		if(evidence && !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_GRIM_LAIR))
		{
			//If it exists
			{
				// After starting the cutscene, the coroutine yields each frame until the player
				// reports INTERACTIVE mode before touching the evidence.
				ManagerGame.instance.CutsceneStart();
				ObjectPlayer player = ManagerGame.instance.player;
				while (player.GetMode() != ObjectPlayer.MODE.INTERACTIVE)
				{
					yield return true;	
				}
				
				// The evidence is switched off through its ObjectGameInventory component, which is
				// fetched without a null check.
				evidence.GetComponent<ObjectGameInventory>().ChangeState((int)ObjectGameInventory.STATE.OFF);

				yield return StartCoroutine(RunConversation("conv_06_get_evidence"));
				
				// Completing SEARCH_GRIM_LAIR makes the guard above false, so later calls do
				// nothing even if the evidence object still exists.
				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_GRIM_LAIR);
				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_JUNKYARD_EVIDENCE);
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE);
				// The photo is added both as an inventory item and as evidence.
				ScriptInventory.AddInventory(ScriptInventory.INVENTORY.BULLYING_PHOTO, false);
				ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.BULLYING_PHOTO);

				

				ManagerGame.instance.CutsceneEnd();
			}
		}
	}

	IEnumerator TalkGrim()
	{
		// Branches are checked in order and only the first match plays, so the memoirs quests take
		// precedence over the PostGame flag.
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.GET_MEMOIRS_GRIM))
		{
			yield return StartCoroutine(RunConversation("conv_grim_06_12_memoirs"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.BUY_WARDROBE_PAWN_SHOP))
		{
			yield return StartCoroutine(RunConversation("conv_grim_06_12_memoirshint"));
		}
		else if(Get ("PostGame") == "0")
		{
			// PostGame "0" plays the intro. The same conversation is the final fallback when no
			// post-game quest is active.
			yield return StartCoroutine(RunConversation("conv_06_12_grim_intro"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.VISIT_GRIM))
		{
			yield return StartCoroutine(RunConversation("conv_grim_06_12_postgametalk"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_LIST_GRIM))
		{
			yield return StartCoroutine(RunConversation("conv_grim_06_12_ledgersolve"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.SEARCH_ALPHONSES_OFFICE))
		{
			yield return StartCoroutine(RunConversation("conv_grim_06_12_ledgerhint"));
		}
		else
		{
			yield return StartCoroutine(RunConversation("conv_06_12_grim_intro"));
		}
	}

	// Talk to bikerA
	IEnumerator TalkBikerA()
	{
		// The cutscene covers the intro conversation and, for a scared biker, his whole exit.
		ManagerGame.instance.CutsceneStart();
		yield return StartCoroutine(RunConversation("conv_06_bikerA_intro"));

		//If he's scared make him leave
		if(Get("01_06_ScaredBiker") == "1")
		{		
			// In this branch the biker is not null-checked, although the door and waypoint are.
			ObjectNPC biker = GetObjectNPC("ObjectNPC");
			ObjectGame door = GetObjectGame("ObjectGameHandScannerDoorJunkyard");
			// Stays null when the door object is missing, and every later use checks it first.
			ObjectGameHandScannerDoor handscannerdoor = null;
			Waypoint bikerLeave = GetWaypoint("WaypointBikerLeave");

			if(door)
			{
				handscannerdoor = door.GetComponent<ObjectGameHandScannerDoor>();
			}
			if(handscannerdoor)
			{
				// The door opens before the biker walks off and closes only after he has been sent
				// to limbo.
				handscannerdoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPEN);
			}
			if(bikerLeave)
			{
				ScriptMain.instance.managerAudio.PlaySFX("sfx_cowardly_yell");
				biker.WalkTo (bikerLeave.gameObject, true);
				// WaitWalkTo holds until the biker arrives. Only then is he removed.
				yield return StartCoroutine(WaitWalkTo(biker));

				ObjectBase.SendToLimbo(biker.gameObject);
				
				if(handscannerdoor)
				{
					handscannerdoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED);
				}

			}
			// Runs even when the leave waypoint is missing, in which case the biker stays in the
			// room.
			yield return StartCoroutine(RunConversation("conv_06_biker_scared"));	
			// Completing GET_INTO_JUNKYARD here makes the check below false, so the quest is not
			// added afterwards.
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GET_INTO_JUNKYARD);
		}

		//Add the junkyard quest if it hasn't been added yet
		if(!ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.GET_INTO_JUNKYARD) &&
		   !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.GET_INTO_JUNKYARD))
		{
			// Added only when the quest is neither active nor complete, so repeated talks do not
			// add it twice.
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.GET_INTO_JUNKYARD);
		}
		// Ends the cutscene started at the top on every path.
		ManagerGame.instance.CutsceneEnd();
	}
	
	// Talk to bikerB
	IEnumerator TalkBikerB()
	{
		// Talk as a different form
		if(ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
		{
			// Wolf form overrides every other branch.
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt1A_w"));
		}

		// If you haven't talked to him
		else if(Get ("06_BikerB_First") == "1")
		{
			// Progression trace: "0" plays the intro and sets "1", the next talk plays 1A and sets
			// "2", and later talks play 1B. The quest branches win only when the flag is not "1".
			Set ("06_BikerB_First", "2");
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt1A"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.DELIVER_DONUTS))
		{
			// Checked before the badge branches, so donut delivery takes priority.
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt1_donuts"));
		}
		else if(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_GRIM_LAIR) && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE))
		{
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt1_badge"));
		}		
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE))
		{
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt1_badgehelp"));
		}
		else if(Get ("06_BikerB_First") == "0")
		{
			Set ("06_BikerB_First", "1");
			// Reached only when no quest branch above matches, so an active quest can delay the
			// intro.
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt1_intro"));
		}
		else if(Get ("06_BikerB_First") == "2")
		{
			// A different conv
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt1B"));
		}
	}
	
	IEnumerator TalkBikerC()
	{
		// Talk as a different form
		if(ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
		{
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt2A_w"));
		}

		// If you haven't talked to him
		else if(Get ("06_BikerC_First") == "0")
		{
			// Unlike TalkBikerB, the first-talk check comes before every quest branch.
			Set ("06_BikerC_First", "1");
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt2_intro"));
		}
		else if(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_GRIM_LAIR) && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE))
		{
			// Offered once SEARCH_GRIM_LAIR is complete and before FIND_GRIMS_BADGE has been
			// added.
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt2_badge"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_MOTORBIKE_BADGE))
		{
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt2_badgefound"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.DELIVER_DONUTS))
		{
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt2_donuts"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE))
		{
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt2_badgehelp"));
		}
		else if(Get ("06_BikerC_First") == "1")
		{
			// A different conv
			yield return StartCoroutine(RunConversation("conv_06_bikerAlt2A"));
		}
	}


	/// <summary>
	/// Passes 5 and 50, two conversation names and the two conditions to the inherited Credits
	/// overload.
	/// </summary>
	IEnumerator Credits()
	{
		//Calculate conditions
		bool creditsCondition1 = 	ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS);
		// The second condition needs both optional quests complete.
		bool creditsCondition2 = 	ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_MOTORBIKE_BADGE) &&
									ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.DELIVER_DONUTS);

		//Run the credits conversation
		yield return StartCoroutine(Credits(5, 50, "conv_06_creditsA", "conv_06_creditsB", creditsCondition1, creditsCondition2));
	}



	IEnumerator UpdateBubbleBikerA()
	{
		// Returns the bubble that triggered this script. Nothing happens when there is none.
		ObjectGameBubble bubble = GetBubbleCaller();
		
		if(bubble)
		{
			// INCOMPLETE until the biker is scared away, then OFF.
			if(Get ("01_06_ScaredBiker") != "1")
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
		
	IEnumerator UpdateBubbleBikerB()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		
		if(bubble)
		{
			// COMPLETE only while DELIVER_DONUTS is active, and OFF otherwise.
			if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.DELIVER_DONUTS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);				
			}
		}
		yield return false;
	}
	
	IEnumerator UpdateBubbleBikerC()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		
		if(bubble)
		{
			// First match wins, so an available badge quest shows INCOMPLETE even if the
			// badge-return quest is active too.
			if(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_GRIM_LAIR) && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}		
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_MOTORBIKE_BADGE))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);				
			}
		}
		yield return false;
	}
	
	IEnumerator UpdateBubbleGrimLair()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		
		if(bubble)
		{
			// First match wins. Memoirs shows COMPLETE, then INCOMPLETE while COWARDLY_CROWS has
			// not been added, then COMPLETE for any of three active optional quests, otherwise
			// OFF.
			if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.GET_MEMOIRS_GRIM))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.COWARDLY_CROWS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.VISIT_GRIM))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);	
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_LIST_GRIM))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);				
			}
		}
		yield return false;
	}
}
