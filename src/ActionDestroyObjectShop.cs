/*
 * Removes an object depending on shop item states. Each shop item is paired by index with a
 * condition, and the operator decides whether one failed pair or one met pair removes the object.
 * Removing sends the object to limbo and finishes the action, which fires next actions; when the
 * object stays, nothing fires.
 */
using UnityEngine;

public class ActionDestroyObjectShop : ActionBase
{
    /// <summary>
    /// Each value picks the ScriptShopItems check for its paired item: ItemLocked, ItemUnlocked or
    /// ItemBought.
    /// </summary>
    public enum CONDITION
    {
        LOCKED,
        UNLOCKED,
        BOUGHT
    }

    /// <summary>
    /// AND keeps the object only while every pair holds; NOR keeps it only while no pair holds.
    /// </summary>
    public enum OPERATOR
    {
        AND,
        NOR
    }

    public GameObject destroyObject;

    public OPERATOR Operator;

    // conditions to keep the object
    public ScriptShopItems.SHOP_ITEM[] shopItems;
    public CONDITION[] conditionShopItems;

    private void Start()
    {
    }

    protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
    {
        if (destroyObject)
        {
            print("Destroy Object Begin");
            int itemLength = shopItems.Length;
            int conditionLength = conditionShopItems.Length;
            // AND: destroy as soon as one of them is not true
            if (Operator == OPERATOR.AND)
            {
                print("AND " + destroyObject);
                for (int i = 0; i < itemLength; ++i)
                {
                    // Items beyond the condition array are skipped and extra conditions are never
                    // read, so only the shorter length counts; with either array empty, the object
                    // is never removed.
                    if (i < conditionLength)
                    {
                        ScriptShopItems.SHOP_ITEM shopItem = shopItems[i];
                        CONDITION condition = conditionShopItems[i];

                        if ((condition == CONDITION.LOCKED && !ScriptShopItems.ItemLocked(shopItem))
                            || (condition == CONDITION.UNLOCKED && !ScriptShopItems.ItemUnlocked(shopItem))
                            || (condition == CONDITION.BOUGHT && !ScriptShopItems.ItemBought(shopItem)))
                        {
                            StartAction();
                            ObjectBase.SendToLimbo(destroyObject.gameObject);
                            FinishAction();
                            // Stops after the first failed pair, so the object is removed and next
                            // actions fire only once. For example, with items A and B paired with
                            // BOUGHT and LOCKED, A not being bought removes the object before B is
                            // checked.
                            break;
                        }
                    }
                }
            }
            // none of them is true
            else
            {
                print("NOR " + destroyObject);
                bool destroy = false;
                for (int i = 0; i < itemLength; ++i)
                {
                    if (i < conditionLength)
                    {
                        ScriptShopItems.SHOP_ITEM shopItem = shopItems[i];
                        CONDITION condition = conditionShopItems[i];

                        if ((condition == CONDITION.LOCKED && ScriptShopItems.ItemLocked(shopItem))
                            || (condition == CONDITION.UNLOCKED && ScriptShopItems.ItemUnlocked(shopItem))
                            || (condition == CONDITION.BOUGHT && ScriptShopItems.ItemBought(shopItem)))
                        {
                            // One met pair is enough: with A paired with BOUGHT and B with LOCKED,
                            // A being bought removes the object whatever B's state.
                            destroy = true;
                            break;
                        }
                    }
                }
                print("Valid = " + destroy);
                if (destroy)
                {                    
                    StartAction();
                    ObjectBase.SendToLimbo(destroyObject.gameObject);
                    FinishAction();
                }
            }
        }
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 ourPosition = transform.position;
        Gizmos.DrawIcon(ourPosition, "ActionConversation.png");

        if (destroyObject)
        {
            Transform tar = destroyObject.GetComponent<Transform>();
            Vector3 otherPosition = tar.position;
            otherPosition.x = Mathf.Round(otherPosition.x);
            otherPosition.y = Mathf.Round(otherPosition.y);
            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(ourPosition, otherPosition);
        }
    }
}
