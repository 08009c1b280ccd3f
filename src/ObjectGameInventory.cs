/*
 * Drives an inventory pickup between ON and OFF, restoring its last saved state in Awake and then,
 * on each FixedUpdate, running a one-time entry action whenever the state differs from the
 * previous tick. Both states write ON or OFF back to ScriptMain under INVENTORY_ITEM_STATE plus
 * uniqueName, so each item needs its own uniqueName. OFF hides the sprite and, for a parent named
 * Inventory, remembers that parent's position and sends it to limbo; ON shows a paused frame
 * chosen by type and puts the parent back.
 */
using UnityEngine;

public class ObjectGameInventory : ObjectGame
{
    public enum STATE
    {
        OFF = 0,
        ON,
        NONE,
    }

    
    public enum TYPE
    {
        INV_04 = 0,
        INV_07,
        INV_12,
        INV_14,
        INV_15,
        INV_16,
        INV_17,
        INV_20,
        INV_26,
        INV_27,
        INV_28,
        INV_43,
        INV_55,
        INV_56,
        INV_57,
		INV_11
    }

    public STATE currentState = STATE.ON;
    private STATE lastState = STATE.NONE;
    public TYPE type = TYPE.INV_04;
    private Vector3 originalPos; 
    static string INVENTORY_STATE = "INVENTORY_ITEM_STATE";
    public string uniqueName = "Keycard1"; 

    /// <summary>
    /// Indexed by (int)type, so entries must stay in TYPE order; INV_11 is the last enum value (15)
    /// and maps to the last entry, inventory_11.
    /// </summary>
    private string[] invNames = new string[] { "inventory_04", "inventory_07", "inventory_12", "inventory_14", "inventory_15", "inventory_16", "inventory_17", "inventory_20", "inventory_26", "inventory_27", "inventory_28", "inventory_43", "inventory_55", "inventory_56", "inventory_57", "inventory_11" };

    protected override void Start()
    {
        base.Start();
    }

    protected override void Awake()
    {
        base.Awake();
        // A stored value other than ON or OFF, or no value at all, leaves the inspector value of
        // currentState in place.
        string val = ScriptMain.instance.Get(INVENTORY_STATE + uniqueName);

        if (val != null && val.Length > 0)
        {
            if (val == "ON")
            {
                currentState = STATE.ON;
            }
            else if (val == "OFF")
            {
                currentState = STATE.OFF;
            }
        }
    }
    
    void FixedUpdate()
    {
        UpdateState();
    }

    public override int GetCurrentState()
    {
        return (int)currentState;
    }

    void UpdateState()
    {
        if (sprite != null)
        {
            // lastState takes the state from before the handler ran, so a change made during the
            // tick still gets its entry action on the next tick.
            STATE oldState = currentState;
            switch (currentState)
            {
                case STATE.OFF:
                    UpdateStateOff();
                    break;
                case STATE.ON:
                    UpdateStateOn();
                    break;
            }
            lastState = oldState;
        }
    }

    public override void ChangeState(int newState)
    {
        currentState = (STATE)newState;
    }

    void UpdateStateOff()
    {
        if (lastState != STATE.OFF)
        {
            ScriptMain.instance.Set(INVENTORY_STATE + uniqueName, "OFF");
            sprite.Hide(true);
			if(transform.parent.name == "Inventory"){
			originalPos = transform.parent.position; 
			SendToLimbo(transform.parent.gameObject);
			}
        }
    }

    void UpdateStateOn()
    {
        if (lastState != STATE.ON)
        {			
            ScriptMain.instance.Set(INVENTORY_STATE + uniqueName, "ON");
            sprite.Hide(false);
            // The Inventory animation is played with (int)type as its second argument and then
            // paused, so the sprite holds still instead of animating.
            sprite.PlayAnim("Inventory", (int)type);
			sprite.PauseAnim();
			
			// originalPos is only set when OFF moved the parent, so only such a parent is put
			// back.
			if(lastState == STATE.OFF && transform.parent.name == "Inventory"){
				transform.parent.position = originalPos; 
			}
        }
    }

    protected override string GizmoImageName()
    {
        string spritename = invNames[(int)type];
        return "LevelEditor/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }

    protected override string GizmoAssetName()
    {
        string spritename = invNames[(int)type];
        return "assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }
}
