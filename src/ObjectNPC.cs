using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every non-player character. Each physics step it moves (walking to a point or along a
/// waypoint chain), then lets the mindset pick goals (UpdateMind) and the state machine play the
/// matching animation (UpdateState). Subclasses extend the states; the state handlers compare
/// lastState with their own state to start their animation on the first step only.
/// </summary>
public class ObjectNPC : ObjectMovable
{
	/// <summary>
	/// A finished cutscene walk drops to DEFAULT, which tells ActionWalkTo the walk is over; a
	/// plain walk returns to INTERACTIVE.
	/// </summary>
	public enum MODE
	{
		CUTSCENE = 0,
		INTERACTIVE = 1,
		WALKTO = 2,
		WALKTO_CUTSCENE = 3,
		DEFAULT = 4
	};

	/// <summary>
	/// Numbered like the subclasses' own MINDSET enums: IDLE_WOLF is their IDLE and WOLF_FIGHT
	/// their first boss fight.
	/// </summary>
	public enum MINDSET
	{
		NONE = 0,
		IDLE_WOLF = 1,
		WOLF_FIGHT = 2
	};

	/// <summary>
	/// STAND, WALK and IDLE keep these numbers in every subclass's STATE enum.
	/// </summary>
	public enum STATE
	{
		STAND = 0,
		WALK = 1,
		IDLE = 2,
		WAIT_FOR_TALK_STICK_UP = 3,
		WAIT_FOR_TALK_STICK_DOWN = 4,
		NONE = 5
	};

	/// <summary>
	/// Grim's slide is followed by state 9 (WINDUP), which only RAISE_CROWBAR leads to.
	/// </summary>
	public const int STATE_GRIM_WOLF_DIE_SLIDE = 8;

	public MODE mode = MODE.DEFAULT;
	public string spriteName = string.Empty;
	/// <summary>
	/// Sound looped while the NPC is about; empty for none.
	/// </summary>
	public string idleSFX = null;

	public DIRECTION currentDirection;
	public DIRECTION lastDirection;
	public Vector3 walkToPoint;
	public GameObject waypoint;

	protected int currentState = (int)STATE.STAND;
	protected int lastState = -1;
	protected int currentMindset = (int)MINDSET.NONE;
	protected float stateTimer = 0.0f;

	private string[] standAnim;
	private string[] walkAnim;
	private string[] idleAnim;

	private ObjectAudioSource idleSound;

	public float speed
	{
		get { return movement.speed; }
		set { ChangeSpeed(value); }
	}

	protected override void Awake()
	{
		base.Awake();

		currentDirection = DIRECTION.NONE;
		lastDirection = DIRECTION.NONE;

		// Right is the mirrored west clip; NONE and TOTAL (no facing yet) face south.
		standAnim = new string[(int)DIRECTION.TOTAL + 1];
		standAnim[(int)DIRECTION.LEFT] = "StandW";
		standAnim[(int)DIRECTION.RIGHT] = "-StandW";
		standAnim[(int)DIRECTION.UP] = "StandN";
		standAnim[(int)DIRECTION.DOWN] = "StandS";
		standAnim[(int)DIRECTION.NONE] = "StandS";
		standAnim[(int)DIRECTION.TOTAL] = "StandS";
		walkAnim = new string[(int)DIRECTION.TOTAL + 1];
		walkAnim[(int)DIRECTION.LEFT] = "WalkW";
		walkAnim[(int)DIRECTION.RIGHT] = "-WalkW";
		walkAnim[(int)DIRECTION.UP] = "WalkN";
		walkAnim[(int)DIRECTION.DOWN] = "WalkS";
		walkAnim[(int)DIRECTION.NONE] = "WalkS";
		walkAnim[(int)DIRECTION.TOTAL] = "WalkS";
		idleAnim = new string[(int)DIRECTION.TOTAL + 1];
		idleAnim[(int)DIRECTION.LEFT] = "IdleW";
		idleAnim[(int)DIRECTION.RIGHT] = "-IdleW";
		idleAnim[(int)DIRECTION.UP] = "IdleN";
		idleAnim[(int)DIRECTION.DOWN] = "IdleS";
		idleAnim[(int)DIRECTION.NONE] = "IdleS";
		idleAnim[(int)DIRECTION.TOTAL] = "IdleS";

		if (!string.IsNullOrEmpty(idleSFX))
		{
			idleSound = gameObject.AddComponent<ObjectAudioSource>();
			idleSound.startOn = false;
			idleSound.audioName = idleSFX;
		}
	}

	protected override void Start()
	{
		base.Start();

		StartIdleSFX();
		ManagerGame.instance.CallWhenDoneLoading(DoneLoading);
	}

	void DoneLoading()
	{
		StartCoroutine(UpdateSpriteFromLoad());
	}

	protected virtual IEnumerator UpdateSpriteFromLoad()
	{
		while (sprite == null)
		{
			yield return true;
		}

		UpdateSprite();
	}

	void FixedUpdate()
	{
		if (sprite != null)
		{
			if (!collidersAwake)
			{
				StartCoroutine(WakeColliders(false));
			}

			movement.UpdateFromParent();

			bool step = UpdateMovement();

			UpdateMind(step);
			UpdateState(step);
		}
	}

	public override string GetSpriteName()
	{
		return spriteName;
	}

	public override int GetCurrentState()
	{
		return currentState;
	}

	/// <summary>
	/// The state handlers start their animations, so this only records the state and restarts the
	/// state timer.
	/// </summary>
	public override void ChangeState(int newState)
	{
		currentState = newState;
		stateTimer = 0.0f;
	}

	public virtual void SetMindset(int newMindset)
	{
		currentMindset = newMindset;
	}

	public void SetMindset(MINDSET newMindset)
	{
		SetMindset((int)newMindset);
	}

	public void SetMode(MODE newMode)
	{
		mode = newMode;
	}

	public MODE GetMode()
	{
		return mode;
	}

	public void WalkTo(GameObject walkToObject, bool cutscene)
	{
		if (cutscene)
		{
			SetMode(MODE.WALKTO_CUTSCENE);
		}
		else
		{
			SetMode(MODE.WALKTO);
		}
		waypoint = walkToObject;
		walkToPoint = walkToObject.GetComponent<Transform>().position;
		walkToPoint.x = Mathf.Round(walkToPoint.x);
		walkToPoint.y = Mathf.Round(walkToPoint.y);
	}

	public bool WalkingToPoint()
	{
		return mode == MODE.WALKTO || mode == MODE.WALKTO_CUTSCENE;
	}

	/// <summary>
	/// Places the NPC at once (z 0) and cancels any step in progress; the mode is left alone.
	/// </summary>
	public void JumpTo(GameObject jumpToObject)
	{
		JumpTo(jumpToObject.transform.position);
	}

	public void JumpTo(Vector3 jumpToPoint)
	{
		jumpToPoint.z = 0;
		localTransform.position = jumpToPoint;
		movement.StopDead();
		SetDestination(movement.GetDestination());
	}

	public void FaceDirection(DIRECTION direction)
	{
		movement.SetDirection(direction);
		currentDirection = direction;
		lastDirection = direction;
		UpdateSprite();
	}

	public void ChangeSpeed(float newSpeed)
	{
		movement.speed = newSpeed;
	}

	public void StartIdleSFX()
	{
		if (idleSound)
		{
			idleSound.PlayAudioSource();
		}
	}

	public void StopIdleSFX()
	{
		if (idleSound)
		{
			idleSound.StopAudioSource();
		}
	}

	/// <summary>
	/// Walks towards walkToPoint one tile at a time, horizontal first. On arrival the waypoint chain
	/// is followed; at its end the walk is over.
	/// </summary>
	private bool UpdateMovement()
	{
		Vector3 velocity = Vector3.zero;

		if (WalkingToPoint())
		{
			velocity.x = walkToPoint.x - localTransform.position.x;
			velocity.y = walkToPoint.y - localTransform.position.y;

			if (Mathf.Abs(velocity.x) < 0.001 && Mathf.Abs(velocity.y) < 0.001)
			{
				if (waypoint)
				{
					Waypoint waypointComponent = waypoint.GetComponent<Waypoint>();
					if (waypointComponent)
					{
						waypoint = waypointComponent.nextWaypoint;
					}
				}

				if (waypoint)
				{
					walkToPoint = waypoint.GetComponent<Transform>().position;
					walkToPoint.x = Mathf.Round(walkToPoint.x);
					walkToPoint.y = Mathf.Round(walkToPoint.y);
				}
				else if (mode == MODE.WALKTO)
				{
					SetMode(MODE.INTERACTIVE);
				}
				else
				{
					SetMode(MODE.DEFAULT);
				}
			}
		}

		bool step = false;

		if (velocity.x != 0.0f)
		{
			step = movement.MoveHorizontal(velocity.x, !CanMoveHorizontal(velocity.x));
		}
		else if (velocity.y != 0.0f)
		{
			step = movement.MoveVertical(velocity.y, !CanMoveVertical(velocity.y));
		}

		SetDestination(movement.GetDestination());

		return step;
	}

	protected virtual void UpdateMind(bool step)
	{
	}

	protected virtual void UpdateState(bool step)
	{
		int prevState = currentState;

		lastDirection = currentDirection;
		currentDirection = movement.GetDirection();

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
		case STATE.NONE:
			ChangeState((int)STATE.STAND);
			break;
		}

		lastState = prevState;
	}

	protected virtual void UpdateStateStand(bool step)
	{
		if (lastState != (int)STATE.STAND || lastDirection != currentDirection)
		{
			PlayStandAnim();
		}

		if (movement.IsMoving())
		{
			ChangeState((int)STATE.WALK);
		}
	}

	protected virtual void UpdateStateWalk(bool step)
	{
		if (!movement.IsMoving())
		{
			ChangeState((int)STATE.STAND);
		}
		else if (lastState != (int)STATE.WALK || lastDirection != currentDirection)
		{
			PlayWalkAnim();
		}
	}

	/// <summary>
	/// Walking interrupts the idle; otherwise it lasts one play of the idle animation.
	/// </summary>
	protected virtual void UpdateStateIdle(bool step)
	{
		if (lastState != (int)STATE.IDLE || lastDirection != currentDirection)
		{
			PlayIdleAnim();
		}

		if (movement.IsMoving())
		{
			ChangeState((int)STATE.WALK);
		}
		else if (!sprite.IsAnimating())
		{
			ChangeState((int)STATE.STAND);
		}
	}

	protected virtual void UpdateSprite()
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
		}
	}

	protected virtual void PlayStandAnim()
	{
		PlayAnim(standAnim[(int)currentDirection]);
	}

	protected virtual void PlayWalkAnim()
	{
		PlayAnim(walkAnim[(int)currentDirection]);
	}

	protected virtual void PlayIdleAnim()
	{
		PlayAnim(idleAnim[(int)currentDirection]);
	}

	/// <summary>
	/// A name starting with '-' plays the named clip mirrored on X, so "-StandW" faces east.
	/// </summary>
	protected new void PlayAnim(string anim)
	{
		if (sprite == null)
		{
			return;
		}

		Vector3 scale = sprite.transform.localScale;
		if (anim[0] == '-')
		{
			scale.x = -Mathf.Abs(scale.x);
			sprite.transform.localScale = scale;
			sprite.PlayAnim(anim.Substring(1));
		}
		else
		{
			scale.x = Mathf.Abs(scale.x);
			sprite.transform.localScale = scale;
			sprite.PlayAnim(anim);
		}
	}
}
