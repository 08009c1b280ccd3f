/*
 * Controls an NPC paired with a van. Three sprites (the NPC, a van door and the van body) are
 * loaded together. Each state shows or hides the NPC sprite and sets matching van and door
 * animations. GET_OUT_VAN plays its animation once and returns to STAND when it ends; NONE falls
 * back to STAND.
 */
using UnityEngine;

public class ObjectNPCStrump : ObjectNPC
{
    public enum STATE
    {
        STAND,
        WALK,
        IN_VAN,
        GET_OUT_VAN,
        //next group
        NONE
    }
    
    /// <summary>
    /// Loaded in LoadSprite alongside sprite at lower layer values; only PlayVanAnim sets their
    /// animations.
    /// </summary>
    PackedSpriteContainer vanDoorSprite;
    PackedSpriteContainer vanSprite;
    
    protected override void Awake()
    {
        base.Awake();
    }
    
    protected override void Start()
    {
        base.Start();
    }
    
    /// <summary>
    /// Inside the van the NPC sprite is hidden, but its stand animation is still set. The van and
    /// door are updated after every state.
    /// </summary>
    protected override void UpdateSprite()
    {
        switch ((STATE)currentState)
        {
            case STATE.STAND:
            case STATE.NONE: //pretend like we are standing in a default way
                sprite.Hide(false);
                PlayStandAnim();
                break;
            case STATE.WALK:
                sprite.Hide(false);
                PlayWalkAnim();
                break;
            case STATE.IN_VAN:
                PlayStandAnim();
                sprite.Hide(true);
                break;
            case STATE.GET_OUT_VAN:
                sprite.Hide(false);
                PlayGetOutVanAnim();
                break;
        }
        PlayVanAnim((STATE)currentState);
    }
    
    /// <summary>
    /// layer is raised by 2 and lowered once per extra sprite, so the NPC loads at layer+2, the
    /// door at layer+1 and the van at the original value, and layer ends unchanged. &amp;= does not
    /// short-circuit, so all three loads run and the result is true only if each succeeds.
    /// </summary>
    public override bool LoadSprite(ref GameObject[] searchObjects)
    {
        layer += 2;
        bool ret = LoadSprite(ref sprite, "StrumpSprite", ref searchObjects);
        layer--;
        ret &= LoadSprite(ref vanDoorSprite, "StrumpSprite", ref searchObjects);
        layer--;
        ret &= LoadSprite(ref vanSprite, "StrumpSprite", ref searchObjects);
        return ret;
    }

    /// <summary>
    /// lastState is written only after dispatch, so each handler can detect its first update by
    /// comparing against it.
    /// </summary>
    protected override void UpdateState(bool step)
    {
        int prevState = currentState;
        
        lastDirection = currentDirection;
        currentDirection = movement.GetDirection();
        
        switch ((STATE)currentState)
        {
            case STATE.STAND:
                UpdateStateStand(step);
                break;
            case STATE.WALK:
                UpdateStateWalk(step);
                break;
            case STATE.IN_VAN:
                UpdateStateInVan(step);
                break;
            case STATE.GET_OUT_VAN:
                UpdateStateGetOutVan(step);
                break;
            case STATE.NONE:
                ChangeState((int)STATE.STAND);
                break;
        }
        
        lastState = prevState;
    }
    
    protected override void UpdateStateStand(bool step)
    {
        // Unhide on the first update in STAND or WALK, since IN_VAN may have hidden the sprite.
        if (lastState != (int)STATE.STAND)
        {
            sprite.Hide(false);
        }
        base.UpdateStateStand(step);
    }
    
    protected override void UpdateStateWalk(bool step)
    {
        if (lastState != (int)STATE.WALK)
        {
            sprite.Hide(false);
        }
        base.UpdateStateWalk(step);
    }
    
    void UpdateStateInVan(bool step)
    {
        if (lastState != (int)STATE.IN_VAN)
        {
            sprite.Hide(true);
        }
    }
    
    void UpdateStateGetOutVan(bool step)
    {
        // On entry, show the NPC, start GetOutVan and set the door to VanDoorOpen. STAND follows
        // when the NPC animation stops.
        if (lastState != (int)STATE.GET_OUT_VAN)
        {
            sprite.Hide(false);
            sprite.PlayAnim("GetOutVan");
            PlayVanAnim(STATE.GET_OUT_VAN);
        }
        
        if (!sprite.IsAnimating())
        {
            ChangeState((int)STATE.STAND);
        }
    }
    
    void PlayGetOutVanAnim()
    {
        sprite.PlayAnim("GetOutVan");
    }
    
    /// <summary>
    /// The van body always idles and only the door changes: opened in STAND and WALK, closed in
    /// IN_VAN, opening in GET_OUT_VAN. NONE leaves both untouched.
    /// </summary>
    void PlayVanAnim(STATE animState)
    {
        switch (animState)
        {
            case STATE.STAND:
                vanSprite.PlayAnim("VanIdle");
                vanDoorSprite.PlayAnim("VanDoorOpened");
                break;
            case STATE.WALK:
                vanSprite.PlayAnim("VanIdle");
                vanDoorSprite.PlayAnim("VanDoorOpened");
                break;
            case STATE.IN_VAN:
                vanSprite.PlayAnim("VanIdle");
                vanDoorSprite.PlayAnim("VanDoorClosed");
                break;
            case STATE.GET_OUT_VAN:
                vanSprite.PlayAnim("VanIdle");
                vanDoorSprite.PlayAnim("VanDoorOpen");
                break;
        }
    }
}
