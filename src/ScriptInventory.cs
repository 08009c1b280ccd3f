/*
 * Records whether the player holds each item as a string variable in ScriptMain, keyed by a prefix
 * plus the item's integer enum value, with "1" meaning held and "0" meaning removed. AddInventory
 * and RemoveInventory check HasInventory first, so a repeated add or remove writes nothing and
 * triggers no menu update. An actual change calls UpdateInventoryEffect, which notifies
 * ScriptMenuGame. Every call does nothing, or returns false, when ScriptMain.instance is missing.
 */
using UnityEngine;

public class ScriptInventory : MonoBehaviour {
	
	// Inventory variable prefix
	static string InventoryPrefix = "INVENTORY_";
	
	/// <summary>
	/// Saved keys use each member's numeric value, so inserting or reordering members changes which
	/// stored variable an item reads. TOTAL equals the number of members before it.
	/// </summary>
	public enum INVENTORY
	{	
		LUPINE_TWINE_AMULET,
		WALKIE_TALKIE,			
		EVIDENCE_FOLDER,
		KEYCARD,
		HIGH_TECH_AXE,		
		EMPTY_COFFEE_MUG,		
		FULL_COFFEE_MUG,		
		CHAINSAW,
		FULL_EVIDENCE_FOLDER,
		LOCK_OPENER,		
		KNIGHT_STATUE,
		POCKET_WATCH,
		MOTORBIKE_BADGE,
		OVERDUE_BOOK,
		FORTUNE_TELLER_BOOK,
		CHILDRENS_BOOK_1,
		PLUSH_TOY,
		SECURITY_GUARD_BADGE,
		CENSUS_TOME,
		LEATHER_JACKET,
		PURSE,
		SEALED_ENVELOPE,
		EVICTION_NOTICE,
		NEWSPAPER,
		MITTENS,
		CROWS_LIST,
		BRONZE_IDOL,
		SAPPHIRE,
		CHILDRENS_BOOK_2,
		MEDICINE,
		CEREAL_BOX,
		FILM,
		CRAYON,
		DAFFODIL,
		BOX_OF_DONUTS,
		CHAIN,
		HANDKERCHIEF,
		APPLE,
		SCARF,
		PRO_THIEF_KIT,
		
		BULLYING_PHOTO,
		PIRATED_DISC,
		LEGAL_DOCUMENT,
		RECEIPT,
		HORRIFYING_PHOTO,
		SINFUL_PHOTO,
		BANK_STATEMENT,
		SHREDDED_LETTER,
		ECOLOGICAL_NIGHTMARE,
		BRAKE_SABOTAGE_APPROVAL,
		SHAMEFUL_PHOTO,
		QUESTIONABLE_PHOTO,
		BRIBERY_PHOTO,
		
		ASSASSINS_GUILD_CARD,
		DRAGON_SCALE,
		
		KEYCARD_1,
		KEYCARD_2,
		KEYCARD_3,
		KEYCARD_4,
		COFFEE_MUG_25,
		COFFEE_MUG_50,
		COFFEE_MUG_75,
		KNIGHT_STATUE_1,
		KNIGHT_STATUE_2,
		KNIGHT_STATUE_3,
		KNIGHT_STATUE_4,
		LEATHER_JACKET_1,
		LEATHER_JACKET_2,
		BRONZE_IDOL_1,
		BRONZE_IDOL_2,
		BRONZE_IDOL_3,

		RAFF_MEMOIRS,

		HARVEY_POEM,
		TREASURY_KEY,
		TREASURY_TREASURE,
		
		TOTAL,
	}
	
	//---------------------------------------------------------------------------------------------------------------------
	
	static void UpdateInventoryEffect( INVENTORY inventory, bool showNewInventory )
	{
		ScriptMenuGame m = ScriptMenuGame.instance;
		
		if ( m )
		{
			// A new item gets the new-item display and any other change gets a quest refresh. Both
			// are skipped when no menu instance exists.
			if ( showNewInventory )
			{
				m.ShowNewInventory( inventory );
			}
			else
			{
				m.UpdatedQuest();
			}
		}
	}
	
	//---------------------------------------------------------------------------------------------------------------------
	
	static public void AddInventory( INVENTORY inventory )
	{
		// This overload always shows the new-item display.
		ScriptInventory.AddInventory (inventory, true);
	}
	
	static public void AddInventory( INVENTORY inventory, bool showNewInventory )
	{
		ScriptMain m = ScriptMain.instance;
		
		if ( m )
		{
			// For example, KEYCARD has value 3, so its key is "INVENTORY_3".
			string varName = InventoryPrefix + (int)inventory;
			// Skipping items already held stops the display from firing again for the same item.
			if (!HasInventory(inventory)) {
				ScriptMain.instance.Set (varName, "1");
				UpdateInventoryEffect(inventory, showNewInventory);
			}
		}
	}
	
	//---------------------------------------------------------------------------------------------------------------------
	
	static public void RemoveInventory( INVENTORY inventory )
	{
		ScriptMain m = ScriptMain.instance;
		
		if ( m )
		{
			string varName = InventoryPrefix + (int)inventory;
			if (HasInventory(inventory)) {
				// Stores "0" rather than deleting the variable, which HasInventory reads as not
				// held. Removal only refreshes the quest and never shows the new-item display.
				ScriptMain.instance.Set (varName, "0");
				UpdateInventoryEffect(inventory, false);
			}
		}
	}
	
	//---------------------------------------------------------------------------------------------------------------------
	
	static public bool HasInventory( INVENTORY inventory )
	{		
		ScriptMain m = ScriptMain.instance;
		
		if ( m )
		{
			string varName = InventoryPrefix + (int)inventory;
				
				
			string varValue = ScriptMain.instance.Get (varName);
				
			// Only the exact value "1" counts as held, so null, empty and "0" all return false.
			return (varValue != null && varValue.Length > 0 && varValue == "1");
		}
		
		return false;
	}

	/// <summary>
	/// Returns 0 to 5, one for each listed evidence item held.
	/// </summary>
	public static int GetStrumpEvidenceCount()
	{		
		int evidenceCount = 0;
		evidenceCount += HasInventory(INVENTORY.BANK_STATEMENT) ? 1 : 0;
		evidenceCount += HasInventory(INVENTORY.BULLYING_PHOTO) ? 1 : 0;
		evidenceCount += HasInventory(INVENTORY.BRAKE_SABOTAGE_APPROVAL) ? 1 : 0;
		evidenceCount += HasInventory(INVENTORY.LEGAL_DOCUMENT) ? 1 : 0;
        evidenceCount += HasInventory(INVENTORY.SINFUL_PHOTO) ? 1 : 0;
		return evidenceCount;
	}

    /// <summary>
    /// Returns 0 to 4. The plain KEYCARD item is not counted.
    /// </summary>
    public static int GetKeycardCount()
    {
        int count = 0;
        count += HasInventory(INVENTORY.KEYCARD_1) ? 1 : 0;
        count += HasInventory(INVENTORY.KEYCARD_2) ? 1 : 0;
        count += HasInventory(INVENTORY.KEYCARD_3) ? 1 : 0;
        count += HasInventory(INVENTORY.KEYCARD_4) ? 1 : 0;
        return count;
    }
}
