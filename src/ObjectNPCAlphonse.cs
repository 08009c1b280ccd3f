/*
 * Runs a boss NPC that can switch between a human and a wolf sprite container, and drives it with
 * a per-frame state machine. UpdateState refreshes facing and then calls one handler per state. On
 * the first frame in a state, when lastState differs, a handler plays that state's
 * direction-indexed animation and may shift the sprite. It moves to the next state once the
 * animation ends or movement stops. The jump coroutines set state, speed and collision, then move
 * a child Waypoint and wait on WalkingToPoint. Form changes swap the visible container and the
 * movement speed.
 */
using UnityEngine;
using System.Collections;

public class ObjectNPCAlphonse : ObjectNPC {

	public enum MINDSET {
		NONE = 0,
		IDLE,
		BOSS_FIGHT1,
		BOSS_FIGHT2,
		BOSS_FIGHT3,
		/// <summary>
		/// ANGRY takes BOSS_FIGHT2's value (3, counting NONE=0, IDLE=1, BOSS_FIGHT1=2), so a switch
		/// on either name lands in the BOSS_FIGHT2 case.
		/// </summary>
		ANGRY = BOSS_FIGHT2,
	}

	/// <summary>
	/// Awake applies humanSpeed, and ChangeForm switches between humanSpeed and wolfSpeed.
	/// </summary>
	public const float		humanSpeed = 4.0f;
	public const float		swimSpeed = 2.0f;
	public const float		wolfSpeed = 3.0f;
	
	/// <summary>
	/// Picks which sprite container UpdateSpriteFromLoad shows; SetForm and ChangeForm are the
	/// shown writers.
	/// </summary>
	public PLAYER_FORM		form;
	public int				phase;
	
	/// <summary>
	/// Values travel through the base class as ints in currentState and lastState, so UpdateState
	/// and UpdateSprite cast them back; reordering the members changes which handler and animation
	/// each stored int reaches.
	/// </summary>
	public enum STATE {
		STAND = 0,
		WALK,
		IDLE,
		START_DASH,
		DASH,
		IMPACT_BEGIN,
		IMPACT_END,
		DIZZY,
		RECOVER,
		STOMP,
		TAUNT,
		CHANDELIER,
		FLY_DOWN,
		LAND,
		JUMP,
		FLY_UP,
		LIMBO,
		NONE,
	}

	/// <summary>
	/// Animation name tables, indexed by (int)currentDirection, with five slots: the four DIRECTION
	/// values plus index 4. Right-facing entries reuse the west name with a leading '-'.
	/// </summary>
	private string[] alStandAnim;
	private string[] alWalkAnim;
	private string[] alIdleAnim;
	private	string[] startDashAnim;
	private string[] dashAnim;
	private string[] impactAnim;
	private string[] dizzyAnim;
	private string[] recoverAnim;
	private string[] stompAnim;
	private string[] tauntAnim;
	private string[] chandelierAnim;
	private string[] flyDownAnim;
	private string[] landAnim;
	private string[] jumpAnim;
	private string[] flyUpAnim;
	
	protected PackedSpriteContainer	humanSprite;
	protected PackedSpriteContainer	wolfSprite;
	
	protected bool					jumping;
	
	protected override void Awake() {
		base.Awake();

		ignoreCollision = false;
		
		alStandAnim = new string[5];
		alStandAnim[(int)DIRECTION.LEFT] = "StandW";
		alStandAnim[(int)DIRECTION.RIGHT] = "-StandW";
		alStandAnim[(int)DIRECTION.UP] = "StandN";
		alStandAnim[(int)DIRECTION.DOWN] = "StandS";
		alStandAnim[4] = "StandS";

		alWalkAnim = new string[5];
		alWalkAnim[(int)DIRECTION.LEFT] = "WalkW";
		alWalkAnim[(int)DIRECTION.RIGHT] = "-WalkW";
		alWalkAnim[(int)DIRECTION.UP] = "WalkN";
		alWalkAnim[(int)DIRECTION.DOWN] = "WalkS";
		alWalkAnim[4] = "WalkS";
		
		alIdleAnim = new string[5];
		alIdleAnim[(int)DIRECTION.LEFT] = "Idle1W";
		alIdleAnim[(int)DIRECTION.RIGHT] = "-Idle1W";
		alIdleAnim[(int)DIRECTION.UP] = "Idle1N";
		alIdleAnim[(int)DIRECTION.DOWN] = "Idle1S";
		alIdleAnim[4] = "Idle1S";
		
		startDashAnim = new string[5];
		startDashAnim[(int)DIRECTION.LEFT] = "StartDashW";
		startDashAnim[(int)DIRECTION.RIGHT] = "-StartDashW";
		startDashAnim[(int)DIRECTION.UP] = "StartDashN";
		startDashAnim[(int)DIRECTION.DOWN] = "StartDashS";
		// Slot 4 here uses the west animation, while the stand, walk and idle tables use the south
		// one.
		startDashAnim[4] = "StartDashW";

		dashAnim = new string[5];
		// In this table the '-' prefix sits on the LEFT entry and the plain west name on RIGHT.
		dashAnim[(int)DIRECTION.LEFT] = "-DashW";
		dashAnim[(int)DIRECTION.RIGHT] = "DashW";
		dashAnim[(int)DIRECTION.UP] = "DashN";
		dashAnim[(int)DIRECTION.DOWN] = "DashS";
		dashAnim[4] = "DashW";
		
		impactAnim = new string[5];
		impactAnim[(int)DIRECTION.LEFT] = "ImpactW";
		impactAnim[(int)DIRECTION.RIGHT] = "-ImpactW";
		impactAnim[(int)DIRECTION.UP] = "ImpactN";
		impactAnim[(int)DIRECTION.DOWN] = "ImpactS";
		impactAnim[4] = "ImpactW";
		
		// Tables from here on hold one name in every slot, so the shared per-direction lookup in
		// the Play methods still works for single-facing animations.
		dizzyAnim = new string[5];
		dizzyAnim[(int)DIRECTION.LEFT] = "DizzyS";
		dizzyAnim[(int)DIRECTION.RIGHT] = "DizzyS";
		dizzyAnim[(int)DIRECTION.UP] = "DizzyS";
		dizzyAnim[(int)DIRECTION.DOWN] = "DizzyS";
		dizzyAnim[4] = "DizzyS";
		
		recoverAnim = new string[5];
		recoverAnim[(int)DIRECTION.LEFT] = "RecoverS";
		recoverAnim[(int)DIRECTION.RIGHT] = "RecoverS";
		recoverAnim[(int)DIRECTION.UP] = "RecoverS";
		recoverAnim[(int)DIRECTION.DOWN] = "RecoverS";
		recoverAnim[4] = "RecoverS";

		stompAnim = new string[5];
		stompAnim[(int)DIRECTION.LEFT] = "StompS";
		stompAnim[(int)DIRECTION.RIGHT] = "StompS";
		stompAnim[(int)DIRECTION.UP] = "StompS";
		stompAnim[(int)DIRECTION.DOWN] = "StompS";
		stompAnim[4] = "StompS";

		tauntAnim = new string[5];
		tauntAnim[(int)DIRECTION.LEFT] = "TauntS";
		tauntAnim[(int)DIRECTION.RIGHT] = "TauntS";
		tauntAnim[(int)DIRECTION.UP] = "TauntS";
		tauntAnim[(int)DIRECTION.DOWN] = "TauntS";
		tauntAnim[4] = "TauntS";
		
		chandelierAnim = new string[5];
		chandelierAnim[(int)DIRECTION.LEFT] = "Chandelier";
		chandelierAnim[(int)DIRECTION.RIGHT] = "Chandelier";
		chandelierAnim[(int)DIRECTION.UP] = "Chandelier";
		chandelierAnim[(int)DIRECTION.DOWN] = "Chandelier";
		chandelierAnim[4] = "Chandelier";
		
		flyDownAnim = new string[5];
		flyDownAnim[(int)DIRECTION.LEFT] = "AirDown";
		flyDownAnim[(int)DIRECTION.RIGHT] = "AirDown";
		flyDownAnim[(int)DIRECTION.UP] = "AirDown";
		flyDownAnim[(int)DIRECTION.DOWN] = "AirDown";
		flyDownAnim[4] = "AirDown";
		
		landAnim = new string[5];
		landAnim[(int)DIRECTION.LEFT] = "Land";
		landAnim[(int)DIRECTION.RIGHT] = "Land";
		landAnim[(int)DIRECTION.UP] = "Land";
		landAnim[(int)DIRECTION.DOWN] = "Land";
		landAnim[4] = "Land";
		
		jumpAnim = new string[5];
		jumpAnim[(int)DIRECTION.LEFT] = "Jump";
		jumpAnim[(int)DIRECTION.RIGHT] = "Jump";
		jumpAnim[(int)DIRECTION.UP] = "Jump";
		jumpAnim[(int)DIRECTION.DOWN] = "Jump";
		jumpAnim[4] = "Jump";

		flyUpAnim = new string[5];
		flyUpAnim[(int)DIRECTION.LEFT] = "AirUp";
		flyUpAnim[(int)DIRECTION.RIGHT] = "AirUp";
		flyUpAnim[(int)DIRECTION.UP] = "AirUp";
		flyUpAnim[(int)DIRECTION.DOWN] = "AirUp";
		flyUpAnim[4] = "AirUp";

		// Tested for presence first because Awake may run on an object with no movement component.
		if (movement)
			movement.speed = humanSpeed;
	}

	protected override void Start() {
		base.Start();
	}

	/// <summary>
	/// Waits each frame until sprite is set (LoadSprite sets it to the human container), then shows
	/// only the container matching form and hides the other. A form other than WOLF or HUMAN leaves
	/// the containers untouched. FaceDirection then reapplies the current facing to whichever
	/// sprite is active.
	/// </summary>
	protected override IEnumerator UpdateSpriteFromLoad() {
		while (sprite == null)
			yield return true;

		if (form == PLAYER_FORM.WOLF) {
			sprite = wolfSprite;
			wolfSprite.Hide(false);
			humanSprite.Hide(true);
		
		} else if (form == PLAYER_FORM.HUMAN) {
			sprite = humanSprite;
			humanSprite.Hide(false);
			wolfSprite.Hide(true);
		}
		
		FaceDirection(currentDirection);
	}
	
	/// <summary>
	/// Restarts the animation for the current state. IMPACT_END plays nothing, so the impact
	/// animation already running keeps going, and LIMBO has no case.
	/// </summary>
	protected override void UpdateSprite() {
		switch ((STATE)currentState) {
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
			case STATE.START_DASH:
				PlayStartDashAnim();
				break;
			case STATE.DASH:
				PlayDashAnim();
				break;
			case STATE.IMPACT_BEGIN:
				PlayImpactAnim();
				break;
			case STATE.IMPACT_END:
				break;
			case STATE.DIZZY:
				PlayDizzyAnim();
				break;
			case STATE.RECOVER:
				PlayRecoverAnim();
				break;
			case STATE.STOMP:
				PlayStompAnim();
				break;
			case STATE.TAUNT:
				PlayTauntAnim();
				break;
			case STATE.CHANDELIER:
				PlayChandelierAnim();
				break;
			case STATE.FLY_DOWN:
				PlayFlyDownAnim();
				break;
			case STATE.LAND:
				PlayLandAnim();
				break;
			case STATE.JUMP:
				PlayJumpAnim();
				break;
			case STATE.FLY_UP:
				PlayFlyUpAnim();
				break;
		}
	}

	/// <summary>
	/// Both loads always run because &amp;= does not short-circuit, and ok is true only if both
	/// succeed. The wolf container starts hidden and the human one becomes the active sprite;
	/// UpdateSpriteFromLoad waits on that assignment.
	/// </summary>
	public override bool LoadSprite(ref GameObject[] searchObjects) {
		bool ok = LoadSprite(ref humanSprite, "AlphonseSprite", ref searchObjects);
		ok &= LoadSprite(ref wolfSprite, "AlphonseWolfSprite", ref searchObjects);
		wolfSprite.Hide(true);
		sprite = humanSprite;
		
		return ok;
	}
	
	// mindset functions
	protected override void UpdateMind(bool step) {
		// Mindset values with no case, such as NONE, do nothing.
		switch ((MINDSET)currentMindset) {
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
	
	void UpdateMindsetIdle(bool step) {
		
	}
	
	void UpdateMindsetBossFight1(bool step) {
		
	}
	
	void UpdateMindsetBossFight2(bool step) {
		
	}
	
	void UpdateMindsetBossFight3(bool step) {
		
	}

	/// <summary>
	/// Both positions are rounded to whole units before comparing, so (3.4, 2.6) and (5.1, 2.5)
	/// count as the same row. Sharing a row picks up or down at random, and sharing a column picks
	/// left or right. Identical rounded positions fall into the row case. Otherwise the current
	/// facing picks the axis to step along.
	/// </summary>
	void NavigateObstacle(Vector3 position) {
		Vector3 pos = transform.position;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		
		Vector3 obstaclePos = position;
		obstaclePos.x = Mathf.Round(obstaclePos.x);
		obstaclePos.y = Mathf.Round(obstaclePos.y);
		
		Vector3 offset = pos - obstaclePos;
		if (offset.y == 0) {
			walkToPoint = pos;
			walkToPoint += MovementBase.GetDirectionOffset((Random.value < 0.5f) ? DIRECTION.UP : DIRECTION.DOWN);
			
		} else if (offset.x == 0) {
			walkToPoint = pos;
			walkToPoint += MovementBase.GetDirectionOffset((Random.value < 0.5f) ? DIRECTION.LEFT : DIRECTION.RIGHT);
			
		} else {
			// head to same side
			if (currentDirection == DIRECTION.LEFT || currentDirection == DIRECTION.RIGHT) {
				// goto closest
				if (offset.y < 0)
					walkToPoint = pos + MovementBase.GetDirectionOffset(DIRECTION.UP);
				else 
					walkToPoint = pos + MovementBase.GetDirectionOffset(DIRECTION.DOWN);
			
			} else {
				// Example: self at (3,2), obstacle at (5,4), facing UP gives offset.x = -2, so the
				// target is one RIGHT step from (3,2).
				if (offset.x < 0)
					walkToPoint = pos + MovementBase.GetDirectionOffset(DIRECTION.RIGHT);
				else
					walkToPoint = pos + MovementBase.GetDirectionOffset(DIRECTION.LEFT);
			}
		}
	}

	/// <summary>
	/// The base class records the new mindset before the per-mindset setup switch runs.
	/// </summary>
	public override void SetMindset(int newMindset) {
		base.SetMindset(newMindset);
		
		// state setup function
		switch ((MINDSET)newMindset) {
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
	/// Squared distance orders points the same way as true distance without a square root. The
	/// strict &gt; keeps the earliest of equally close points, and an empty list returns null.
	/// foreach casts each element, so a non-GameObject entry throws InvalidCastException.
	/// </summary>
	GameObject GetClosestWaypoint(System.Collections.ArrayList waypoints, Vector3 target) {
		GameObject closest = null;
		float closestDist = float.MaxValue;
		
		foreach (GameObject go in waypoints) {	
			float dist = (target - go.transform.position).sqrMagnitude;
			if (closestDist > dist) {
				closest = go;
				closestDist = dist;
			}
		}
		
		return closest;
	}
	
	GameObject GetRandomWaypoint(System.Collections.ArrayList waypoints) {
		// The integer overload of Random.Range excludes its maximum, giving an index in
		// 0..Count-1. An empty list gives Range(0,0) = 0, and indexing then throws. `as` yields
		// null for a non-GameObject element.
		return waypoints[Random.Range(0, waypoints.Count)] as GameObject;
	}

	public void SetForm(PLAYER_FORM newForm) {
		form = newForm;
		// StartCoroutine runs the routine up to its first yield, so if sprite is already set the
		// swap happens before this call returns.
		StartCoroutine(UpdateSpriteFromLoad());
	}
	
	/// <summary>
	/// Any form other than HUMAN switches to HUMAN. The speed is set after SetForm, on the movement
	/// component, not on the sprite.
	/// </summary>
	public void ChangeForm() {
		if (form == PLAYER_FORM.HUMAN) {
			SetForm(PLAYER_FORM.WOLF);
			movement.speed = wolfSpeed;
			
		} else {
			SetForm(PLAYER_FORM.HUMAN);
			movement.speed = humanSpeed;
		}
	}
	
	public PLAYER_FORM GetForm() {
		return form;
	}
	
	public void JumpDownTo(GameObject target) {
		StartCoroutine(JumpDownToRoutine(target));
	}

	/// <summary>
	/// The child Waypoint serves as a movable walk target. The jump start sits 12 units above the
	/// landing point on the same x, with z left at 0. Example: landing at (4,-3,0) gives a jump
	/// start of (4,9,0). UpdateStateFlyDown already switches to LAND when movement stops, and this
	/// routine sets LAND again after the walk. Without a child Waypoint only the state, speed and
	/// collision change, and jumping clears in the same frame.
	/// </summary>
	IEnumerator JumpDownToRoutine(GameObject target) {
		jumping = true;

		ChangeState((int)STATE.FLY_DOWN);
		ChangeSpeed(8.0f);
		ignoreCollision = true;
		
		Waypoint localWaypoint = gameObject.GetComponentInChildren<Waypoint>();
		if (localWaypoint) {
			Vector3 landPos = target.transform.position;
			Vector3 jumpPos = Vector3.zero;
			jumpPos.y = landPos.y + 12.0f;
			jumpPos.x = landPos.x;

			JumpTo(jumpPos);
			
			localWaypoint.transform.position = landPos;
			WalkTo(localWaypoint.gameObject, true);
			
			while (WalkingToPoint()) {
				// keep walking until we reach end
				yield return true;
			}

			ChangeState((int)STATE.LAND);
			
			// The sound and screen shake run 0.3 seconds after entering LAND.
			yield return new WaitForSeconds(0.3f);
			
			ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_land");
			ManagerGame.instance.ScreenShake(0.25f, 0.1f, 0.15f);
		}

		jumping = false;
	}
	
	public void JumpUp() {
		StartCoroutine(JumpUpRoutine());
	}
	
	/// <summary>
	/// UpdateStateJump moves to FLY_UP once the jump animation ends, which releases the first wait
	/// loop. The object then walks to a point 12 units above its current position before
	/// SendToLimbo is called. With no child Waypoint, the routine ends after the jump animation
	/// with speed and collision changed.
	/// </summary>
	IEnumerator JumpUpRoutine() {
		jumping = true;
		
		ChangeState((int)STATE.JUMP);
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_jump");
		while (GetCurrentState() == (int)STATE.JUMP)
			yield return true;
		
		ChangeSpeed(8.0f);
		ignoreCollision = true;
		
		Waypoint localWaypoint = gameObject.GetComponentInChildren<Waypoint>();
		if (localWaypoint) {
			Vector3 jumpPos = transform.position;
			jumpPos.y += 12.0f;
			
			localWaypoint.transform.position = jumpPos;
			WalkTo(localWaypoint.gameObject, true);
			
			while (WalkingToPoint()) {
				// keep walking until we reach end
				yield return true;
			}

			SendToLimbo(gameObject);			
		}
		
		jumping = false;
	}
	
	/// <summary>
	/// True from the start of either jump routine until that routine ends.
	/// </summary>
	public bool IsJumping() {
		return jumping;
	}
	
	/// <summary>
	/// pState is captured before the handlers run, so lastState ends up as the state this frame
	/// began in. A handler that sees lastState differ from its own state knows it is on its first
	/// frame. Example: START_DASH changes to DASH; next frame the DASH handler sees lastState
	/// START_DASH and plays the dash animation once. Facing is read from movement before any
	/// handler so animations use the current direction.
	/// </summary>
	protected override void UpdateState(bool step) {
		int pState = currentState;
		
		lastDirection = currentDirection;
		currentDirection = movement.GetDirection();
		
		stateTimer += Time.deltaTime;

		switch ((STATE)currentState) {
			case STATE.STAND:
				UpdateStateStand(step);
				break;
			case STATE.WALK:
				UpdateStateWalk(step);
				break;
			case STATE.IDLE:
				UpdateStateIdle(step);
				break;
			case STATE.START_DASH:
				UpdateStateStartDash(step);
				break;
			case STATE.DASH:
				UpdateStateDash(step);
				break;
			case STATE.IMPACT_BEGIN:
				UpdateStateImpactBegin(step);
				break;
			case STATE.IMPACT_END:
				UpdateStateImpactEnd(step);
				break;
			case STATE.DIZZY:
				UpdateStateDizzy(step);
				break;
			case STATE.RECOVER:
				UpdateStateRecover(step);
				break;
			case STATE.STOMP:
				UpdateStateStomp(step);
				break;
			case STATE.TAUNT:
				UpdateStateTaunt(step);
				break;
			case STATE.CHANDELIER:
				UpdateStateChandelier(step);
				break;
			case STATE.FLY_DOWN:
				UpdateStateFlyDown(step);
				break;
			case STATE.LAND:
				UpdateStateLand(step);
				break;
			case STATE.JUMP:
				UpdateStateJump(step);
				break;
			case STATE.FLY_UP:
				UpdateStateFlyUp(step);
				break;
			case STATE.LIMBO:
				UpdateStateLimbo(step);
				break;
			case STATE.NONE:
				ChangeState((int)STATE.STAND);
				break;
		}
		
		lastState = pState;
	}

	/// <summary>
	/// The base handler may change state itself; only if it is still STAND does this move on to
	/// IDLE.
	/// </summary>
	protected override void UpdateStateStand(bool step) {
		base.UpdateStateStand(step);
		
		if (currentState == (int)STATE.STAND) {
			ChangeState((int)STATE.IDLE);
		}
	}
	
	protected override void UpdateStateWalk(bool step) {
		base.UpdateStateWalk(step);
	}

	protected override void UpdateStateIdle(bool step) {
		base.UpdateStateIdle(step);
	}
	
	void UpdateStateStartDash(bool step) {
		if (lastState != (int)STATE.START_DASH) {
			PlayStartDashAnim();
		}
		
		if (!sprite.IsAnimating()) {
			ChangeState((int)STATE.DASH);
		}
	}
	
	void UpdateStateDash(bool step) {
		if (lastState != (int)STATE.DASH) {
			PlayDashAnim();
		}
		
		if (!sprite.IsAnimating()) {
		}
	}

	/// <summary>
	/// Moves on once the impact animation reaches frame position 3, or when there is no current
	/// animation. IMPACT_END plays nothing new, so the rest of the impact animation plays out
	/// before DIZZY. The dizzy handler has no exit of its own.
	/// </summary>
	void UpdateStateImpactBegin(bool step) {
		if (lastState != (int)STATE.IMPACT_BEGIN) {
			PlayImpactAnim();
		}
		
		if (sprite.GetCurAnim() == null || sprite.GetCurAnim().GetCurPosition() >= 3) {
			ChangeState((int)STATE.IMPACT_END);
		}
	}
	
	void UpdateStateImpactEnd(bool step) {
		if (lastState != (int)STATE.IMPACT_END) {
		}
		
		if (!sprite.IsAnimating()) {
			ChangeState((int)STATE.DIZZY);
		}
	}
	
	void UpdateStateDizzy(bool step) {
		if (lastState != (int)STATE.DIZZY) {
			PlayDizzyAnim();
		}
	}
	
	void UpdateStateRecover(bool step) {
		if (lastState != (int)STATE.RECOVER) {
			PlayRecoverAnim();
		}
		
		if (!sprite.IsAnimating())
			ChangeState((int)STATE.IDLE);
	}
	
	void UpdateStateStomp(bool step) {
		if (lastState != (int)STATE.STOMP) {
			PlayStompAnim();
		}
		
		if (!sprite.IsAnimating()) {
			ChangeState((int)STATE.LIMBO);
		}
	}
	
	void UpdateStateTaunt(bool step) {
		if (lastState != (int)STATE.TAUNT) {
			PlayTauntAnim();
		}
		
		if (!sprite.IsAnimating()) {
			ChangeState((int)STATE.IDLE);		
		}
	}
	
	/// <summary>
	/// The sprite is unhidden on entry before the animation starts; the state ends in LIMBO.
	/// </summary>
	void UpdateStateChandelier(bool step) {
		if (lastState != (int)STATE.CHANDELIER) {
			HideSprite(false);
			PlayChandelierAnim();
		}
		
		if (!sprite.IsAnimating()) {
			ChangeState((int)STATE.LIMBO);
		}
	}
	
	/// <summary>
	/// On entry the sprite is raised 1 unit in local space while the object moves; LAND resets it
	/// to 0.
	/// </summary>
	void UpdateStateFlyDown(bool step) {
		if (lastState != (int)STATE.FLY_DOWN) {
			Vector3 pos = sprite.transform.localPosition;
			pos.y = 1.0f;
			sprite.transform.localPosition = pos;
			
			PlayFlyDownAnim();
		}
		
		// if we've reached our destination
		if (!movement.isMoving)
			ChangeState((int)STATE.LAND);
	}
	
	void UpdateStateLand(bool step) {
		if (lastState != (int)STATE.LAND) {
			Vector3 pos = sprite.transform.localPosition;
			pos.y = 0.0f;
			sprite.transform.localPosition = pos;
			
			PlayLandAnim();
		}
		
		if (!sprite.IsAnimating())
			ChangeState((int)STATE.STAND);
	}
	
	/// <summary>
	/// On entry the sprite is grounded at local y 0, and when the animation ends FLY_UP raises it
	/// again by 1.
	/// </summary>
	void UpdateStateJump(bool step) {
		if (lastState != (int)STATE.JUMP) {
			Vector3 pos = sprite.transform.localPosition;
			pos.y = 0.0f;
			sprite.transform.localPosition = pos;
			
			PlayJumpAnim();
		}
		
		if (!sprite.IsAnimating())
			ChangeState((int)STATE.FLY_UP);	
	}
	
	void UpdateStateFlyUp(bool step) {
		if (lastState != (int)STATE.FLY_UP) {
			Vector3 pos = sprite.transform.localPosition;
			pos.y = 1.0f;
			sprite.transform.localPosition = pos;
			
			PlayFlyUpAnim();
		}
	}
	
	void UpdateStateLimbo(bool step) {
		
	}
	

	/// <summary>
	/// Each Play method indexes its table by (int)currentDirection, which therefore has to stay in
	/// 0..4.
	/// </summary>
	protected override void PlayStandAnim() {
		PlayAnim(alStandAnim[(int)currentDirection]);
	}
	
	protected override void PlayWalkAnim() {
		PlayAnim(alWalkAnim[(int)currentDirection]);
	}
	
	protected override void PlayIdleAnim() {
		PlayAnim(alIdleAnim[(int)currentDirection]);
	}
	
	void PlayStartDashAnim() {
		PlayAnim(startDashAnim[(int)currentDirection]);
	}
	
	void PlayDashAnim() {
		PlayAnim(dashAnim[(int)currentDirection]);
	}

	void PlayImpactAnim() {
		PlayAnim(impactAnim[(int)currentDirection]);
	}
	
	void PlayDizzyAnim() {
		PlayAnim(dizzyAnim[(int)currentDirection]);
	}
	
	void PlayRecoverAnim() {
		PlayAnim(recoverAnim[(int)currentDirection]);
	}
	
	void PlayStompAnim() {
		PlayAnim(stompAnim[(int)currentDirection]);
	}
	
	void PlayTauntAnim() {
		PlayAnim(tauntAnim[(int)currentDirection]);
	}
	
	void PlayChandelierAnim() {
		PlayAnim(chandelierAnim[(int)currentDirection]);
	}
	
	void PlayFlyDownAnim() {
		PlayAnim(flyDownAnim[(int)currentDirection]);
	}
	
	void PlayLandAnim() {
		PlayAnim(landAnim[(int)currentDirection]);
	}
	
	void PlayJumpAnim() {
		PlayAnim(jumpAnim[(int)currentDirection]);
	}
	
	void PlayFlyUpAnim() {
		PlayAnim(flyUpAnim[(int)currentDirection]);
	}
}
