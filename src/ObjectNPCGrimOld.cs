/*
 * Runs a boss NPC as two layered state machines: UpdateMind picks behaviour by mindset, and
 * UpdateState runs the handler for the current state, which plays animations and advances timed
 * attack chains. The mind methods record the direction GetObjectPlayer reports the player in as
 * playerDir, then walk, sidestep or start an attack. The state handlers later read playerDir to
 * decide whether a swipe lands. The waypoint lists and projectile pool read by BOSS_FIGHT2 are
 * filled only when SetMindset is called with that mindset. Awake builds the per-direction
 * animation names once, and they are looked up by the current facing.
 */
using UnityEngine;
using System.Collections;

public class ObjectNPCGrimOld : ObjectNPC
{
    /// <summary>
    /// Values are cast to and from the int currentState; NONE falls back to STAND in both
    /// UpdateSprite and UpdateState.
    /// </summary>
    public enum STATE
    {
        STAND,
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
        //next group
        NONE
    }

    /// <summary>
    /// Cast from the int currentMindset, so the numbers matter: NONE=0, IDLE=1, BOSS_FIGHT1=2,
    /// BOSS_FIGHT2=3, BOSS_FIGHT3=4. UpdateStateStrongHitEnd compares against the literal 3, which
    /// is BOSS_FIGHT2.
    /// </summary>
    public enum MINDSET
    {
        NONE,
        IDLE,
        BOSS_FIGHT1,
        BOSS_FIGHT2,
        BOSS_FIGHT3
    }

    /// <summary>
    /// Step of the BOSS_FIGHT2 cycle, 0 through 3: 0 strikes from whack points, 1 runs to a safe
    /// point, 2 chases and swipes, 3 returns and jumps back, then wraps to 0.
    /// </summary>
    public int phase;
    /// <summary>
    /// Each animation table has five slots indexed by (int)DIRECTION, TOTAL included, so a lookup
    /// with an unresolved facing still finds a name.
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
    /// Cached in Awake; the mind and attack methods use this reference.
    /// </summary>
    ObjectPlayer player;
    /// <summary>
    /// Filled only by SetMindset(BOSS_FIGHT2) from objects tagged Waypoint, split by exact object
    /// name; null until then.
    /// </summary>
    ArrayList waypointWhack;
    ArrayList waypointSafe;
    ArrayList waypointHide;
    /// <summary>
    /// Children of the sibling ProjectilePool object; SpawnProjectile reuses any entry whose state
    /// is HIDDEN or DONE.
    /// </summary>
    ArrayList projectilePool;
    GameObject projectileCrate;
    /// <summary>
    /// projectileCount counts pool drops. Once it exceeds 3, the next spawn drops the crate
    /// instead, and spawnedCrate limits that to a single time.
    /// </summary>
    bool spawnedCrate;
    int projectileCount;

    /// <summary>
    /// Rewritten at the start of each BOSS_FIGHT1 or BOSS_FIGHT2 mind update; TOTAL means no
    /// direction reported the player. UpdateStateSwipeBegin reads it to decide whether the swipe
    /// connects.
    /// </summary>
    DIRECTION playerDir = DIRECTION.TOTAL;
    
    protected override void Awake()
    {
        base.Awake();

        ignoreCollision = false;

        // Right-facing entries use the west names with a leading minus, and the TOTAL slot gives
        // each table a fallback name.
        grimStandAnim = new string[5];
        grimStandAnim[(int)DIRECTION.LEFT] = "StandW";
        grimStandAnim[(int)DIRECTION.RIGHT] = "-StandW";
        grimStandAnim[(int)DIRECTION.UP] = "StandN";
        grimStandAnim[(int)DIRECTION.DOWN] = "StandS";
        grimStandAnim[(int)DIRECTION.TOTAL] = "StandS";

        grimWalkAnim = new string[5];
        grimWalkAnim[(int)DIRECTION.LEFT] = "WalkW";
        grimWalkAnim[(int)DIRECTION.RIGHT] = "-WalkW";
        grimWalkAnim[(int)DIRECTION.UP] = "WalkN";
        grimWalkAnim[(int)DIRECTION.DOWN] = "WalkS";
        grimWalkAnim[(int)DIRECTION.TOTAL] = "WalkS";

        grimIdleAnim = new string[5];
        grimIdleAnim[(int)DIRECTION.LEFT] = "IdleW";
        grimIdleAnim[(int)DIRECTION.RIGHT] = "-IdleW";
        grimIdleAnim[(int)DIRECTION.UP] = "IdleN";
        grimIdleAnim[(int)DIRECTION.DOWN] = "IdleS";
        grimIdleAnim[(int)DIRECTION.TOTAL] = "IdleS";

        shockAnim = new string[5];
        shockAnim[(int)DIRECTION.LEFT] = "ShockW";
        shockAnim[(int)DIRECTION.RIGHT] = "-ShockW";
        shockAnim[(int)DIRECTION.UP] = "ShockN";
        shockAnim[(int)DIRECTION.DOWN] = "ShockS";
        shockAnim[(int)DIRECTION.TOTAL] = "ShockW";

        flybackAnim = new string[5];
        flybackAnim[(int)DIRECTION.LEFT] = "FlyBackW";
        flybackAnim[(int)DIRECTION.RIGHT] = "-FlyBackW";
        flybackAnim[(int)DIRECTION.UP] = "FlyBackN";
        flybackAnim[(int)DIRECTION.DOWN] = "FlyBackS";
        flybackAnim[(int)DIRECTION.TOTAL] = "FlyBackW";

        swipeAnim = new string[5];
        swipeAnim[(int)DIRECTION.LEFT] = "SwipeW";
        swipeAnim[(int)DIRECTION.RIGHT] = "-SwipeW";
        swipeAnim[(int)DIRECTION.UP] = "SwipeN";
        swipeAnim[(int)DIRECTION.DOWN] = "SwipeS";
        swipeAnim[(int)DIRECTION.TOTAL] = "SwipeW";

        hitWallAnim = new string[5];
        hitWallAnim[(int)DIRECTION.LEFT] = "HitWallW";
        hitWallAnim[(int)DIRECTION.RIGHT] = "-HitWallW";
        hitWallAnim[(int)DIRECTION.UP] = "HitWallN";
        hitWallAnim[(int)DIRECTION.DOWN] = "HitWallS";
        hitWallAnim[(int)DIRECTION.TOTAL] = "HitWallW";

        raiseCrowbarAnim = new string[5];
        raiseCrowbarAnim[(int)DIRECTION.LEFT] = "RaiseCrowbarW";
        raiseCrowbarAnim[(int)DIRECTION.RIGHT] = "-RaiseCrowbarW";
        raiseCrowbarAnim[(int)DIRECTION.UP] = "RaiseCrowbarN";
        raiseCrowbarAnim[(int)DIRECTION.DOWN] = "RaiseCrowbarS";
        raiseCrowbarAnim[(int)DIRECTION.TOTAL] = "RaiseCrowbarW";

        windupAnim = new string[5];
        windupAnim[(int)DIRECTION.LEFT] = "WindupW";
        windupAnim[(int)DIRECTION.RIGHT] = "-WindupW";
        windupAnim[(int)DIRECTION.UP] = "WindupN";
        windupAnim[(int)DIRECTION.DOWN] = "WindupS";
        windupAnim[(int)DIRECTION.TOTAL] = "WindupW";

        recoilAnim = new string[5];
        recoilAnim[(int)DIRECTION.LEFT] = "RecoilW";
        recoilAnim[(int)DIRECTION.RIGHT] = "-RecoilW";
        recoilAnim[(int)DIRECTION.UP] = "RecoilN";
        recoilAnim[(int)DIRECTION.DOWN] = "RecoilS";
        recoilAnim[(int)DIRECTION.TOTAL] = "RecoilW";

        strongHitAnim = new string[5];
        strongHitAnim[(int)DIRECTION.LEFT] = "StrongHitW";
        strongHitAnim[(int)DIRECTION.RIGHT] = "-StrongHitW";
        strongHitAnim[(int)DIRECTION.UP] = "StrongHitN";
        strongHitAnim[(int)DIRECTION.DOWN] = "StrongHitS";
        strongHitAnim[(int)DIRECTION.TOTAL] = "StrongHitW";

        // Every direction maps to ExitPoseN; UpdateStateExitPose also turns to UP before playing
        // it.
        exitPoseAnim = new string[5];
        exitPoseAnim[(int)DIRECTION.LEFT] = "ExitPoseN";
        exitPoseAnim[(int)DIRECTION.RIGHT] = "ExitPoseN";
        exitPoseAnim[(int)DIRECTION.UP] = "ExitPoseN";
        exitPoseAnim[(int)DIRECTION.DOWN] = "ExitPoseN";
        exitPoseAnim[(int)DIRECTION.TOTAL] = "ExitPoseN";

        getUpAnim = new string[5];
        getUpAnim[(int)DIRECTION.LEFT] = "GetUpW";
        getUpAnim[(int)DIRECTION.RIGHT] = "-GetUpW";
        getUpAnim[(int)DIRECTION.UP] = "GetUpN";
        getUpAnim[(int)DIRECTION.DOWN] = "GetUpS";
        getUpAnim[(int)DIRECTION.TOTAL] = "GetUpW";
        
        player = ManagerGame.instance.player;
    }
    
    protected override void Start()
    {
        base.Start();
    }
    
    /// <summary>
    /// Replays the animation that matches the current state. SWIPE_END does nothing and
    /// STRONG_HIT_END has no case, so both keep the swipe or strong-hit animation already running.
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
    /// The IDLE and BOSS_FIGHT3 handlers are empty and NONE has no case, so only BOSS_FIGHT1 and
    /// BOSS_FIGHT2 make decisions.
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
        // Scan indices 0 to 4 as directions and keep the first one GetObjectPlayer reports; if
        // none does, playerDir stays TOTAL.
        playerDir = DIRECTION.TOTAL;
        for (int i = 0; i < 5; ++i)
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
                // A pending waypoint means a detour is under way, so the next sidestep is chosen
                // instead of heading straight for the player.
                if (waypoint != null)
                {
                    NavigateObstacle(player.transform.position);
                }
                else if (playerDir == DIRECTION.TOTAL)
                {
                    WalkTo(player.gameObject, true);
                }
                else if (player.GetCurrentState() != (int)PLAYER_STATE.CAGED_ENTER &&
                         player.GetCurrentState() != (int)PLAYER_STATE.CAGED_LEAVE)
                {
                    // The player was found and is not entering or leaving a cage. Turn toward it
                    // first, because the crowbar animations are chosen by currentDirection. Then
                    // start the chain RAISE_CROWBAR, WINDUP, SWIPE_BEGIN.
                    if (currentDirection != playerDir)
                    {
                        FaceDirection(playerDir);
                    }
                    ChangeState((int)STATE.RAISE_CROWBAR);
                }
                break;
            case STATE.WALK:
                // While walking, finding the player ends the walk: the waypoint is cleared and the
                // mode switches to CUTSCENE.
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
        for (int i = 0; i < 5; ++i)
        {
            if (GetObjectPlayer((DIRECTION)i))
            {
                playerDir = (DIRECTION)i;
                break;
            }
        }

        Vector3 playerPos = player.transform.position;

        // Phases advance one way: 0 until the player is HUMAN, 1 until the safe point is reached,
        // 2 until the player is WOLF, 3 until back at a hide point, then 0 again.
        switch (phase)
        {
            case 0:
                // Phase 0 lasts only while the player's form is not HUMAN. As soon as it is, any
                // waypoint is dropped and phase 1 begins.
                if (player.GetForm() == PLAYER_FORM.HUMAN)
                {
                    phase = 1;
                    waypoint = null;
                }
                else
                {
                    switch ((STATE)currentState)
                    {
                        case STATE.STAND:
                        case STATE.IDLE:
                            // Only x is compared, with exact float equality, so the NPC counts as
                            // arrived once it shares the whack point's column.
                            GameObject targetWaypoint = GetClosestWaypoint(waypointWhack, playerPos);
                            if (targetWaypoint.transform.position.x != transform.position.x)
                            {
                                WalkTo(targetWaypoint, true);
                            }
                            else
                            {
                                if (currentDirection != DIRECTION.DOWN)
                                {
                                    FaceDirection(DIRECTION.DOWN);
                                }
                                // Strike only when the player is within half a unit horizontally.
                                // For example, NPC x 4 and player x 4.3 gives 0.3 < 0.5, so
                                // STRONG_HIT_BEGIN; player x 4.6 gives 0.6 and the NPC keeps
                                // waiting.
                                if (Mathf.Abs(playerPos.x - transform.position.x) < 0.5f)
                                {
                                    ChangeState((int)STATE.STRONG_HIT_BEGIN);
                                }
                            }
                            break;
                    }
                }
                break;
            case 1:
                switch ((STATE)currentState)
                {
                    case STATE.STAND:
                    case STATE.IDLE:
                        // Retreat to the safe point nearest the player, again matched on x alone.
                        // Once there, jump to a random hide point and clear the waypoint before
                        // phase 2.
                        GameObject safeWaypoint = GetClosestWaypoint(waypointSafe, playerPos);
                        if (safeWaypoint.transform.position.x != transform.position.x)
                        {
                            WalkTo(safeWaypoint, true);
                        }
                        else
                        {
                            GameObject hideWaypoint = GetRandomWaypoint(waypointHide);
                            JumpTo(hideWaypoint);
                            waypoint = null;
                            phase = 2;
                        }
                        break;
                }
                break;
            case 2:
                // Phase 2 repeats BOSS_FIGHT1's chase and swipe until the player turns WOLF, then
                // moves to phase 3.
                if (player.GetForm() == PLAYER_FORM.WOLF)
                {
                    waypoint = null;
                    phase = 3;
                }
                else
                {
                    switch ((STATE)currentState)
                    {
                        case STATE.STAND:
                        case STATE.IDLE:
                            if (waypoint != null)
                            {
                                NavigateObstacle(player.transform.position);
                            }
                            else if (playerDir == DIRECTION.TOTAL)
                            {
                                WalkTo(player.gameObject, true);
                            }
                            else if (player.GetCurrentState() != (int)PLAYER_STATE.CAGED_ENTER &&
                                     player.GetCurrentState() != (int)PLAYER_STATE.CAGED_LEAVE)
                            {
                                if (currentDirection != playerDir)
                                {
                                    FaceDirection(playerDir);
                                }
                                ChangeState((int)STATE.RAISE_CROWBAR);
                            }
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
                break;
            case 3:
                switch ((STATE)currentState)
                {
                    case STATE.STAND:
                    case STATE.IDLE:
                        if (waypoint != null)
                        {
                            NavigateObstacle(player.transform.position);
                        }
                        else
                        {
                            // Return to the hide point nearest the NPC itself, which needs exact x
                            // and y. Then jump to a random safe point and restart at phase 0.
                            GameObject originalWaypoint = GetClosestWaypoint(waypointHide, transform.position);
                            if (originalWaypoint.transform.position.x != transform.position.x ||
                                originalWaypoint.transform.position.y != transform.position.y)
                            {
                                WalkTo(originalWaypoint, true);
                            }
                            else
                            {
                                GameObject hideWaypoint = GetRandomWaypoint(waypointSafe);
                                JumpTo(hideWaypoint);
                                phase = 0;
                            }
                        }
                        break;
                }
                break;
        }
    }

    void UpdateMindsetBossFight3(bool step)
    {
    }

    /// <summary>
    /// Picks one grid step beside the NPC as walkToPoint while a waypoint is set; it only sets the
    /// target and moves nothing itself. Both positions are rounded to whole units, and diff is the
    /// NPC minus the target. On the same row the step is randomly UP or DOWN; on the same column,
    /// randomly LEFT or RIGHT. Otherwise a horizontal facing picks a vertical step and a vertical
    /// facing a horizontal one, by diff's sign. Example: NPC (3,2), target (5,4), diff (-2,-2);
    /// facing DOWN, diff.x &lt; 0, so the RIGHT offset is used.
    /// </summary>
    void NavigateObstacle(Vector3 position)
    {
        Vector3 target = transform.position;
        target.x = Mathf.Round(target.x);
        target.y = Mathf.Round(target.y);

        Vector3 playerPos = position;
        playerPos.x = Mathf.Round(playerPos.x);
        playerPos.y = Mathf.Round(playerPos.y);

        Vector3 diff = target - playerPos;

        if (diff.y == 0)
        {
            walkToPoint = target + MovementBase.GetDirectionOffset(Random.value < 0.5f ? DIRECTION.UP : DIRECTION.DOWN);
        }
        else if (diff.x == 0)
        {
            walkToPoint = target + MovementBase.GetDirectionOffset(Random.value < 0.5f ? DIRECTION.LEFT : DIRECTION.RIGHT);
        }
        else if (currentDirection == DIRECTION.LEFT || currentDirection == DIRECTION.RIGHT)
        {
            if (diff.y < 0)
            {
                walkToPoint = target + MovementBase.GetDirectionOffset(DIRECTION.UP);
            }
            else
            {
                walkToPoint = target + MovementBase.GetDirectionOffset(DIRECTION.DOWN);
            }
        }
        else
        {
            if (diff.x < 0)
            {
                walkToPoint = target + MovementBase.GetDirectionOffset(DIRECTION.RIGHT);
            }
            else
            {
                walkToPoint = target + MovementBase.GetDirectionOffset(DIRECTION.LEFT);
            }
        }
    }

    /// <summary>
    /// Only BOSS_FIGHT2 does setup. It rebuilds the three waypoint lists, the projectile pool and
    /// the crate reference on each call, so objects added since are picked up next time.
    /// </summary>
    public override void SetMindset(int newMindset)
    {
        base.SetMindset(newMindset);

        switch ((MINDSET)newMindset)
        {
            case MINDSET.BOSS_FIGHT1:
                break;
            case MINDSET.BOSS_FIGHT2:
                // Tagged waypoints with any other name are ignored.
                GameObject[] waypoints = GameObject.FindGameObjectsWithTag("Waypoint");
                waypointWhack = new ArrayList();
                waypointSafe = new ArrayList();
                waypointHide = new ArrayList();
                foreach (GameObject waypoint in waypoints)
                {
                    if (waypoint.name == "WaypointWhack")
                    {
                        waypointWhack.Add(waypoint);
                    }
                    else if (waypoint.name == "WaypointHide")
                    {
                        waypointHide.Add(waypoint);
                    }
                    else if (waypoint.name == "WaypointSafe")
                    {
                        waypointSafe.Add(waypoint);
                    }
                }
                
                // FindChild searches only the parent's children, so ProjectilePool and
                // ObjectProjectileCrate must be siblings of this NPC. If either is missing, the
                // pool stays empty or the crate stays unset.
                Transform projectilePoolTransform = transform.parent.FindChild("ProjectilePool");
                projectilePool = new ArrayList();
                if (projectilePoolTransform)
                {
                    foreach (Transform projectile in projectilePoolTransform)
                    {
                        projectilePool.Add(projectile.gameObject);
                    }
                }

                Transform projectileCrateTransform = transform.parent.FindChild("ObjectProjectileCrate");
                if (projectileCrateTransform)
                {
                    projectileCrate = projectileCrateTransform.gameObject;
                }
                
                break;
            case MINDSET.BOSS_FIGHT3:
                break;
            case MINDSET.IDLE:
                break;
        }
    }

    /// <summary>
    /// Linear scan by squared distance, which avoids square roots. The strict comparison keeps the
    /// earliest entry on ties, and an empty list returns null.
    /// </summary>
    GameObject GetClosestWaypoint(ArrayList waypoints, Vector3 target)
    {
        GameObject closetWaypoint = null;
        float closestSqrDistance = float.MaxValue;

        foreach (GameObject waypoint in waypoints)
        {
            float sqrDistance = (target - waypoint.transform.position).sqrMagnitude;
            if (closestSqrDistance > sqrDistance)
            {
                closetWaypoint = waypoint;
                closestSqrDistance = sqrDistance;
            }
        }
        
        return closetWaypoint;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to Count -
    /// 1.
    /// </summary>
    GameObject GetRandomWaypoint(ArrayList waypoints)
    {
        return waypoints[Random.Range(0, waypoints.Count)] as GameObject;
    }

    /// <summary>
    /// Drops one projectile at projectilePos. After more than three pool drops, a single crate drop
    /// replaces this one. Otherwise the scan starts at a random pool index and wraps around, taking
    /// the first projectile that is HIDDEN or DONE. If none is free, nothing spawns and
    /// projectileCount is unchanged.
    /// </summary>
    void SpawnProjectile(Vector3 projectilePos)
    {
        int count = projectilePool.Count;
        int index = Random.Range(0, projectilePool.Count);
        int i = 0;

        print("Spawn Projectile " + projectilePool.Count);
        
        // This holds once four drops have succeeded. spawnedCrate is set even when no crate was
        // found, so the crate is tried only once.
        if (!spawnedCrate && projectileCount > 3)
        {
            spawnedCrate = true;
            if (projectileCrate)
            {
                ObjectProjectile projectile = projectileCrate.GetComponent<ObjectProjectile>();
                if (projectile)
                {
                    projectile.JumpTo(projectilePos);
                    projectile.ChangeState((int)ObjectProjectile.STATE.DROP);
                    projectile.direction = DIRECTION.DOWN;
                }
            }
            return;
        }
        
        //find non-jumping projectiles and use it
        for (; i < count; ++i)
        {
            // Wrap the rotated index: with count 4 and index 3, i = 0..3 visits 3, 0, 1, 2.
            int idx = i + index;
            if (idx >= count)
            {
                idx -= count;
            }

            GameObject projectileGO = projectilePool[idx] as GameObject;
            if (projectileGO)
            {
                print("projectile1");
                ObjectProjectile projectile = projectileGO.GetComponent<ObjectProjectile>();
                if (projectile)
                {
                    print("projectile2");
                    if (projectile.GetCurrentState() == (int)ObjectProjectile.STATE.HIDDEN ||
                        projectile.GetCurrentState() == (int)ObjectProjectile.STATE.DONE)
                    {
                        print("Do projectile jump");
                        // Move a spent projectile onto the target, put it in DROP facing down, and
                        // count it toward the crate threshold.
                        projectile.JumpTo(projectilePos);
                        projectile.ChangeState((int)ObjectProjectile.STATE.DROP);
                        projectile.direction = DIRECTION.DOWN;
                        projectileCount++;
                        break;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// prevState is captured before dispatch and written to lastState only afterwards. Inside a
    /// handler, lastState is therefore still the state from the previous update, so each "lastState
    /// != own state" check fires only on the first update after entering.
    /// </summary>
    protected override void UpdateState(bool step)
    {
        int prevState = currentState;
        lastDirection = currentDirection;
        // Facing is refreshed from movement each update, so the animations chosen below use the
        // latest direction.
        currentDirection = movement.GetDirection();

        // stateTimer grows by the frame time on every update; UpdateStateWindup compares it
        // against one second.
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
        
        lastState = prevState;
    }
    
    /// <summary>
    /// Switch to IDLE only if the base handler left the NPC in STAND, so any transition the base
    /// made is not overwritten.
    /// </summary>
    protected override void UpdateStateStand(bool step)
    {
        base.UpdateStateStand(step);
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
    
    /// <summary>
    /// SHOCK, FLYBACK, HIT_WALL, RECOIL and GET_UP only start their animation on entry; no handler
    /// in this class leaves those states.
    /// </summary>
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

        // The hit resolves when the swipe animation stops or reaches frame position 2, whichever
        // comes first. It calls player.Hit only if currentDirection still equals playerDir at that
        // moment.
        if (!sprite.IsAnimating() || sprite.GetCurAnim().GetCurPosition() >= 2)
        {
            if (currentDirection == playerDir)
            {
                player.Hit();
            }
            ChangeState((int)STATE.SWIPE_END);
        }
    }
    
    void UpdateStateSwipeEnd(bool step)
    {
        // After the swipe finishes, a player entering or leaving a cage sends the NPC into
        // EXIT_POSE. Otherwise it returns to STAND, which then moves on to IDLE.
        if (!sprite.IsAnimating())
        {
            if (player.GetCurrentState() == (int)PLAYER_STATE.CAGED_ENTER ||
                player.GetCurrentState() == (int)PLAYER_STATE.CAGED_LEAVE)
            {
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
    }
    
    void UpdateStateRaiseCrowbar(bool step)
    {
        if (lastState != (int)STATE.RAISE_CROWBAR)
        {
            PlayRaiseCrowbarAnim();
        }

        // RAISE_CROWBAR lasts exactly as long as its animation plays.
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

        // The windup pose holds until stateTimer reaches 1.0 seconds.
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
    }
    
    void UpdateStateStrongHitBegin(bool step)
    {
        if (lastState != (int)STATE.STRONG_HIT_BEGIN)
        {
            PlayStrongHitAnim();
        }

        // The strong hit moves on at frame position 3 or when the animation stops.
        if (!sprite.IsAnimating() || sprite.GetCurAnim().GetCurPosition() >= 3)
        {
            ChangeState((int)STATE.STRONG_HIT_END);
        }
    }
    
    void UpdateStateStrongHitEnd(bool step)
    {
        // Only on the first update of STRONG_HIT_END, in BOSS_FIGHT2 (mindset value 3) during
        // phase 0, drop a projectile one DIRECTION.DOWN offset from the NPC.
        if (lastState != (int)STATE.STRONG_HIT_END && currentMindset == 3 && phase == 0)
        {
            SpawnProjectile(transform.position + MovementBase.GetDirectionOffset(DIRECTION.DOWN));
        }
        
        // The strong-hit animation keeps playing here because UpdateSprite has no case for this
        // state; STAND follows when it stops.
        if (!sprite.IsAnimating())
        {
            ChangeState((int)STATE.STAND);
        }
    }
    
    void UpdateStateExitPose(bool step)
    {
        if (lastState != (int)STATE.EXIT_POSE)
        {
            // Turn UP before playing, so the stand and idle animations that follow also face up.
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
    }
    
    /// <summary>
    /// Each Play method indexes its table by the current facing; only stand, walk and idle override
    /// the base ObjectNPC versions.
    /// </summary>
    protected override void PlayStandAnim()
    {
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
