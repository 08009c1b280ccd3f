/*
 * Moves an object one grid direction per physics step and runs it through a small state machine.
 * While moving, its attached object is shown. Once a move is made while blocked, it switches to
 * destroying: it hides that object, emits the destroy effect, waits destroyTime seconds, and then
 * hands itself to SendToLimbo. FixedUpdate drives everything in a fixed order: pause check,
 * collider wake-up, parent sync, UpdateMovement, then UpdateState. CanMove judges passability from
 * the neighbouring tile and objects, and the gizmo methods draw an editor icon when the object
 * sits under a level.
 */
using UnityEngine;

public class ObjectProjectile : ObjectMovable
{
    /// <summary>
    /// Aliases share values with the core states, so DROP is MOVING, HIDDEN is NONE and DONE is
    /// DESTROYED; once cast to int through ChangeState or GetCurrentState they cannot be told
    /// apart.
    /// </summary>
    public enum STATE
    {
        NONE,
        MOVING,
        DESTROYING,
        DESTROYED,
        DROP = MOVING,
        HIDDEN = NONE,
        DONE = DESTROYED,
    }

    /// <summary>
    /// Copied into movement.speed only in Awake, so this class does not pass later changes on.
    /// </summary>
    public float speed = 0;
    /// <summary>
    /// Seconds spent in DESTROYING before moving on to DESTROYED, measured against stateTimer.
    /// </summary>
    public float destroyTime = 1;

    /// <summary>
    /// Starts at 0, which is NONE; in that state UpdateState runs no handler, though UpdateMovement
    /// can still switch to DESTROYING.
    /// </summary>
    public STATE currentState = 0;
    /// <summary>
    /// Holds the state seen by the previous UpdateState call; each handler compares against it so
    /// its entry actions run once, on the first step after a change.
    /// </summary>
    public STATE lastState = 0;

    public GameObject attachedObject = null;
    public GameObject spawnObject = null;

    public ParticleEmitter destroyEffect = null;

    /// <summary>
    /// Seconds since the last ChangeState, advanced in UpdateState.
    /// </summary>
    protected float stateTimer = 0;

	/// <summary>
	///  public methods
	/// </summary>
	
    public DIRECTION direction = DIRECTION.DOWN;

    protected override void Awake()
    {
        base.Awake();

        this.movement.speed = speed;

        // The effect starts silent and only emits once DESTROYING is entered.
        if (destroyEffect)
        {
            destroyEffect.emit = false;
        }

        if (attachedObject)
        {
            attachedObject.SetActiveRecursively(true);
        }

        // The spawn object is sent to limbo at start and only repositioned when destruction
        // begins.
        if (spawnObject)
        {
            SendToLimbo(spawnObject);
        }
    }

    protected override void Start()
    {

        base.Start();

	}

    void FixedUpdate()
    {
        // Returning before UpdateState keeps stateTimer frozen while paused, so destroyTime only
        // counts unpaused time.
        if (ScriptMain.instance.IsPaused())
        { 
            return;
        }

        bool step = false;

        if(!this.collidersAwake)
        { 
            StartCoroutine(WakeColliders(false));
        }
        
        this.movement.UpdateFromParent();

        step = UpdateMovement();

        // The move result is passed to the state handlers, though none of them read it.
        UpdateState(step);
    }

    /// <summary>
    /// Converts direction to a unit vector (for example, LEFT gives (-1, 0)) and tries one move on
    /// that axis; NONE leaves the vector zero, so nothing moves and false is returned.
    /// </summary>
    private bool UpdateMovement()
    {
        Vector3 moveDir = new Vector3(0, 0);
        bool moved = false;

        switch (direction)
        {
            case DIRECTION.UP:
                moveDir.y = 1;
                break;
            case DIRECTION.DOWN:
                moveDir.y = -1;
                break;
            case DIRECTION.LEFT:
                moveDir.x = -1;
                break;
            case DIRECTION.RIGHT:
                moveDir.x = 1;
                break;
        }

        bool blocked = false;

        if (moveDir.x != 0)
        {
            // blocked is assigned inside the argument, so it records whether CanMoveHorizontal
            // refused the step before the move is attempted.
            moved = movement.MoveHorizontal(moveDir.x, blocked = !(CanMoveHorizontal(moveDir.x)));
        }
        else if (moveDir.y != 0)
        {
            moved = movement.MoveVertical(moveDir.y, blocked = !(CanMoveVertical(moveDir.y)));
        }

        // A move made while blocked ends the flight: the state becomes DESTROYING and direction
        // becomes NONE, so later steps stay still.
        if (blocked && moved)
        {
            ChangeState((int)STATE.DESTROYING);

            direction = DIRECTION.NONE;
        }

        return moved;
    }

    private void UpdateState(bool step)
    {
        // The state is captured before the handlers run, so a ChangeState inside a handler leaves
        // lastState at the old value and the new state's entry actions fire on the next step.
        STATE state = currentState;

        stateTimer += Time.deltaTime;

        switch (currentState)
        {
            case STATE.MOVING:
                UpdateStateMoving(step);
                break;
            case STATE.DESTROYING:
                UpdateStateDestroying(step);
                break;
            case STATE.DESTROYED:
                UpdateStateDestroyed(step);
                break;
        }

        lastState = state;
    }

    /// <summary>
    /// Resetting stateTimer makes each state's timing start at zero, which the destroy delay relies
    /// on.
    /// </summary>
    public override void ChangeState(int newState)
    {
        currentState = (STATE)newState;

        stateTimer = 0;
    }

    public override int GetCurrentState()
    {
        return (int)currentState;
    }

    private void UpdateStateMoving(bool step)
    {
        // Entry actions when MOVING is reached from another state: silence the effect and show the
        // attached object again.
        if (lastState != STATE.MOVING)
        {
            if(destroyEffect)
            { 
                destroyEffect.emit = false;
            }

            if (attachedObject)
            {
                attachedObject.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Example: with destroyTime 1 and a 0.02 s fixed step (Time.deltaTime inside FixedUpdate),
    /// stateTimer reaches 1 after about 50 unpaused steps, and then DESTROYED is set.
    /// </summary>
    private void UpdateStateDestroying(bool step)
    {
        if (lastState != STATE.DESTROYING)
        {
            if (attachedObject)
            {
                attachedObject.SetActiveRecursively(false);
            }

            if (destroyEffect)
            {
                destroyEffect.emit = true;
            }

            if (spawnObject)
            {
                // Places the spawn object where the attached object is at the moment destruction
                // begins.
                spawnObject.transform.position = attachedObject.transform.position;
            }
        }

        if (destroyTime <= stateTimer)
        {
            ChangeState((int)STATE.DESTROYED);
        }
    }

    private void UpdateStateDestroyed(bool step)
    {
        if (lastState != STATE.DESTROYED)
        {
            // Runs once on entry; later steps in DESTROYED do nothing.
            SendToLimbo(this.gameObject);
        }
    }

    public override bool LoadSprite(ref GameObject[] searchObjects)
    {
        return false;
    }

    /// <summary>
    /// Checks the neighbouring cell in order: a blocking tile, then a game object, then a pushable
    /// object, an NPC and a player; any of the last three blocks outright.
    /// </summary>
    public override bool CanMove(DIRECTION direction)
    {
        GameObject tileObject = GetTile(direction);
        GameObject gameObject = GetObjectGame(direction);
        GameObject npcObject = GetObjectNPC(direction);
        GameObject playerObject = GetObjectPlayer(direction);

        if (tileObject)
        {
            ObjectBase tileObjectBase = tileObject.GetComponent<ObjectBase>();

            if (tileObjectBase.blocking)
                return false;
        }

        if (gameObject)
        {
            ObjectGame  gameObjectScript = gameObject.GetComponent<ObjectGame>();

            // A game object only lets the projectile through when it is neither blocking, pushable
            // nor pullable; one without an ObjectGame component blocks.
            if (gameObjectScript)
                return (!gameObjectScript.blocking && !gameObjectScript.pushable && !gameObjectScript.pullable);

			return false;
        }

        // Pushable objects are only checked when no game object was found in that direction.
        GameObject gameObjectPushable = GetObjectGamePushable(direction);

        if (gameObjectPushable)
            return false;

        if (npcObject)
            return false;

        if (playerObject)
            return false;

        return true;
    }

    // Jump to new point
    public void JumpTo(Vector3 jumpToPoint)
    {
        Vector3 holeCenter = jumpToPoint;

        // Depth is forced to zero, so only x and y of the target are kept.
        holeCenter.z = 0;

        gameObject.transform.position = holeCenter;
    }

    /// <summary>
    /// Editor gizmo functions
    /// </summary>
    protected virtual string GizmoImageName()
    {
        return "ActionConversation.png";
    }

    /// <summary>
    /// Snaps x and y to whole units and adds the sprite offset turned by the object's rotation; z
    /// comes from -layer. Example: position (2.4, 3.6), zero offset and layer 2 give (2, 4, -2).
    /// </summary>
    protected virtual void GizmoVector(ref Vector3 gizmoVec)
    {
        Vector3 _spriteOffset;

        _spriteOffset = transform.rotation * spriteOffset;

        gizmoVec.x = Mathf.Round(gizmoVec.x) + _spriteOffset.x;
        gizmoVec.y = Mathf.Round(gizmoVec.y) + _spriteOffset.y;
        gizmoVec.z = -layer + _spriteOffset.z;
    }

    private void OnDrawGizmos()
    {
        Vector3 gVec = transform.position;

        GizmoVector(ref gVec);

        // Walks up the parent chain and draws the icon only when an ancestor holds a ManagerLevel,
        // stopping at the first one found.
        for (Transform parent = transform.parent; parent; parent = parent.parent)
        {
            if (parent.GetComponent<ManagerLevel>())
            {
                string imageName = GizmoImageName();

                Gizmos.DrawIcon(gVec, imageName);
                break;   
            }
        }
    }
}
