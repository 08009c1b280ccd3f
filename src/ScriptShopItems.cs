/*
 * Keeps the game's shop catalogue and each item's saved progress. A static table, indexed by the
 * SHOP_ITEM ordinal, holds level, category, name, price and sub-category per item. Each item's
 * state lives in ScriptMain.instance as a string under "SHOP_ITEM_" plus that ordinal: missing,
 * empty or "0" means locked, "1" means unlocked and "2" means bought. UnlockItem and BuyItem write
 * that string, and ItemLocked, ItemUnlocked and ItemBought read it. Every BuyItem reruns
 * CheckLootHarveyQuest, which counts bought level-1 items toward an achievement stat and an
 * optional quest.
 */
using UnityEngine;

public class ScriptShopItems : MonoBehaviour {

	/// <summary>
	/// Key prefix. For example, FRIDGE has ordinal 3 and is stored under "SHOP_ITEM_3", so
	/// reordering SHOP_ITEM changes which saved value each item reads.
	/// </summary>
	private static string ShopItemPrefix = "SHOP_ITEM_";
	/// <summary>
	/// When true, ItemLocked and ItemUnlocked ignore the saved string for any item not yet bought
	/// and treat that item as available.
	/// </summary>
	private static bool unlockall = false;

	/// <summary>
	/// One catalogue row. Level-1 rows are the ones CheckLootHarveyQuest requires. For furniture,
	/// record and art rows, subCategory1 runs 0, 1, 2 and on in table order within the category,
	/// and subCategory2 is 0 in every row.
	/// </summary>
	public struct ShopItem {
		public int level;
		public SHOP_ITEM_CATEGORY category;
		public string name;
		public int price;
		public int subCategory1;
		public int subCategory2;

		public ShopItem(int level, SHOP_ITEM_CATEGORY category, string name, int price, int subCategory1, int subCategory2) {
			this.level = level;
			this.category = category;
			this.name = name;
			this.price = price;
			this.subCategory1 = subCategory1;
			this.subCategory2 = subCategory2;
		}
	}

	public enum SHOP_ITEM_CATEGORY {
		COMIC,
		FURNITURE,
		TREASURE_MAP,
		RECORD,
		SID,
		INVENTORY,
		ART_PAGE
	}

	/// <summary>
	/// Each ordinal is both an index into shopItems and a save-key suffix, so existing entries must
	/// keep their positions. TOTAL is 66, the item count bounding every loop.
	/// </summary>
	public enum SHOP_ITEM {
		RUG,
		SINK_AND_MIRROR,
		KITCHEN_SINK,
		FRIDGE,
		STOVE,
		DINING_TABLE,
		TV,
		SIDE_TABLE,
		WARDROBE,
		LAUNDRY_BASKET,
		DESK,
		ART_BOOK,
		COMPUTER,
		RECORD_PLAYER,
		//record
		RECORD_APARTMENT,
		RECORD_BOSS_THEME,
		RECORD_BREAK_IN,
		RECORD_BUSTED,
		RECORD_FEYRE_CASTLE,
		RECORD_CITY_HALL,
		RECORD_CITY_SQUARE,
		RECORD_CITY_STREETS,
		RECORD_JUNKYARD,
		RECORD_LIBRARY,
		RECORD_RESTRICTED_SECTION,
		RECORD_TITLE_THEME,
		RECORD_CONNELS_MANSION,
		RECORD_MAP,
		RECORD_MUSEUM_ARCHIVES,
		RECORD_PAUSE_MENU,
		RECORD_PAWN_SHOP,
		RECORD_ALTERNATE_BOSS_BATTLE,
		RECORD_ALTERNATE_CASTLE,
		RECORD_ALTERNATE_CITY_HALL,
		RECORD_ALTERNATE_MUSEUM,
		//end of records
		FILM,
		PRO_THIEF_KIT,
		//start of art pages
		ART_PAGE_01,
		ART_PAGE_02,
		ART_PAGE_03,
		ART_PAGE_04,
		ART_PAGE_05,
		ART_PAGE_06,
		ART_PAGE_07,
		ART_PAGE_08,
		ART_PAGE_09,
		ART_PAGE_10,
		ART_PAGE_11,
		ART_PAGE_12,
		ART_PAGE_13,
		ART_PAGE_14,
		ART_PAGE_15,
		ART_PAGE_16,
		ART_PAGE_17,
		ART_PAGE_18,
		ART_PAGE_19,
		ART_PAGE_20,
		//end of art pages
		RECORD_TREASURY,
		RECORD_MUZAK,
		BEBOT,
		BEAN,
		ART_PAGE_21,
		ART_PAGE_22,
		ART_PAGE_23,
		ART_PAGE_24,
		ART_PAGE_25,
		TOTAL
	}

	/// <summary>
	/// Row i describes SHOP_ITEM i, so the table must hold exactly TOTAL rows in enum order; a
	/// shorter table makes GetItem and the loops index past the end. Of the 66 rows, 55 are level
	/// 1, 9 are level 2 and 2 are level 3.
	/// </summary>
	static ShopItem[] shopItems = new ShopItem[] {
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_01", 250, 0, 0 ),//RUG
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_02", 100, 1, 0 ),//SINK_AND_MIRROR
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_03", 100, 2, 0 ),//KITCHEN_SINK
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_04", 500, 3, 0 ),//FRIDGE
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_05", 300, 4, 0 ),//STOVE
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_06", 800, 5, 0 ),//DINING_TABLE
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_07", 750, 6, 0 ),//TV
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_10", 100, 7, 0 ),//SIDE_TABLE
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_11", 800, 8, 0 ),//WARDROBE
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_13", 150, 9, 0 ),//LAUNDRY_BASKET
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_14", 300, 10, 0 ),//DESK
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_15", 200, 11, 0 ),//ART_BOOK
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_16", 1000, 12, 0 ),//COMPUTER
		new ShopItem( 1, SHOP_ITEM_CATEGORY.FURNITURE, "shop_furniture_17", 400, 13, 0 ),//RECORD_PLAYER
		//record
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_01", 0, 0, 0 ),//RECORD_APARTMENT
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_02", 50, 1, 0 ),//RECORD_BOSS_THEME
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_03", 50, 2, 0 ),//RECORD_BREAK_IN
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_04", 50, 3, 0 ),//RECORD_BUSTED
		new ShopItem( 3, SHOP_ITEM_CATEGORY.RECORD, "shop_record_05", 50, 4, 0 ),//RECORD_FEYRE_CASTLE
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_06", 50, 5, 0 ),//RECORD_CITY_HALL
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_07", 50, 6, 0 ),//RECORD_CITY_SQUARE
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_08", 50, 7, 0 ),//RECORD_CITY_STREETS
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_09", 50, 8, 0 ),//RECORD_JUNKYARD
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_10", 50, 9, 0 ),//RECORD_LIBRARY
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_11", 50, 10, 0 ),//RECORD_RESTRICTED_SECTION
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_12", 50, 11, 0 ),//RECORD_TITLE_THEME
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_13", 50, 12, 0 ),//RECORD_CONNELS_MANSION
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_14", 50, 13, 0 ),//RECORD_MAP
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_15", 50, 14, 0 ),//RECORD_MUSEUM_ARCHIVES
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_16", 50, 15, 0 ),//RECORD_PAUSE_MENU
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_17", 50, 16, 0 ),//RECORD_PAWN_SHOP
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_18", 50, 17, 0 ),//RECORD_ALTERNATE_BOSS_BATTLE
		new ShopItem( 3, SHOP_ITEM_CATEGORY.RECORD, "shop_record_19", 50, 18, 0 ),//RECORD_ALTERNATE_CASTLE
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_20", 50, 19, 0 ),//RECORD_ALTERNATE_CITY_HALL
		new ShopItem( 1, SHOP_ITEM_CATEGORY.RECORD, "shop_record_21", 50, 20, 0 ),//RECORD_ALTERNATE_MUSEUM
		//end of records
		//film
		new ShopItem( 1, SHOP_ITEM_CATEGORY.INVENTORY, "shop_inventory_01", 10, 31, 0 ),
		//pro thief kit
		new ShopItem( 1, SHOP_ITEM_CATEGORY.INVENTORY, "shop_inventory_02", 500, 39, 0 ),
		//start of art pages
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_01",0,0,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_02",50,1,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_03",50,2,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_04",50,3,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_05",50,4,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_06",50,5,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_07",50,6,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_08",50,7,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_09",50,8,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_10",50,9,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_11",50,10,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_12",50,11,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_13",50,12,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_14",50,13,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_15",50,14,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_16",50,15,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_17",50,16,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_18",50,17,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_19",50,18,0),
		new ShopItem(1,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_20",50,19,0),
		//end of art pages
		new ShopItem(2,ScriptShopItems.SHOP_ITEM_CATEGORY.RECORD,"shop_record_22",50,21,0),
		new ShopItem(2,ScriptShopItems.SHOP_ITEM_CATEGORY.RECORD,"shop_record_23",50,22,0),
		new ShopItem(2,ScriptShopItems.SHOP_ITEM_CATEGORY.FURNITURE,"shop_furniture_18",50,14,0),
		new ShopItem(2,ScriptShopItems.SHOP_ITEM_CATEGORY.FURNITURE,"shop_furniture_19",50,15,0),
		new ShopItem(2,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_21",50,20,0),
		new ShopItem(2,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_22",50,21,0),
		new ShopItem(2,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_23",50,22,0),
		new ShopItem(2,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_24",50,23,0),
		new ShopItem(2,ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE,"shop_art_25",50,24,0),
	};

	/// <summary>
	/// Moves a locked item to "1" but leaves an item already at "1" or "2" alone, so unlocking
	/// never undoes a purchase. Does nothing when ScriptMain.instance is absent.
	/// </summary>
	public static void UnlockItem( SHOP_ITEM item ) {
		if( ScriptMain.instance ) {
			string s = ScriptMain.instance.Get( ShopItemPrefix + (int)item );
			if( s == null || s.Length <= 0 || s == "0" ) {
				ScriptMain.instance.Set ( ShopItemPrefix + (int)item, "1" );
			}
		}
	}

	/// <summary>
	/// Without unlockall, this is true only for a missing, empty or "0" value. A bought item reads
	/// "2", so it counts as neither locked nor unlocked. With unlockall set, or with no
	/// ScriptMain.instance, the result is false.
	/// </summary>
	public static bool ItemLocked( SHOP_ITEM item ) {
		if( unlockall ) {
			if( !ItemBought( item ) ) {
				return false;
			}
		}
		else if( ScriptMain.instance ) {
			string s = ScriptMain.instance.Get( ShopItemPrefix + (int)item );
			return s == null || s.Length <= 0 || s == "0";
		}
		
		return false;
	}

	/// <summary>
	/// Without unlockall, this is true only for exactly "1", so bought items return false and
	/// GetAvailableShopItems counts only unlocked, unbought items. With unlockall set, any item not
	/// bought returns true, and a bought one falls through to false.
	/// </summary>
	public static bool ItemUnlocked( SHOP_ITEM item ) {
		if( unlockall ) {
			if( !ItemBought( item ) ) {
				return true;
			}
		}
		else if( ScriptMain.instance ) {
			string s = ScriptMain.instance.Get( ShopItemPrefix + (int)item );
			return s != null && s.Length > 0 && s == "1";
		}
		
		return false;
	}
	
	/// <summary>
	/// Writes "2" whatever the previous state, so a locked item also becomes bought. It then always
	/// reruns CheckLootHarveyQuest, even when ScriptMain.instance is absent and nothing was saved.
	/// </summary>
	public static void BuyItem( SHOP_ITEM item ) {
		if( ScriptMain.instance ) {
			ScriptMain.instance.Set ( ShopItemPrefix + (int)item, "2" );
		}
		ScriptShopItems.CheckLootHarveyQuest();
	}
	
	/// <summary>
	/// True only for exactly "2"; false when no ScriptMain.instance exists.
	/// </summary>
	public static bool ItemBought( SHOP_ITEM item ) {
		if( ScriptMain.instance ) {
			string s = ScriptMain.instance.Get( ShopItemPrefix + (int)item );
			return s != null && s.Length > 0 && s == "2";
		}
		return false;
	}

	/// <summary>
	/// There is no range check: TOTAL or any higher value indexes outside the table and throws.
	/// </summary>
	public static ShopItem GetItem( SHOP_ITEM item ) {
		return shopItems[ (int)item ];
	}

	/// <summary>
	/// Recounts from scratch on every call instead of tracking increments, so the result depends
	/// only on the current saved states.
	/// </summary>
	public static void CheckLootHarveyQuest() {
		int i;
		// Number of level-1 rows, which comes to 55 with the current table.
		int itemsMax = 0;
		int itemsBought = 0;

		for (i = 0; i < ((int)ScriptShopItems.SHOP_ITEM.TOTAL); i++) {
			if( shopItems[i].level == 1 ) {
				itemsMax += 1;
			}
		}

		// Only level-1 items count, so buying a level-2 or level-3 item such as
		// RECORD_FEYRE_CASTLE leaves itemsBought unchanged.
		for (i = 0; i < ((int)ScriptShopItems.SHOP_ITEM.TOTAL); i++) {
			if( shopItems[i].level == 1 ) {
				if( ItemBought((ScriptShopItems.SHOP_ITEM)i) ) {
					itemsBought += 1;
				}
			}
		}

		// The stat receives the absolute count, e.g. 12 after the twelfth level-1 purchase, not an
		// increment.
		ScriptAchievement.SetAchievementStat( ScriptAchievement.ACHIEVEMENT.SHOP_TILL_DROP, itemsBought );

		// This check passes on every call once all 55 level-1 items are bought, so each later
		// purchase repeats these three calls.
		if( itemsMax == itemsBought ) {
			ScriptQuestlog.CompleteQuest( ScriptQuestlog.QUESTOPTIONAL.FIND_MORE_LOOT_HARVEY );
			ScriptEvidence.SetEvidence( ScriptEvidence.EVIDENCE.HARVEY_FILKS );
			ScriptAchievement.SetAchievement( ScriptAchievement.ACHIEVEMENT.SHOP_TILL_DROP );
		}
	}

	/// <summary>
	/// Counts items whose state is exactly "1", or under unlockall every item not bought; bought
	/// items are never counted.
	/// </summary>
	public static int GetAvailableShopItems() {
		int i;
		int available = 0;
		
		for (i = 0; i < ((int)ScriptShopItems.SHOP_ITEM.TOTAL); i++) {
			if( ItemUnlocked( (ScriptShopItems.SHOP_ITEM)i ) ) {
				available += 1;
			}
		}
		
		return available;
	}

	/// <summary>
	/// Counts bought items in the RECORD category across all levels, at most 23 with the current
	/// table. Unlocked but unbought records do not count.
	/// </summary>
	public static int GetAvailableRecords() {
		int i;
		int available = 0;
		
		for (i = 0; i < ((int)ScriptShopItems.SHOP_ITEM.TOTAL); i++) {
			if( ScriptShopItems.GetItem( (ScriptShopItems.SHOP_ITEM)i ).category == SHOP_ITEM_CATEGORY.RECORD && ItemBought( (ScriptShopItems.SHOP_ITEM)i ) ) {
				available += 1;
			}
		}
		
		return available;
	}
}
