/*
 * Breaks objects with a wolf-form swipe. The trigger starts the swipe, and FixedUpdate waits for
 * it to pass before removing the objects, emitting particles, playing a sound and saving a flag.
 * The flag key is BREAK_OBJECT_ plus breakObjectName, and Start reads it to remove already broken
 * objects when the scene loads. Without a name nothing is saved, so the objects are not removed at
 * load.
 */
using UnityEngine;

// This action is used to destroy objects that can be destroyed in an instant
// the objects don't usually have a fancy animation or similar, they just get destroyed
// after the player swipes at the object with the sword
public class ActionBreakObject : ActionBase
{
#region Public Member Variables
    public GameObject[] breakObjects;

    /// <summary>
    /// Prefix of the saved flag: for example, breakObjectName "Crate" gives the key
    /// "BREAK_OBJECT_Crate", which holds "1" once the objects are broken.
    /// </summary>
    private static string BREAK_OBJECT_PREFIX = "BREAK_OBJECT_";

    public string breakObjectName;
    public string break_sfx = "sfx_break_junk";
    public ParticleEmitter[] emitters;
#endregion

#region Private Member Variables
    private ObjectPlayer player;

    private bool destroyingObject;
#endregion

    private void Start()
    {
        if (ScriptMain.instance && breakObjectName!=null && breakObjectName.Length>0)
        {
            string breakObject = ScriptMain.instance.Get(BREAK_OBJECT_PREFIX+breakObjectName);
            if (breakObject != null && breakObject.Length>0 && breakObject == "1")
            {
                foreach(GameObject go in breakObjects)
                {
                    ObjectBase.SendToLimbo(go);
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (ActionRunning())
        {
            // Removal waits until the player has left SWIPE_BEGIN, so the objects vanish only
            // after the swipe.
            if (destroyingObject && destroyingObject && player.GetCurrentState() != (int)PLAYER_STATE.SWIPE_BEGIN)
            {
                foreach (GameObject go in breakObjects)
                {
                    ObjectBase.SendToLimbo(go);
                }
                foreach(ParticleEmitter emitter in emitters)
                {
                    emitter.Emit();
                }
                // Cleared so the removal runs once for this swipe; FinishAction then also clears
                // the running state.
                destroyingObject = false;
                
                if (break_sfx != null && break_sfx.Length>0)
                    ScriptMain.instance.managerAudio.PlaySFX(break_sfx);

                if (breakObjectName != null && breakObjectName.Length > 0)
                    ScriptMain.instance.Set(BREAK_OBJECT_PREFIX + breakObjectName, "1");
                
                FinishAction();
            }
        }
    }

    protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
    {
        player = triggerObject.GetComponent<ObjectPlayer>();
        // Only the wolf form can break objects; the player component comes from the trigger object
        // and is kept so FixedUpdate can poll its state.
        if (CanBreakObject() && player.GetForm() == PLAYER_FORM.WOLF)
        {
            StartAction();
            destroyingObject = true;
            player.Swipe();
        }
    }

    /// <summary>
    /// With objects present, no break in progress and a name set, it reads the saved flag and
    /// allows the break unless the flag is "1"; in every other case it allows it.
    /// </summary>
    private bool CanBreakObject()
    {
        if (breakObjects.Length > 0 && !destroyingObject && ScriptMain.instance && breakObjectName!=null && breakObjectName.Length>0)
        {
            string breakObject = ScriptMain.instance.Get(BREAK_OBJECT_PREFIX+breakObjectName);
            if (breakObject == null || breakObject.Length <= 0 || breakObject != "1")
                return true;
            else
                return false;
        }
        return true;
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");

        // draw line between break objects and this action
        foreach(GameObject go in breakObjects)
        {
            if (go!=null)
            {
                Transform tar = go.GetComponent<Transform>();
                Vector3 otherPosition = tar.position;
                // Only the target end is rounded to whole units before the cyan line is drawn: for
                // example, (3.6, 2.2) becomes (4, 2).
                otherPosition.x = Mathf.Round(otherPosition.x);
                otherPosition.y = Mathf.Round(otherPosition.y);
                Gizmos.color = Color.cyan;
                Gizmos.DrawLine(ourPosition, otherPosition);
            }
        }
    }
}
