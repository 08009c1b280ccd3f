/*
 * Runs a boss NPC on two layers: a mindset layer that decides what to do each tick and a state
 * layer that plays directional animations and moves between timed states. UpdateMind switches on
 * currentMindset. In the first fight mindset it looks for an adjacent player, then sidesteps
 * around an obstacle, walks toward the player, or starts the crowbar attack. UpdateState switches
 * on currentState. Most attack states play their clip on the first tick after entry, which they
 * detect when lastState differs, and move on when the clip ends or a timer runs out. Clip names
 * come from per-direction tables built in Awake and indexed by currentDirection.
 */
using UnityEngine;
using System.Collections;

public class ObjectNPCGrim : ObjectNPC
{
	public enum MINDSET
	{
		NONE = 0,
		IDLE,
		BOSS_FIGHT1,
		BOSS_FIGHT2,
		BOSS_FIGHT3,
	}
	
	public enum STATE
	{
		STAND = 0,
		WALK,
		IDLE,
		SHOCK,
		FLYBACK,
		SWIPE_BEGIN,
		SWIPE_END,
		HIT_WALL,
		RAISE_CROWBAR,
		WINDUP,
		RECOIL,
		STRONG_HIT_BEGIN,
		STRONG_HIT_END,
		EXIT_POSE,
		GET_UP,

		/// <summary>
		/// NONE comes right after GET_UP (14). UpdateState turns it into STAND on its next tick,
		/// and UpdateSprite draws it with the stand clip.
		/// </summary>
		NONE = 15,
	}
	
	//=========================================================================================================
	// code
	//=========================================================================================================
  
  public int phase;
  
  /// <summary>
  /// Each table holds one clip name per DIRECTION slot. RIGHT usually reuses the west clip with a
  /// leading "-", but the flyback, hit-wall and get-up tables put the "-" on LEFT instead.
  /// </summary>
  string[] grimStandAnim;
  string[] grimWalkAnim;
  string[] grimIdleAnim;
  string[] shockAnim;
  string[] flybackAnim;
  string[] swipeAnim;
  string[] hitWallAnim;
  string[] raiseCrowbarAnim;
  string[] windupAnim;
  string[] recoilAnim;
  string[] strongHitAnim;
  string[] exitPoseAnim;
  string[] getUpAnim;

  /// <summary>
  /// Cached once in Awake and used by the mind, swipe and talk checks. playerDir stays TOTAL
  /// whenever no direction probe found the player on the latest boss-fight tick.
  /// </summary>
  ObjectPlayer player;
  DIRECTION playerDir = DIRECTION.TOTAL;
  
	protected override void Awake()
	{
		base.Awake();
		
		ignoreCollision = false;
		
		// Every table has TOTAL + 1 slots, so a lookup with currentDirection equal to TOTAL
		// returns a default clip instead of going out of range.
		grimStandAnim = new string[(int)DIRECTION.TOTAL + 1];
		grimStandAnim[(int)DIRECTION.LEFT] = "StandW";
		grimStandAnim[(int)DIRECTION.RIGHT] = "-StandW";
		grimStandAnim[(int)DIRECTION.UP] = "StandN";
		grimStandAnim[(int)DIRECTION.DOWN] = "StandS";
		grimStandAnim[(int)DIRECTION.TOTAL] = "StandS";
		
		grimWalkAnim = new string[(int)DIRECTION.TOTAL + 1];
		grimWalkAnim[(int)DIRECTION.LEFT] = "WalkW";
		grimWalkAnim[(int)DIRECTION.RIGHT] = "-WalkW";
		grimWalkAnim[(int)DIRECTION.UP] = "WalkN";
		grimWalkAnim[(int)DIRECTION.DOWN] = "WalkS";
		grimWalkAnim[(int)DIRECTION.TOTAL] = "WalkS";
		
		grimIdleAnim = new string[(int)DIRECTION.TOTAL + 1];
		grimIdleAnim[(int)DIRECTION.LEFT] = "IdleW";
		grimIdleAnim[(int)DIRECTION.RIGHT] = "-IdleW";
		grimIdleAnim[(int)DIRECTION.UP] = "IdleN";
		grimIdleAnim[(int)DIRECTION.DOWN] = "IdleS";
		grimIdleAnim[(int)DIRECTION.TOTAL] = "IdleS";
		
		shockAnim = new string[(int)DIRECTION.TOTAL + 1];
		shockAnim[(int)DIRECTION.LEFT] = "ShockW";
		shockAnim[(int)DIRECTION.RIGHT] = "-ShockW";
		shockAnim[(int)DIRECTION.UP] = "ShockN";
		shockAnim[(int)DIRECTION.DOWN] = "ShockS";
		shockAnim[(int)DIRECTION.TOTAL] = "ShockW";
		
		flybackAnim = new string[(int)DIRECTION.TOTAL + 1];
		flybackAnim[(int)DIRECTION.LEFT] = "-FlybackW";
		flybackAnim[(int)DIRECTION.RIGHT] = "FlybackW";
		flybackAnim[(int)DIRECTION.UP] = "FlybackN";
		flybackAnim[(int)DIRECTION.DOWN] = "FlybackS";
		flybackAnim[(int)DIRECTION.TOTAL] = "FlybackW";
		
		swipeAnim = new string[(int)DIRECTION.TOTAL + 1];
		swipeAnim[(int)DIRECTION.LEFT] = "SwipeW";
		swipeAnim[(int)DIRECTION.RIGHT] = "-SwipeW";
		swipeAnim[(int)DIRECTION.UP] = "SwipeN";
		swipeAnim[(int)DIRECTION.DOWN] = "SwipeS";
		swipeAnim[(int)DIRECTION.TOTAL] = "SwipeW";
		
		hitWallAnim = new string[(int)DIRECTION.TOTAL + 1];
		hitWallAnim[(int)DIRECTION.LEFT] = "-HitWallW";
		hitWallAnim[(int)DIRECTION.RIGHT] = "HitWallW";
		hitWallAnim[(int)DIRECTION.UP] = "HitWallN";
		hitWallAnim[(int)DIRECTION.DOWN] = "HitWallS";
		hitWallAnim[(int)DIRECTION.TOTAL] = "HitWallW";
		
		raiseCrowbarAnim = new string[(int)DIRECTION.TOTAL + 1];
		raiseCrowbarAnim[(int)DIRECTION.LEFT] = "RaiseCrowbarW";
		raiseCrowbarAnim[(int)DIRECTION.RIGHT] = "-RaiseCrowbarW";
		raiseCrowbarAnim[(int)DIRECTION.UP] = "RaiseCrowbarN";
		raiseCrowbarAnim[(int)DIRECTION.DOWN] = "RaiseCrowbarS";
		raiseCrowbarAnim[(int)DIRECTION.TOTAL] = "RaiseCrowbarW";
		
		windupAnim = new string[(int)DIRECTION.TOTAL + 1];
		windupAnim[(int)DIRECTION.LEFT] = "WindupW";
		windupAnim[(int)DIRECTION.RIGHT] = "-WindupW";
		windupAnim[(int)DIRECTION.UP] = "WindupN";
		windupAnim[(int)DIRECTION.DOWN] = "WindupS";
		windupAnim[(int)DIRECTION.TOTAL] = "WindupW";
		
		recoilAnim = new string[(int)DIRECTION.TOTAL + 1];
		recoilAnim[(int)DIRECTION.LEFT] = "RecoilW";
		recoilAnim[(int)DIRECTION.RIGHT] = "-RecoilW";
		recoilAnim[(int)DIRECTION.UP] = "RecoilN";
		recoilAnim[(int)DIRECTION.DOWN] = "RecoilS";
		recoilAnim[(int)DIRECTION.TOTAL] = "RecoilW";

		strongHitAnim = new string[(int)DIRECTION.TOTAL + 1];
		strongHitAnim[(int)DIRECTION.LEFT] = "StrongHitW";
		strongHitAnim[(int)DIRECTION.RIGHT] = "-StrongHitW";
		strongHitAnim[(int)DIRECTION.UP] = "StrongHitN";
		strongHitAnim[(int)DIRECTION.DOWN] = "StrongHitS";
		strongHitAnim[(int)DIRECTION.TOTAL] = "StrongHitW";
		
		exitPoseAnim = new string[(int)DIRECTION.TOTAL + 1];
		// All five slots hold the north clip, which matches UpdateStateExitPose turning to face UP
		// first.
		exitPoseAnim[(int)DIRECTION.LEFT] = "ExitPoseN";
		exitPoseAnim[(int)DIRECTION.RIGHT] = "ExitPoseN";
		exitPoseAnim[(int)DIRECTION.UP] = "ExitPoseN";
		exitPoseAnim[(int)DIRECTION.DOWN] = "ExitPoseN";
		exitPoseAnim[(int)DIRECTION.TOTAL] = "ExitPoseN";

		getUpAnim = new string[(int)DIRECTION.TOTAL + 1];
		getUpAnim[(int)DIRECTION.LEFT] = "-GetUpW";
		getUpAnim[(int)DIRECTION.RIGHT] = "GetUpW";
		getUpAnim[(int)DIRECTION.UP] = "GetUpN";
		getUpAnim[(int)DIRECTION.DOWN] = "GetUpS";
		getUpAnim[(int)DIRECTION.TOTAL] = "GetUpW";

		// Reads the player from ManagerGame.instance, so that manager and its player must already
		// exist when this Awake runs.
		player = ManagerGame.instance.player;
	}

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Picks the clip for the current state. SWIPE_END does nothing here and STRONG_HIT_END has no
	/// case, so in both the clip from the previous state keeps running until it finishes.
	/// </summary>
	protected override void UpdateSprite()
	{
		switch ((STATE)currentState)
		{
		case STATE.STAND:
		case STATE.NONE:
			PlayStandAnim();
			break;

		case STATE.WALK:
			PlayWalkAnim();
			break;

		case STATE.IDLE:
			PlayIdleAnim();
			break;

		case STATE.SHOCK:
			PlayShockAnim();
			break;

		case STATE.FLYBACK:
			PlayFlybackAnim();
			break;

		case STATE.SWIPE_BEGIN:
			PlaySwipeAnim();
			break;

		case STATE.SWIPE_END:
			break;

		case STATE.HIT_WALL:
			PlayHitWallAnim();
			break;

		case STATE.RAISE_CROWBAR:
			PlayRaiseCrowbarAnim();
			break;
		
		case STATE.WINDUP:
			PlayWindupAnim();
			break;

		case STATE.RECOIL:
			PlayRecoilAnim();
			break;

		case STATE.STRONG_HIT_BEGIN:
			PlayStrongHitAnim();
			break;

		case STATE.EXIT_POSE:
			PlayExitPoseAnim();
			break;

		case STATE.GET_UP:
			PlayGetUpAnim();
			break;
		}
	}

	/// <summary>
	/// MINDSET.NONE has no case, so a Grim with no mindset makes no decisions.
	/// </summary>
	protected override void UpdateMind(bool step)
	{
		switch ((MINDSET)currentMindset)
		{
		case MINDSET.IDLE:
			UpdateMindsetIdle(step);
			break;

		case MINDSET.BOSS_FIGHT1:
			UpdateMindsetBossFight1(step);
			break;

		case MINDSET.BOSS_FIGHT2:
			UpdateMindsetBossFight2(step);
			break;

		case MINDSET.BOSS_FIGHT3:
			UpdateMindsetBossFight3(step);
			break;
		}
	}
	
	void UpdateMindsetIdle(bool step)
	{
	}

	void UpdateMindsetBossFight1(bool step)
	{
		// Cleared on every tick so a stale direction from an earlier tick never triggers an
		// attack.
		playerDir = DIRECTION.TOTAL;
		
		// The five probes are LEFT to NONE. When several directions match, the first match wins:
		// the lowest enum value.
		for (int i = 0; i < (int)DIRECTION.TOTAL; ++i)
		{
			if (GetObjectPlayer((DIRECTION)i))
			{
				playerDir = (DIRECTION)i;
				break;
			}
		}
		
		switch ((STATE)currentState)
		{
		case STATE.STAND:
		case STATE.IDLE:
			// While a waypoint is set, Grim takes a one-tile sidestep relative to the player (see
			// NavigateObstacle) instead of walking straight at the player.
			if (waypoint != null)
			{
				NavigateObstacle(player.transform.position);
			}
			else
			if (playerDir == DIRECTION.TOTAL)
			{
				// No probe found the player, so Grim closes in on the player object.
				WalkTo(player.gameObject, true);
			}
			else
			if (player.GetCurrentState() != (int)ObjectNPC.STATE.WAIT_FOR_TALK_STICK_UP &&
				player.GetCurrentState() != (int)ObjectNPC.STATE.WAIT_FOR_TALK_STICK_DOWN)
			{
				if (currentDirection != playerDir)
				{
					FaceDirection(playerDir);
				}
				ChangeState((int)STATE.RAISE_CROWBAR);
			}
			break;
			
		case STATE.WALK:
			// As soon as the player is adjacent during a walk, the waypoint is cleared, so the
			// next STAND/IDLE tick does not take the sidestep branch.
			if (playerDir != DIRECTION.TOTAL)
			{
				waypoint = null;
				SetMode(MODE.CUTSCENE);
			}
			break;
		}
	}
	
	void UpdateMindsetBossFight2(bool step)
	{
		playerDir = DIRECTION.TOTAL;
		
		for (int i = 0; i < (int)DIRECTION.TOTAL; ++i)
		{
			if (GetObjectPlayer((DIRECTION)i))
			{
				playerDir = (DIRECTION)i;
				break;
			}
		}
		
		// The player is dropped as a waypoint in this mindset. STAND and IDLE do nothing below, so
		// Grim never starts its own attack here.
		if (waypoint == player.gameObject)
		{
			waypoint = null;
		}
		
		switch ((STATE)currentState)
		{
		case STATE.STAND:
		case STATE.IDLE:
			break;
			
		case STATE.WALK:
			if (playerDir != DIRECTION.TOTAL)
			{
				waypoint = null;
				SetMode(MODE.CUTSCENE);
			}
			break;
		}
	}
	
	void UpdateMindsetBossFight3(bool step)
	{
	}
	
	void NavigateObstacle(Vector3 position)
	{
		// Only x and y are rounded to whole units, so equality tests on the delta mean "same row"
		// or "same column"; z passes through unchanged.
		var sourcePos = transform.position;
		sourcePos.x = Mathf.Round(sourcePos.x);
		sourcePos.y = Mathf.Round(sourcePos.y);
		
		var targetPos = position;
		targetPos.x = Mathf.Round(targetPos.x);
		targetPos.y = Mathf.Round(targetPos.y);
		
		// The delta is source minus target, so a negative component means the player lies at the
		// larger coordinate. Example: Grim at (3.4, 5.0) rounds to (3, 5) and the player at (7.6,
		// 5.2) rounds to (8, 5). The delta is (-5, 0), y matches, so Grim steps UP or DOWN at
		// random.
		var delta = sourcePos - targetPos;
		
		//same y = move up or down (random)
		if (delta.y == 0)
		{
			walkToPoint = sourcePos + MovementBase.GetDirectionOffset((Random.value < 0.5f) ? DIRECTION.UP : DIRECTION.DOWN);
		}
		else
		//same x = move left or right (random)
		if (delta.x == 0)
		{
			walkToPoint = sourcePos + MovementBase.GetDirectionOffset((Random.value < 0.5f) ? DIRECTION.LEFT : DIRECTION.RIGHT);
		}
		else
		//facing left/right = move vertically
		if (currentDirection == DIRECTION.LEFT || currentDirection == DIRECTION.RIGHT)
		{
			if (delta.y < 0)
			{
				walkToPoint = sourcePos + MovementBase.GetDirectionOffset(DIRECTION.UP);
			}
			else
			{
				walkToPoint = sourcePos + MovementBase.GetDirectionOffset(DIRECTION.DOWN);
			}
		}
		else
		//facing up/down = move horizontally
		{
			if (delta.x < 0)
			{
				walkToPoint = sourcePos + MovementBase.GetDirectionOffset(DIRECTION.RIGHT);
			}
			else
			{
				walkToPoint = sourcePos + MovementBase.GetDirectionOffset(DIRECTION.LEFT);
			}
		}
	}

	public override void SetMindset(int newMindset)
	{
		base.SetMindset(newMindset);

		switch ((MINDSET)newMindset)
		{
		case MINDSET.BOSS_FIGHT1:
			break;

		case MINDSET.BOSS_FIGHT2:
			break;

		case MINDSET.BOSS_FIGHT3:
			break;

		case MINDSET.IDLE:
			break;
		}
	}
	
	/// <summary>
	/// Linear scan by squared distance, which gives the same order as true distance without a
	/// square root. Because the test is strict, ties keep the earlier waypoint. An empty list
	/// returns null, and a non-GameObject element throws when the foreach casts it.
	/// </summary>
	GameObject GetClosestWaypoint(ArrayList waypoints, Vector3 target)
	{
		GameObject closest = null;
		float closestSqrDist = float.MaxValue;
		
		foreach (GameObject waypoint in waypoints)
		{
			var delta = target - waypoint.transform.position;
			var sqrDist = delta.sqrMagnitude;
			
			if (closestSqrDist > sqrDist)
			{
				closest = waypoint;
				closestSqrDist = sqrDist;
			}
		}
		
		return closest;
	}
	
	GameObject GetRandomWaypoint(ArrayList waypoints)
	{
		// The integer Random.Range excludes its maximum, so the index is in [0, Count). An empty
		// list makes the ArrayList indexer throw.
		return waypoints[Random.Range(0, waypoints.Count)] as GameObject;
	}
	
	protected override void UpdateState(bool step)
	{
		// Saved before dispatch and written to the field only afterward. While handlers run, the
		// field still holds the previous tick's state, which is how each state detects its first
		// tick and plays its clip once.
		var lastState = currentState;

		lastDirection = currentDirection;
		currentDirection = movement.GetDirection();
		// Counted in seconds. The windup and hit-wall exits compare against it.
		stateTimer += Time.deltaTime;

		switch ((STATE)currentState)
		{
		case STATE.STAND:
			UpdateStateStand(step);
			break;

		case STATE.WALK:
      UpdateStateWalk(step);
			break;

		case STATE.IDLE:
      UpdateStateIdle(step);
			break;

		case STATE.SHOCK:
			UpdateStateShock(step);
			break;

		case STATE.FLYBACK:
			UpdateStateFlyback(step);
			break;

		case STATE.SWIPE_BEGIN:
			UpdateStateSwipeBegin(step);
			break;

		case STATE.SWIPE_END:
			UpdateStateSwipeEnd(step);
			break;
		
		case STATE.HIT_WALL:
			UpdateStateHitWall(step);
			break;

		case STATE.RAISE_CROWBAR:
			UpdateStateRaiseCrowbar(step);
			break;
		
		case STATE.WINDUP:
			UpdateStateWindup(step);
			break;

		case STATE.RECOIL:
			UpdateStateRecoil(step);
			break;

		case STATE.STRONG_HIT_BEGIN:
			UpdateStateStrongHitBegin(step);
			break;

		case STATE.STRONG_HIT_END:
			UpdateStateStrongHitEnd(step);
			break;

		case STATE.EXIT_POSE:
			UpdateStateExitPose(step);
			break;

		case STATE.GET_UP:
			UpdateStateGetUp(step);
			break;

		case STATE.NONE:
			ChangeState((int)STATE.STAND);
			break;
		}

		this.lastState = lastState;
	}

	protected override void UpdateStateStand(bool step)
	{
		base.UpdateStateStand(step);

		// After the base logic runs, STAND that is still STAND becomes IDLE, so STAND normally
		// lasts a single tick.
		if (currentState == (int)STATE.STAND)
		{
			ChangeState((int)STATE.IDLE);
		}
	}

	protected override void UpdateStateWalk(bool step)
	{
		base.UpdateStateWalk(step);
	}

	protected override void UpdateStateIdle(bool step)
	{
		base.UpdateStateIdle(step);
	}

	void UpdateStateShock(bool step)
	{
		if (lastState != (int)STATE.SHOCK)
		{
			PlayShockAnim();
		}
	}

	void UpdateStateFlyback(bool step)
	{
		if (lastState != (int)STATE.FLYBACK)
		{
			PlayFlybackAnim();
		}
	}

	void UpdateStateSwipeBegin(bool step)
	{
		if (lastState != (int)STATE.SWIPE_BEGIN)
		{
			PlaySwipeAnim();
		}

		//swipe ends once the third frame is reached
		if (!sprite.IsAnimating() || (sprite.GetCurAnim().GetCurPosition() >= 2))
		{
			// The hit lands only if Grim faces the direction the player was found in and the
			// mindset is BOSS_FIGHT2. Swipes in BOSS_FIGHT1 never call Hit.
			if (currentDirection == playerDir && currentMindset == (int)MINDSET.BOSS_FIGHT2)
			{
				player.Hit();
			}
			ChangeState((int)STATE.SWIPE_END);
		}
	}

	void UpdateStateSwipeEnd(bool step)
	{
		// Waits for the swipe clip, which keeps playing from SWIPE_BEGIN, to finish before
		// choosing the next state.
		if (!sprite.IsAnimating())
		{
			if (player.GetCurrentState() == (int)ObjectNPC.STATE.WAIT_FOR_TALK_STICK_UP ||
				player.GetCurrentState() == (int)ObjectNPC.STATE.WAIT_FOR_TALK_STICK_DOWN)
			{
				//exit pose when player is talking
				ChangeState((int)STATE.EXIT_POSE);
			}
			else
			{
				ChangeState((int)STATE.STAND);
			}
		}
	}

	void UpdateStateHitWall(bool step)
	{
		if (lastState != (int)STATE.HIT_WALL)
		{
			PlayHitWallAnim();
		}

		// Both must hold: the clip has ended and at least 2 seconds have passed in this state. A
		// clip that ends early still waits out the timer.
		if (!sprite.IsAnimating() && stateTimer >= 2.0f)
		{
			ChangeState((int)STATE.GET_UP);
		}
	}

	void UpdateStateRaiseCrowbar(bool step)
	{
		if (lastState != (int)STATE.RAISE_CROWBAR)
		{
			PlayRaiseCrowbarAnim();
		}

		if (!sprite.IsAnimating())
		{
			ChangeState((int)STATE.WINDUP);
		}
	}

	void UpdateStateWindup(bool step)
	{
		if (lastState != (int)STATE.WINDUP)
		{
			PlayWindupAnim();
		}

		// Leaves after 1 second whether or not the windup clip has finished.
		if (stateTimer >= 1.0f)
		{
			ChangeState((int)STATE.SWIPE_BEGIN);
		}
	}

	void UpdateStateRecoil(bool step)
	{
		if (lastState != (int)STATE.RECOIL)
		{
			PlayRecoilAnim();
		}

		if (!sprite.IsAnimating())
		{
			ChangeState((int)STATE.FLYBACK);
		}
	}

	void UpdateStateStrongHitBegin(bool step)
	{
		if (lastState != (int)STATE.STRONG_HIT_BEGIN)
		{
			PlayStrongHitAnim();
		}

		// Moves on at index 3 (the fourth frame) or when the clip stops. STRONG_HIT_END then waits
		// for the rest of the same clip before RECOIL, and RECOIL hands off to FLYBACK.
		if (!sprite.IsAnimating() || sprite.GetCurAnim().GetCurPosition() >= 3)
		{
			ChangeState((int)STATE.STRONG_HIT_END);
		}
	}

	void UpdateStateStrongHitEnd(bool step)
	{
		if (!sprite.IsAnimating())
		{
			ChangeState((int)STATE.RECOIL);
		}
	}

	void UpdateStateExitPose(bool step)
	{
		if (lastState != (int)STATE.EXIT_POSE)
		{
			// The turn comes first so currentDirection is UP when the clip is chosen.
			FaceDirection(DIRECTION.UP);
			PlayExitPoseAnim();
		}

		if (!sprite.IsAnimating())
		{
			ChangeState((int)STATE.STAND);
		}
	}

	void UpdateStateGetUp(bool step)
	{
		if (lastState != (int)STATE.GET_UP)
		{
			PlayGetUpAnim();
		}

		if (!sprite.IsAnimating())
		{
			// Grim turns to the opposite of its current facing and the stand clip plays right
			// away, so the new facing shows on this tick instead of waiting for UpdateSprite.
			FaceDirection(MovementBase.OppositeDirection(currentDirection));
			PlayStandAnim();
			ChangeState((int)STATE.STAND);
		}
	}
	
	protected override void PlayStandAnim()
	{
		// Every Play method indexes its table with currentDirection, so the facing must be set
		// before the call for the right clip to play.
		PlayAnim(grimStandAnim[(int)currentDirection]);
	}

	protected override void PlayWalkAnim()
	{
		PlayAnim(grimWalkAnim[(int)currentDirection]);
	}

	protected override void PlayIdleAnim()
	{
		PlayAnim(grimIdleAnim[(int)currentDirection]);
	}

	void PlayShockAnim()
	{
		PlayAnim(shockAnim[(int)currentDirection]);
	}

	void PlayFlybackAnim()
	{
		PlayAnim(flybackAnim[(int)currentDirection]);
	}

	void PlaySwipeAnim()
	{
		PlayAnim(swipeAnim[(int)currentDirection]);
	}

	void PlayHitWallAnim()
	{
		PlayAnim(hitWallAnim[(int)currentDirection]);
	}

	void PlayRaiseCrowbarAnim()
	{
		PlayAnim(raiseCrowbarAnim[(int)currentDirection]);
	}

	void PlayWindupAnim()
	{
		PlayAnim(windupAnim[(int)currentDirection]);
	}

	void PlayRecoilAnim()
	{
		PlayAnim(recoilAnim[(int)currentDirection]);
	}

	void PlayStrongHitAnim()
	{
		PlayAnim(strongHitAnim[(int)currentDirection]);
	}

	void PlayExitPoseAnim()
	{
		PlayAnim(exitPoseAnim[(int)currentDirection]);
	}

	void PlayGetUpAnim()
	{
		PlayAnim(getUpAnim[(int)currentDirection]);
	}
}
