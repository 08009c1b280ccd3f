/*
 * Runs one in-game list window in three modes chosen from the current conversation: a shop that
 * sells items for treasure, and record and SID players that play music from items already bought.
 * Showing the window starts a coroutine that additively loads a scene matched to the screen
 * height, adopts its tagged asset root, wires up the list, labels and buttons, builds the item
 * list and enters the MAIN state; only after that does Update start polling input. Each frame
 * UpdateStateMain turns directional input into a selection, moves the selector sprite and the
 * scroll position, and routes confirm and back to buy, play or close. shopItemList, shopItemCount
 * and shopSelection are shared by every handler and must stay aligned with the rows of the scroll
 * list, which is why a purchase rebuilds the array and sometimes the whole list. Hiding drops the
 * state to NONE and destroys the loaded assets.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ScriptMenuShop : ScriptUIWindow
{
    /// <summary>
    /// INACTIVE is only matched by ButtonCancel, where it does nothing; MAIN is the one state that
    /// reads input, and NONE marks a window that is closed or not yet set up.
    /// </summary>
    public enum STATE
    {
        INACTIVE = 0,
        MAIN,
        NONE
    };

    /// <summary>
    /// Picked in ShowWindow from the conversation type; SHOP buys items, while both player types
    /// list only bought records or SID tracks, play them instead of buying, and hide the price,
    /// total and treasure icon.
    /// </summary>
    public enum SHOP_TYPE
    {
        SHOP = 0,
        RECORD_PLAYER,
        SID_PLAYER
    };

    /// <summary>
    /// Holds the state seen on the previous frame; UpdateState writes it only after handling input,
    /// and UpdateStateMain ignores input until it reads MAIN here, so the first frame in MAIN reads
    /// no input.
    /// </summary>
    private STATE lastState = STATE.NONE;
    private STATE currentState;
    private SHOP_TYPE shopType;
    /// <summary>
    /// Index into both shopItemList and the scroll list rows; it only points at an item while
    /// shopItemCount is above zero.
    /// </summary>
    private int shopSelection;
 
    private GameObject selectorShop;
    private GameObject shopListItem;
    private UIScrollList shopList;
    private SpriteText total;
    /// <summary>
    /// Local copy of the stored treasure count, read in LoadShopItems and lowered together with
    /// RemoveTreasure, so the price check and the total label stay current without reading the
    /// stored value again.
    /// </summary>
    private int totalTreasure;

    private UIListItem[] shopListItemsList;
    /// <summary>
    /// Item ids of the current rows in list order; only the first shopItemCount entries are valid,
    /// and SetupShopItems refills them from index 0.
    /// </summary>
    private ScriptShopItems.SHOP_ITEM[] shopItemList;
    private int shopItemCount;
    /// <summary>
    /// Set after a purchase so that the next directional input or list change re-highlights the row
    /// even if the index did not change; while it is set, BuySelectedItem refuses to buy, and
    /// HighlightButton clears it.
    /// </summary>
    private bool forceSelectionUpdate;

    /// <summary>
    /// False while LoadAssets is running; Update does nothing until it becomes true.
    /// </summary>
    private bool assetsLoaded;
    private GameObject shopAssets;

    protected override void Awake()
    {
        base.Awake();

        // Both arrays hold 66 entries, the same bound the loops in SetupShopItems run to, so
        // shopItemCount can never pass their length.
        shopItemList = new ScriptShopItems.SHOP_ITEM[66];
        shopListItemsList = new UIListItem[66];
    }

    private void Start()
    {
    }

    public override void ShowWindow(UIPanelManager panelManager)
    {
        //Check Conversation for shop type
        ScriptConversation.CONVERSATION_TYPE conversationType = ScriptMenuGame.instance.scriptConversation.GetConversationType();
        // Record and SID player conversations open the matching player mode; any other
        // conversation type opens the shop.
        switch(conversationType)
        {
        case ScriptConversation.CONVERSATION_TYPE.RECORD_PLAYER:
            shopType = SHOP_TYPE.RECORD_PLAYER;
            break;
        case ScriptConversation.CONVERSATION_TYPE.SID_PLAYER:
            shopType = SHOP_TYPE.SID_PLAYER;
            break;
        default:
            shopType = SHOP_TYPE.SHOP;
            break;
        }

        // Setup continues asynchronously; until LoadAssets finishes, assetsLoaded is false and no
        // input is read.
        StartCoroutine(LoadAssets());
    }

    public override void StopWindow()
    {
    }

    public override void HideWindow()
    {
        // Setting NONE is what stops UpdateState from calling UpdateStateMain after this, since
        // assetsLoaded stays true once UnloadAssets has destroyed the list and selector.
        ChangeState(STATE.NONE);
        UnloadAssets();
    }

    void Update()
    {
        if(assetsLoaded)
            UpdateState();
    }

    private void HighlightButton()
    {
        // With an empty list there is no selected row to attach the selector to, and no item to
        // describe.
        if(shopItemCount == 0)
            return;

        switch(currentState)
        {
        case STATE.MAIN:
            // Clearing the flag here re-enables buying; the selector is then made a child of the
            // selected row and placed at its position, so it moves with that row while the list
            // scrolls.
            forceSelectionUpdate = false;
            UpdateStatusText();            
            //selectorShop
            selectorShop.transform.parent = ((Component)shopList.SelectedItem).transform;
            selectorShop.transform.position = ((Component)shopList.SelectedItem).transform.position;
            selectorShop.SetActiveRecursively(true);
            break;
        }
    }

    /// <summary>
    /// Buys the selected row: checks the price against totalTreasure, then spends, removes the row,
    /// records the purchase, applies the category's effects, rebuilds shopItemList and reselects a
    /// row.
    /// </summary>
    private void BuySelectedItem()
    {
        // Buying is blocked after a purchase until HighlightButton has run for the new selection,
        // and whenever the list has no rows.
        if(forceSelectionUpdate || shopItemCount == 0)
            return;

        // Looked up before anything changes; shopItemList is not rebuilt until SetupShopItems
        // further down, so BuyItem and the category switch still read the bought item's id at
        // shopSelection.
        ScriptShopItems.ShopItem shopItem = ScriptShopItems.GetItem(shopItemList[shopSelection]);
        int itemPrice = shopItem.price;

        if(totalTreasure < itemPrice)
        {
            //Harvey can't afford this
            int selection = UnityEngine.Random.Range(1, 6);
            // Random.Range with int bounds excludes the upper bound, so selection is 1 to 5 and
            // the key ends in 01 to 05; for example 3 gives harvey_shop_short_03.
            ScriptMenuGame.instance.RunConversationLine("harvey_shop_short_0"+selection);
        }
        else
        {
            bool forceRefresh = false;

            //BUY
            //Reduce Treasure count
            ScriptMenuGame.instance.RemoveTreasure(itemPrice);
            // Kept in step with the stored count so that later price checks in this session see
            // the reduced total.
            totalTreasure -= itemPrice;

            //change status
            //hide category
            selectorShop.transform.parent = ((Component)this).transform.parent;
            selectorShop.SetActiveRecursively(false);

            //delete item
            shopList.RemoveItem(shopSelection, true);

            //set as bought in db
            ScriptShopItems.BuyItem(shopItemList[shopSelection]);

            //Check for specific item category changes
            switch(shopItem.category)
            {
            case ScriptShopItems.SHOP_ITEM_CATEGORY.COMIC:
                //NOTE: the numbers are comic enums, null checks happen in scriptcomic
                ScriptComic.SetComic((ScriptComic.COMIC)shopItem.subCategory1, shopItem.subCategory2);
                break;
            // The numeric checks below compare subCategory1 against furniture values; the branches
            // for 11, 10, 12 and 13 set forceRefresh because what those purchases buy or unlock
            // changes which rows the list should show.
            case ScriptShopItems.SHOP_ITEM_CATEGORY.FURNITURE:
                //NOTE: the numbers are furniture enums, null checks happen in scriptfurniture
                ScriptFurniture.AddFurniture((ScriptFurniture.FURNITURE)shopItem.subCategory1);
                // Buying this one also buys and grants the first art page and unlocks pages 2 to
                // 20, with pages 21 to 25 only when ReleaseNumber is at least 1, the same gate
                // UpdateUnlocks uses.
                if(shopItem.subCategory1 == 11) // ART Class
                {
                    //Buy Skill Items
                    ScriptShopItems.BuyItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_01);
                    ScriptArtPage.AddArtPage(ScriptArtPage.ART_PAGE.ART_PAGE_01);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_02);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_03);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_04);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_05);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_06);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_07);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_08);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_09);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_10);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_11);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_12);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_13);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_14);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_15);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_16);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_17);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_18);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_19);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_20);

                    if((int)ScriptMain.ReleaseNumber() >= 1)
                    {
                        ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_21);
                        ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_22);
                        ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_23);
                        ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_24);
                        ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_25);
                    }

                    forceRefresh = true;
                }
                else if(shopItem.subCategory1 == 10) // ART CD
                {
                    //Buy Skill Items
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_BOOK);
                    ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.COMPUTER);

                    forceRefresh = true;
                }
                else if(shopItem.subCategory1 == 12) // Art Book
                {
                    forceRefresh = true;
                }
                else if(shopItem.subCategory1 == 13)
				{
					ScriptShopItems.BuyItem(ScriptShopItems.SHOP_ITEM.RECORD_APARTMENT);
					forceRefresh = true;
				}
                else if(shopItem.subCategory1 == 8 && ScriptQuestlog.QuestActive( ScriptQuestlog.QUESTMAIN.BUY_WARDROBE_PAWN_SHOP))
                {
                    // Reached only for subCategory1 8 while that quest is active, so the quest
                    // advances once, and later purchases with the same value only add the
                    // furniture.
                    ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.BUY_WARDROBE_PAWN_SHOP);
                    ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.LOOK_IN_WARDROBE);
                }
                break;
            case ScriptShopItems.SHOP_ITEM_CATEGORY.INVENTORY:
                //NOTE: the numbers are inventory enums, null checks happen in scriptinventory
                ScriptInventory.AddInventory((ScriptInventory.INVENTORY)shopItem.subCategory1);                
                // Value 39 also sets an achievement and asks the game manager to recheck the story
                // achievement.
                if(shopItem.subCategory1 == 39)
                {
                    ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.ESSENTIAL_UPGRADE);
                    ManagerGame.instance.UpdateWholeStoryAchievement(false);
                }
                break;
            case ScriptShopItems.SHOP_ITEM_CATEGORY.RECORD:
                //NOTE: the numbers are record enums, null checks happen in scriptrecord
                ScriptRecord.AddRecord((ScriptRecord.RECORD)shopItem.subCategory1);
                break;
            case ScriptShopItems.SHOP_ITEM_CATEGORY.SID:
                //NOTE: the numbers are sid enums, null checks happen in scriptsid
                ScriptSid.AddSid((ScriptSid.SID)shopItem.subCategory1);
                break;
            case ScriptShopItems.SHOP_ITEM_CATEGORY.TREASURE_MAP:
                //NOTE: the numbers are treasure map enums, null checks happen in scripttreasuremap
                ScriptTreasureMap.AddTreasureMap((ScriptTreasureMap.TREASURE_MAP)shopItem.subCategory1);
                break;
            case ScriptShopItems.SHOP_ITEM_CATEGORY.ART_PAGE:
                //NOTE: the numbers are art page enums, null checks happen in scriptartpage
                ScriptArtPage.AddArtPage((ScriptArtPage.ART_PAGE)shopItem.subCategory1);
                break;
            default:
                break;
            }

            //Say "Thanks"
            ScriptMenuGame.instance.RunConversationLine("buy_harvey_"+shopItem.name);

            //Update unlocks
            SetupShopItems();

            //Reload list if need be
            if(forceRefresh)
            {
                // Rebuilds every row from the refreshed shopItemList and returns the selection to
                // the top; without a refresh the list keeps its remaining rows with only the
                // bought one gone.
                shopList.ClearList(true);
                LoadShopItems();
                shopSelection = 0;
            }

            //Force the shop list to reset on next loop
            forceSelectionUpdate = true;
            // Reselects the row now at shopSelection; for example after buying row 2 of 5, the
            // former row 3 moves to index 2, and SetupShopItems has already stepped the index back
            // if it pointed past the end.
            shopList.SetSelectedItem(shopSelection);

            // total is only assigned in SHOP mode, which is also the only mode that reaches
            // BuySelectedItem.
            total.Text = ""+totalTreasure;

			ScriptMain.instance.managerAudio.PlaySFX("sfx_shop_purchase");
        }
    }

    /// <summary>
    /// Used by both player modes: record and SID items switch the music to the track named by their
    /// subCategory1, and every item also runs its play conversation line.
    /// </summary>
    private void PlaySelectedItem()
    {
        if(shopItemCount == 0)
            return;

        ScriptShopItems.ShopItem shopItem = ScriptShopItems.GetItem(shopItemList[shopSelection]);

        switch(shopItem.category)
        {
        case ScriptShopItems.SHOP_ITEM_CATEGORY.RECORD:
            ScriptRecord.RECORD record = (ScriptRecord.RECORD)shopItem.subCategory1;
            ScriptMain.instance.managerAudio.SwitchMusic(ScriptRecord.GetMusicName(record));
            break;
        case ScriptShopItems.SHOP_ITEM_CATEGORY.SID:
            ScriptSid.SID sid = (ScriptSid.SID)shopItem.subCategory1;
            ScriptMain.instance.managerAudio.SwitchMusic(ScriptSid.GetMusicName(sid));
            break;
        default:
            break;
        }

        ScriptMenuGame.instance.RunConversationLine("conv_03_03_play_"+shopItem.name);
    }

    /// <summary>
    /// Reached from UpdateStateMain; outside MAIN it does nothing, and in MAIN the mode decides
    /// between buying and playing.
    /// </summary>
    public void ButtonConfirm()
    {
        switch(currentState)
        {
        case STATE.MAIN:
            //Buy item if SHOP, else play
            switch(shopType)
            {
            case SHOP_TYPE.SHOP:
                BuySelectedItem();
                break;
            case SHOP_TYPE.RECORD_PLAYER:
            case SHOP_TYPE.SID_PLAYER:
                PlaySelectedItem();
                break;
            }
            break;
        }
    }

    /// <summary>
    /// Dropping to NONE first stops input handling before the menu for this mode is asked to close;
    /// in INACTIVE or NONE nothing happens.
    /// </summary>
    public void ButtonCancel()
    {
        switch(currentState)
        {
        case STATE.MAIN:
            ChangeState(STATE.NONE);
            
            switch(shopType)
            {
            case SHOP_TYPE.SHOP:
                ScriptMenuGame.instance.HideShop();
                break;
            case SHOP_TYPE.RECORD_PLAYER:
                ScriptMenuGame.instance.HideRecordPlayer();
                break;
            case SHOP_TYPE.SID_PLAYER:
                ScriptMenuGame.instance.HideSidPlayer();
                break;
            }
            break;
        case STATE.INACTIVE:
            break;
        }
    }

    // Update Text
    private void UpdateStatusText()
    {
        // Shows a conversation line keyed by the selected item's name, prefixed with harvey_ in
        // the shop and conv_03_03_play_ in the player modes.
        if(shopItemCount == 0)
            return;

        switch(currentState)
        {
            case STATE.MAIN:
                switch(shopType)
                {
                case SHOP_TYPE.SHOP:
                    ScriptMenuGame.instance.RunConversationLine("harvey_"+ScriptShopItems.GetItem(shopItemList[shopSelection]).name);
                    break;
                case SHOP_TYPE.RECORD_PLAYER:
                case SHOP_TYPE.SID_PLAYER:
                    ScriptMenuGame.instance.RunConversationLine("conv_03_03_play_"+ScriptShopItems.GetItem(shopItemList[shopSelection]).name);
                    break;
                }
                break;
        }
    }

    // Input
    private void UpdateState()
    {
        // Snapshot of the state before handling; a handler may change currentState, for example
        // ButtonCancel sets NONE, but the field still records what was current when this frame
        // began.
        STATE lastState = currentState;

        switch(currentState)
        {
            case STATE.MAIN:
                UpdateStateMain();
                break;
        }

        this.lastState = lastState;
    }

    private void ChangeState(STATE newState)
    {
        currentState = newState;
    }

    public override int GetCurrentState()
    {
        return (int)currentState;
    }

    private void UpdateStateMain()
    {
        // This returns on the first frame in MAIN, because UpdateState writes lastState only after
        // this method has run.
        if(lastState != STATE.MAIN)
            return;

        InputGame.SELECTION selection = ScriptMain.instance.inputGame.GetSelection();
        int selectionIndex = ScriptMain.instance.inputGame.GetSelection(selection, shopSelection, shopItemCount, 1, false);
        bool backPressed = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK, true);
        bool confirmPressed = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true) || ScriptMain.instance.inputGame.GetAction1();

        // The row is reselected when the computed index differs from shopSelection, or when any
        // direction is pressed while a post-purchase refresh is pending, even if the index is
        // unchanged.
        if( (shopItemCount > 0 && shopSelection != selectionIndex) || (selection != InputGame.SELECTION.NONE && forceSelectionUpdate) )
        {
            // Any change not made with UP plays the down sound, including one forced after a
            // purchase.
            if(selection == InputGame.SELECTION.UP)
            {
                ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_up");
            }
            else
            {
                ScriptMain.instance.managerAudio.PlayAudio("sfx_select_item_down");
            }

            shopSelection = selectionIndex;

            //Force the shop list to update
            shopList.SetSelectedItem(shopSelection);
            // Scroll position is a 0..1 fraction of the list, e.g. selection 3 of 7 items scrolls
            // to 3/6 = 0.5. With one item or none the list scrolls to the top.
            shopList.ScrollListTo(shopItemCount > 1 ? (float)shopSelection/(float)(shopItemCount-1) : 0f);

            // Moves the selector, clears forceSelectionUpdate and shows the line for the new row.
            HighlightButton();
        }

        // Back and confirm are both checked in the same frame; back runs first and sets NONE, so a
        // confirm in that frame reaches ButtonConfirm but is ignored because the state is no
        // longer MAIN.
        if(backPressed)
        {
            ButtonCancel();
        }

        if(confirmPressed)
        {
            ButtonConfirm();
        }
    }

    /// <summary>
    /// Static, so it works only from stored progress: it unlocks items through ScriptShopItems
    /// based on stored flags, map progress, the release number and what has been bought.
    /// </summary>
    public static void UpdateUnlocks()
    {
        // Read before any unlocks, so the record section below runs only if the record player was
        // already bought when this call began; unlocking it in the starter set does not by itself
        // open the records.
        bool boughtRecordPlayer = ScriptShopItems.ItemBought(ScriptShopItems.SHOP_ITEM.RECORD_PLAYER);
        bool boughtArtBook = ScriptShopItems.ItemBought(ScriptShopItems.SHOP_ITEM.ART_BOOK);
        
        string furnitureUnlock = ScriptMain.instance.Get("FirstShopUpdate");
        // The starter furniture is unlocked once: a missing, empty or "0" flag triggers it, and
        // the flag is then set to "1" so later calls skip this block.
        if(furnitureUnlock == null || furnitureUnlock.Length <= 0 || furnitureUnlock == "0")
        {
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RUG);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.SINK_AND_MIRROR);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.KITCHEN_SINK);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.FRIDGE);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.STOVE);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.DINING_TABLE);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.SIDE_TABLE);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.WARDROBE);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.LAUNDRY_BASKET);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.DESK);
			ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_PLAYER);

            ScriptMain.instance.Set("FirstShopUpdate", "1");
        }
		
		//Check for record unlocks
        if(boughtRecordPlayer)
        {
            if(InfoMapButton.MapLevelUnlocked("Museum"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_BREAK_IN);
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_BUSTED);
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_BOSS_THEME);
            }

            if(InfoMapButton.MapLevelUnlocked("CityHub"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_CITY_SQUARE);
            }

            string roomVisited = ScriptMain.instance.Get("RoomVisited_2_1");
            // Only a room flag stored as exactly "1" unlocks the track; a missing or other value
            // leaves it locked.
            if(roomVisited != null && roomVisited.Length > 0 && roomVisited == "1")
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_APARTMENT);
            }

            if(InfoMapButton.MapLevelUnlocked("CityStreets"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_CITY_STREETS);
            }

            if(InfoMapButton.MapLevelUnlocked("Junkyard"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_JUNKYARD);
            }

            if(InfoMapButton.MapLevelUnlocked("CityHall"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_CITY_HALL);
            }

            if(InfoMapButton.MapLevelUnlocked("Archives"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_MUSEUM_ARCHIVES);
            }

            if(InfoMapButton.MapLevelUnlocked("Library"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_LIBRARY);
            }

            // This one checks a single map node rather than a whole level.
            if(InfoMapButton.MapNodeUnlocked("LibraryB"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_RESTRICTED_SECTION);
            }

            if(InfoMapButton.MapLevelUnlocked("Flashback"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_FEYRE_CASTLE);
            }
 
            if(InfoMapButton.MapLevelUnlocked("Mansion"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_CONNELS_MANSION);
            }

            if(InfoMapButton.MapLevelUnlocked("Treasury"))
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_TREASURY);
            }

            roomVisited = ScriptMain.instance.Get("RoomVisited_12_9");
            if(roomVisited != null && roomVisited.Length > 0 && roomVisited == "1")
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_MUZAK);
            }

            // #High Quality Time Block
            if(ScriptMain.instance.Get("PostGame") == "1")
            {
                //Alternate museum and museum battle
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_ALTERNATE_MUSEUM);
                // These alternate tracks also need the PostGame flag to be exactly "1".
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_ALTERNATE_BOSS_BATTLE);
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_ALTERNATE_CITY_HALL);
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_ALTERNATE_CASTLE);
            }
            // #End High Quality Time Block

            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_PAUSE_MENU);
            // These tracks unlock whenever the record player is owned, with no progress check.
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_MAP);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_TITLE_THEME);
            ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.RECORD_PAWN_SHOP);
        }

		// A ReleaseNumber of at least 1 adds two more items, and art pages 21 to 25 once the art
		// book is owned.
		if((int)ScriptMain.ReleaseNumber() >= 1)
		{
			ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.BEBOT);
			ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.BEAN);

            if(boughtArtBook)
            {
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_21);
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_22);
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_23);
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_24);
                ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.ART_PAGE_25);
            }
		}
    }

    /// <summary>
    /// Refreshes unlocks, then rebuilds shopItemList from index 0 by scanning ids 0 to 65 in order,
    /// so rows always appear in id order.
    /// </summary>
    private void SetupShopItems()
    {
        shopItemCount = 0;

        //Update Unlocks
        UpdateUnlocks();

        switch(shopType)
        {
        case SHOP_TYPE.SHOP:
            // The shop lists each id for which ItemUnlocked is true; the two player modes list
            // only bought ids of their own category.
            for(int i = 0; i < 66; ++i)
            {
                if(ScriptShopItems.ItemUnlocked((ScriptShopItems.SHOP_ITEM)i))
                {
                    shopItemList[shopItemCount] = (ScriptShopItems.SHOP_ITEM)i;
                    ++shopItemCount;
                }
            }
            break;
        case SHOP_TYPE.RECORD_PLAYER:
            for(int i = 0; i < 66; ++i)
            {
                if(ScriptShopItems.GetItem((ScriptShopItems.SHOP_ITEM)i).category == ScriptShopItems.SHOP_ITEM_CATEGORY.RECORD && ScriptShopItems.ItemBought((ScriptShopItems.SHOP_ITEM)i))
                {
                    shopItemList[shopItemCount] = (ScriptShopItems.SHOP_ITEM)i;
                    ++shopItemCount;
                }
            }
            break;
        case SHOP_TYPE.SID_PLAYER:
            for(int i = 0; i < 66; ++i)
            {
                if(ScriptShopItems.GetItem((ScriptShopItems.SHOP_ITEM)i).category == ScriptShopItems.SHOP_ITEM_CATEGORY.SID && ScriptShopItems.ItemBought((ScriptShopItems.SHOP_ITEM)i))
                {
                    shopItemList[shopItemCount] = (ScriptShopItems.SHOP_ITEM)i;
                    ++shopItemCount;
                }
            }
            break;
        }

        //Safety
		if(shopSelection >= shopItemCount)
		{
			// Keeps the index in range after a row disappears: buying the last of 5 rows (index 4)
			// leaves 4 items, so it steps back to 3. It steps back by one only, and with no items
			// it stays at 0.
			shopSelection = Math.Max(0, shopSelection - 1);			
		}
    }

    // listbox update
    public void ShopListSelected(IUIObject obj)
    {
		// Registered as the list's value-changed delegate in LoadShopItems; it reacts to a new row
		// index, or to any change while a purchase refresh is pending, and with an empty list does
		// nothing.
		if(shopSelection != shopList.SelectedItem.Index || forceSelectionUpdate)
		{
			//Valid selection
			if(shopItemCount > 0)
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");

				// Taking the index from the list itself keeps clicks and directional input sharing
				// the same shopSelection.
				shopSelection = shopList.SelectedItem.Index;
				HighlightButton();
			}
		}
    }

    /// <summary>
    /// Clones the ShopListItem template once for each entry in shopItemList, fills in its name,
    /// price and icon, inserts it at the same index, then reads the stored treasure total.
    /// </summary>
    private void LoadShopItems()
    {
        // The template is active while it is cloned so the copies start active, and is deactivated
        // again at the end so the template itself stays hidden.
        shopListItem.SetActiveRecursively(true);

        if(shopList)
            shopList.SetValueChangedDelegate(new EZValueChangedDelegate(ShopListSelected));

        for(int i = 0; i < shopItemCount; ++i)
        {
            ScriptShopItems.ShopItem trueItem = ScriptShopItems.GetItem(shopItemList[i]);

            GameObject newItem = (GameObject)Instantiate(shopListItem);

            Transform listNameT = newItem.transform.FindChild("TextUIDescription");
            Transform listPriceT = newItem.transform.FindChild("TextUIPrice");
            Transform listTypeT = newItem.transform.FindChild("SpriteShop");

            SpriteText listName = null;
            SpriteText listPrice = null;
            PackedSprite listType = null;

            if(listNameT != null)
            {
                listName = (SpriteText)listNameT.GetComponent(typeof(SpriteText));
            }

            if(listPriceT != null)
            {
                // Player modes drop the price text and the row's treasure icon sprite, since
                // nothing is bought in them.
                if(shopType != SHOP_TYPE.SHOP)
                {
                    GameObject.Destroy(listPriceT.gameObject);
                }
                else
                {
                    listPrice = (SpriteText)listPriceT.GetComponent(typeof(SpriteText));
                }
            }

            if(shopType != SHOP_TYPE.SHOP)
            {
                Transform treasureT = newItem.transform.FindChild("SpriteIconTreasure");
                if(treasureT)
                {
                    PackedSprite treasure = (PackedSprite)treasureT.GetComponent(typeof(PackedSprite));
                    if(treasure)
                        GameObject.Destroy(treasure);
                }
            }

            if(listTypeT != null)
            {
                listType = (PackedSprite)listTypeT.GetComponent(typeof(PackedSprite));
            }

            if(listName != null)
            {
                // Item names are string keys resolved through GetString; the same name also forms
                // the suffix of the conversation keys.
                listName.Text = ScriptMain.instance.GetString(trueItem.name);
            }

            if(listPrice != null)
            {
                listPrice.Text = ""+trueItem.price;
            }

            if(listType != null)
            {   
                // The icon starts the Shop animation at the frame equal to the category's numeric
                // value and is paused there, giving one fixed icon per category.
                listType.PlayAnim("Shop", (int)trueItem.category);
                listType.PauseAnim();
            }

            // shopListItemsList and the scroll list receive the same UIListItem at index i, so row
            // i lines up with shopItemList[i].
            shopListItemsList[i] = ((UIListItem)newItem.GetComponent(typeof(UIListItem)));
            shopList.InsertItem(((UIListItem)newItem.GetComponent(typeof(UIListItem))),i);
        }
        
        if(total != null)
        {
            // A missing or empty TreasureCount is shown and used as 0.
            string treasure = ScriptMain.instance.Get("TreasureCount");
            if(treasure == null || treasure.Length <= 0)
            {
                total.Text = "0";
                totalTreasure = 0;
            }
            else
            {
                total.Text = treasure;
                // int.Parse throws on text that is not a number or is outside the int range.
                totalTreasure = int.Parse(treasure);
            }
        }

        shopListItem.SetActiveRecursively(false);
    }

    private IEnumerator LoadAssets()
    {
        // Picks the Shop scene variant for the screen height: 320 gives Shop_1, 640 Shop_3, 1536
        // Shop_5, and any other height, for example 768, gives Shop_4.
        string resolutionString = "_4";
        assetsLoaded = false;
        if(UIManager.SCREEN_HEIGHT == 320)
        {
            resolutionString = "_1";
        }
        else if(UIManager.SCREEN_HEIGHT == 640)
        {
            resolutionString = "_3";
        }
        else if(UIManager.SCREEN_HEIGHT == 1536)
        {
            resolutionString = "_5";
        }

        AsyncOperation async = Application.LoadLevelAdditiveAsync("Shop"+resolutionString);

        // Yielding the AsyncOperation resumes this coroutine only once the additive load has
        // completed, so the lookup below can find the new objects.
        yield return async;

        GameObject[] assetManagersUI = GameObject.FindGameObjectsWithTag("AssetManagerUI");

        shopAssets = null;
        // The first object tagged AssetManagerUI and named Shop becomes the asset root; if none is
        // found, SetupScreen returns early and the state never becomes MAIN.
        foreach(GameObject assetManager in assetManagersUI)
        {
            if(assetManager.name == "Shop")
            {
                shopAssets = assetManager;
                break;
            }
        }

        if(shopAssets)
        {
            // Reparented next to this window and placed at its position, except that player modes
            // move it to x = 3.
            shopAssets.transform.parent = ((Component)this).transform.parent;
            Vector3 shopPos = ((Component)this).transform.position;
            if(shopType != SHOP_TYPE.SHOP)
            {
                //move asset manager out
                shopPos.x = 3.0f;
            }
            shopAssets.transform.position = shopPos;

            ScriptMenuGame.instance.AssignCameraRecursive(shopAssets.transform);
        }

        SetupScreen();

        // Set last, so Update only starts calling UpdateState once the screen is built and the
        // state is MAIN.
        assetsLoaded = true;
    }

    private void UnloadAssets()
    {
        if(shopAssets)
        {
            // Destroyed at once rather than at the end of the frame, then unused assets are
            // released; clearing the reference makes a second call do nothing.
            GameObject.DestroyImmediate(shopAssets);
            Resources.UnloadUnusedAssets();
            shopAssets = null;
        }
    }

    // Load Screen Setup
    private void SetupScreen()
    {
        if(shopAssets == null)
            return;

        // References
        Transform listItem = shopAssets.transform.FindChild("ShopListItem");
        Transform shopListT = shopAssets.transform.FindChild("ShopList");
        Transform selectorShopT = shopAssets.transform.FindChild("SpriteIconSelectorShop");
        Transform totalT = shopAssets.transform.FindChild("Text_Total");
        Transform backButtonT = shopAssets.transform.FindChild("BackButton");
        Transform buyButtonT = shopAssets.transform.FindChild("BuyButton");
        Transform playStringT = shopAssets.transform.Find("TextUIString_Buy");
        Transform cameraUIT = shopAssets.transform.Find("UICamera");
        Transform iconTreasure = shopAssets.transform.Find("SpriteIconTreasure");
        
        if(listItem != null)
        {
            shopListItem = ((Component)listItem).gameObject;
        }

        if(shopListT != null)
        {
             shopList = (UIScrollList)((Component)(shopListT)).GetComponent(typeof(UIScrollList));
        }

        if(selectorShopT != null)
        {
            selectorShop = ((Component)selectorShopT).gameObject;
        }

        if(totalT != null)
        {
            // Only the shop keeps the treasure total; player modes destroy the label and leave
            // total unset.
            if(shopType == SHOP_TYPE.SHOP)
            {
                total = (SpriteText)((Component)totalT).gameObject.GetComponent(typeof(SpriteText));
            }
            else
            {
                GameObject.Destroy(((Component)totalT).gameObject);
            }
        }

		if(backButtonT != null)
		{
			UIButton um = (UIButton)(((Component)(backButtonT)).GetComponent(typeof(UIButton)));
			// Both buttons invoke their method on this window; which method they call is
			// configured on the button.
			um.scriptWithMethodToInvoke = this;
		}		

        if(buyButtonT != null)
        {
            UIButton um = (UIButton)(((Component)(buyButtonT)).GetComponent(typeof(UIButton)));
            um.scriptWithMethodToInvoke = this;
        }

        if(playStringT != null)
        {
            SpriteTextExt st = (SpriteTextExt)playStringT.GetComponent(typeof(SpriteTextExt));
            if(st != null && shopType != SHOP_TYPE.SHOP)
            {
                // In player modes the action label is switched to the play_track text.
                st.Text = "play_track";
            }
        }

        if(cameraUIT)
        {
            // The loaded scene's own UI camera object is destroyed.
            GameObject.Destroy(((Component)cameraUIT).gameObject);
        }

        if(iconTreasure && shopType != SHOP_TYPE.SHOP)
        {
            PackedSprite PSTreasure = (PackedSprite)iconTreasure.GetComponent(typeof(PackedSprite));
            if(PSTreasure)
            {
                PSTreasure.Hide(true);
            }
        }

        // SetupShopItems must run before LoadShopItems, which builds one row for each entry it
        // collected.
        SetupShopItems();
        LoadShopItems();

        // The selection starts at the top each time the window opens, discarding any index left
        // from an earlier visit.
        shopSelection = 0;

        ChangeState(STATE.MAIN);

        // With no rows, nothing is selected or highlighted.
        if(shopItemCount > 0)
        {
            shopList.SetSelectedItem(shopSelection);
            HighlightButton();
        }
    }
}
