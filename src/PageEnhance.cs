/*
 * Drives the member-card enhancement screen. It loads player data and then the player's card list
 * from the API, and chains those callbacks into SortCard and OnLoadMemberCardList, which rebuild
 * the UI data each time. The target card comes back from the select-member popup through shared
 * client data. The material card is picked from copies of the same member, and chance and price
 * are worked out from the two cards' enhance values. Confirming sends an enhance action and passes
 * both cards and the result to PageEnhanceAnim through client-data keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static DataAPI;
using DataStruct;
using UnityEngine;
using UnityEngine.UI;
public class PageEnhance : PageBase
{
    private UIPageEnhancement uiPageEnhancement;
    public UIPageEnhancement.Data dataUI;
    /// <summary>
    /// Latest card list from the API; SortCard reorders its listData in place, and the candidate
    /// list is rebuilt in that order.
    /// </summary>
    PlayerDataListMemberCard playerMemberCardLists;
    /// <summary>
    /// Card being enhanced; an empty id means no target has been chosen yet, which switches the
    /// page to its no-card display.
    /// </summary>
    DataPlayerMemberCard dataPlayerCardMember;
    /// <summary>
    /// Copy of the target raised one enhance level, used for the next-enhance and next-power values
    /// and the first price.
    /// </summary>
    public DataPlayerMemberCard dataPlayerCardMember2;    
    /// <summary>
    /// Material card to be used up; it is reset to a fresh instance whenever the list is rebuilt or
    /// the choice is cleared.
    /// </summary>
    DataPlayerMemberCard selectedCard; 
    PlayerDataPlayer playerData;
    /// <summary>
    /// Current sort choice, saved under "indexSortListCard" so it survives reopening the page.
    /// </summary>
    int indexSortListCard;
    /// <summary>
    /// Two-language message shown in the message box when the player's coins are below the enhance
    /// price.
    /// </summary>
    DataLanguage langWarning = new DataLanguage
    {
        en = "Not enough money to enhance the character's power.",
        th = "เงินไม่เพียงพอสำหรับการเสริมค่าพลังตัวละคร",
    };

    public override void Init()
    {
        base.Init();
        // The UI component must sit on the same object as uiBase; every screen redraw goes through
        // its Init.
        uiPageEnhancement = uiBase.GetComponent<UIPageEnhancement>();
        dataUI = new UIPageEnhancement.Data();
        playerMemberCardLists = new PlayerDataListMemberCard();
        dataPlayerCardMember = new DataPlayerMemberCard();
        dataPlayerCardMember2 = new DataPlayerMemberCard();
        playerData = new PlayerDataPlayer();
        // Reads the saved sort index and falls back to 0, which SortCard treats as no sorting.
        indexSortListCard = Bank.ClientData.GetData<int>("indexSortListCard", 0, true);
        RefreshAPI();
    }

    public void RefreshAPI()
    {
        AssetLoading.LoadingDefault("Load data player...");
        selectedCard = new DataPlayerMemberCard();
        // Starts the two-step load: player data first, then the card list from its callback. The
        // loading overlay stays open until OnLoadMemberCardList closes it.
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail<PlayerDataPlayer>);
    }

    public void HandleLoadPlayerData(PlayerDataPlayer _playerData)
    {
        playerData = _playerData;
        // Requested only after playerData is set, so coins and the card limit are available when
        // the list is processed.
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListMemberCard>("test_player_member_cards/API_Player_DataList_MemberCard", "p1", HandleLoadPLayerMemberCardLists, HandleFail<PlayerDataListMemberCard>);
    }

    public void HandleLoadPLayerMemberCardLists(PlayerDataListMemberCard _playerMemberCardLists)
    {
        playerMemberCardLists = _playerMemberCardLists;
        // After a reload, swaps the stored target for the matching instance in the fresh list so
        // its values come from the server. If no card matches, the old object stays.
        if (!string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
        {
            foreach (DataPlayerMemberCard card in playerMemberCardLists.listData)
            {
                if (card.idPlayerMemberCard == dataPlayerCardMember.idPlayerMemberCard)
                {
                    dataPlayerCardMember = card;
                    break;
                }
            }
        }
        // Sorting always ends in OnLoadMemberCardList, which builds the UI and opens the page.
        SortCard(indexSortListCard);
    }

    public void OnLoadMemberCardList()
    {
        selectedCard = new DataPlayerMemberCard();

        // With an empty card list dataUI is not rebuilt, so the earlier data is shown again.
        if(playerMemberCardLists.listData.Count > 0)
        {
            // The price uses the preview's enhance, which is already one above the target's, times
            // rarity index plus one, times coinEnhance. For example, target enhance 2 with rarity
            // index 1 gives 3 × 2 × coinEnhance. Chance starts at 0 until a material is picked.
            dataUI = new UIPageEnhancement.Data
            {
                _beforeEnhance = dataPlayerCardMember.enhance,
                _nextEnhance = dataPlayerCardMember2.enhance,
                _beforePower = dataPlayerCardMember.GetLevelSkill,
                _nextPower = dataPlayerCardMember2.GetLevelSkill,
                _price = (dataPlayerCardMember2.enhance * (dataPlayerCardMember.dataMemberCard.GetIndexRarity + 1)) * constantValue.coinEnhance,
                _chance = 0,                
                dataCardSelect = new UICardMember.Data
                {
                    IdCard = dataPlayerCardMember.idPlayerMemberCard,
                    LevelCard = dataPlayerCardMember.level,
                    RareRityCard = dataPlayerCardMember.dataMemberCard.GetIndexRarity,
                    EnchanceCard = dataPlayerCardMember.enhance,
                    StarCard = dataPlayerCardMember.star,
                    ColorCard = dataPlayerCardMember.dataMemberCard.indexTypeColor,
                    isLock = dataPlayerCardMember.isLock,
                    isTeam = dataPlayerCardMember.isTeam
                },
                dataPopUpSelectMember = new UIPopUpSelectMember.Data
                {                    
                    indexCountCard = playerMemberCardLists.listData.Count,
                    indexMaxCard = playerData.data.limitCard
                }
            };

            // Thumbnails load only for a real target; the texture arrives later through the card's
            // image handler.
            if (!string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
            {
                Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", dataPlayerCardMember.dataMemberCard.loadNameThumbnail, dataUI.dataCardSelect.ImgCharCard.HandleTexture2D, HandleFail);
            }  
            // Ids 0 to 8 match the IndexSortCard values that SortCard casts back from the chosen
            // index.
            dataUI.dataPopUpSelectMember.listDataSort = new List<UIPopUpSelectMember.DataSort>
            {
                new UIPopUpSelectMember.DataSort { Id = 0, Name = PopupSelectMember.IndexSortCard.None.ToString()},
                new UIPopUpSelectMember.DataSort { Id = 1, Name = PopupSelectMember.IndexSortCard.Name.ToString()},
                new UIPopUpSelectMember.DataSort { Id = 2, Name = PopupSelectMember.IndexSortCard.Level.ToString()},
                new UIPopUpSelectMember.DataSort { Id = 3, Name = PopupSelectMember.IndexSortCard.Rarity.ToString()},
                new UIPopUpSelectMember.DataSort { Id = 4, Name = PopupSelectMember.IndexSortCard.Star.ToString()},
                new UIPopUpSelectMember.DataSort { Id = 5, Name = PopupSelectMember.IndexSortCard.Enhance.ToString()},
                new UIPopUpSelectMember.DataSort { Id = 6, Name = PopupSelectMember.IndexSortCard.Color.ToString()},
                new UIPopUpSelectMember.DataSort { Id = 7, Name = PopupSelectMember.IndexSortCard.Power.ToString()},
                new UIPopUpSelectMember.DataSort { Id = 8, Name = PopupSelectMember.IndexSortCard.Mental.ToString()},
            };

            // Candidates are the other copies of the same base member (same idMemberCard),
            // excluding the target itself, listed in the current sort order.
            foreach (DataPlayerMemberCard card in playerMemberCardLists.listData)
            {
                if (card.dataMemberCard.idMemberCard == dataPlayerCardMember.dataMemberCard.idMemberCard && card.idPlayerMemberCard != dataPlayerCardMember.idPlayerMemberCard)
                {
                    UICardMember.Data data = new UICardMember.Data
                    {
                        IdCard = card.idPlayerMemberCard,
                        LevelCard = card.level,
                        RareRityCard = card.dataMemberCard.GetIndexRarity,
                        EnchanceCard = card.enhance,
                        StarCard = card.star,
                        ColorCard = card.dataMemberCard.indexTypeColor,
                        isLock = card.isLock,
                        isTeam = card.isTeam
                    };
                    Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", card.dataMemberCard.loadNameThumbnail, data.ImgCharCard.HandleTexture2D, HandleFail);
                    dataUI.dataPopUpSelectMember.listDataCard.Add(data);
                }
            }

            // Replaces the total card count set above with the number of candidates.
            dataUI.dataPopUpSelectMember.indexCountCard = dataUI.dataPopUpSelectMember.listDataCard.Count;
        }

        // Without a target, the candidate list is emptied and the popup is set to sort index 0.
        // With a target but no cards, the same reset applies; otherwise the saved sort index is
        // shown.
        if (string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
        {
            dataUI.dataPopUpSelectMember.listDataCard = new List<UICardMember.Data>();
            uiPageEnhancement.Init(dataUI, UIPageEnhancement.TypeDisplay.EnhancementNonCard);
            uiPageEnhancement.PopUpSelectMemberInit.SetValue(0, false);
        }
        else
        {
            uiPageEnhancement.Init(dataUI, UIPageEnhancement.TypeDisplay.Enhancement);
            if(playerMemberCardLists.listData.Count <= 0)
            {
                uiPageEnhancement.PopUpSelectMemberInit.SetValue(0, false);
            }
            else
            {
                uiPageEnhancement.PopUpSelectMemberInit.SetValue(indexSortListCard, true);
            }
        }
        // Closes the overlay opened by RefreshAPI; OpenPage runs on every rebuild, including
        // re-sorts.
        AssetLoading.CloseLoading();
        OpenPage();
    }

    /// <summary>
    /// Clicking the current material again clears it and its chance. Otherwise the clicked card
    /// becomes the material only if it is neither locked nor in the team. A locked or team card
    /// leaves the choice unchanged, but the UI is still redrawn.
    /// </summary>
    public void OnClickMemberCard(string _memberCardId)
    {
        SoundControlScript.PlaySound("clickcard", false, -1f);
        if (selectedCard.idPlayerMemberCard == _memberCardId)
        {
            dataUI.dataPopUpSelectMember.listIdCardSelect = new List<string>();
            selectedCard = new DataPlayerMemberCard();
            dataUI._chance = 0;
        }
        else
        {
            foreach (DataPlayerMemberCard card in playerMemberCardLists.listData)
            {
                if (card.idPlayerMemberCard == _memberCardId && card.isLock == false && card.isTeam == false)
                {
                    dataUI.dataPopUpSelectMember.listIdCardSelect = new List<string>();
                    selectedCard = card;
                    dataUI.dataPopUpSelectMember.listIdCardSelect.Add(selectedCard.idPlayerMemberCard);
                    // Chance is 2^material enhance over 2^target enhance, as a percent. Material 1
                    // against target 3 gives 2/8 × 100 = 25. An equal or higher material gives 100
                    // or more, which is clamped to 100.
                    int chance = Mathf.RoundToInt(Mathf.Pow(2, selectedCard.enhance) / Mathf.Pow(2, dataPlayerCardMember.enhance) * 100);
                    dataUI._chance = Mathf.Clamp(chance, 0, 100);
                    // Gives the same value as the price set in OnLoadMemberCardList, since the
                    // preview's enhance is the target's plus one.
                    dataUI._price = ((dataPlayerCardMember.enhance + 1) * (dataPlayerCardMember.dataMemberCard.GetIndexRarity + 1)) * constantValue.coinEnhance;
                    break;
                }
            }
        }
        uiPageEnhancement.Init(dataUI, UIPageEnhancement.TypeDisplay.Enhancement);
    }

    public void OnClickSelectmember(string memberId)
    {
        SoundControlScript.PlaySound("pressbtn", false, -1f);
        // Tells the shared select-member popup which page opened it; the popup's result is read
        // back in HandleClosePopUpSelectMember.
        Bank.ClientData.SetData<string>("pageType", "enhance", true);
        CallPopupPage(OrderPages.EPage.PopUpSelectMember, HandleClosePopUpSelectMember, false);
    }

    public void HandleClosePopUpSelectMember(bool confirm)
    {
        // Cancelling leaves the current target and screen as they are.
        if (!confirm)
        {
            return;
        }
        // Both fields are read from the key the popup sets. The second read becomes the next-level
        // preview, so its enhance is raised by one.
        dataPlayerCardMember = Bank.ClientData.GetData<DataPlayerMemberCard>("playerMemberCardSelected", new DataPlayerMemberCard(), true);
        dataPlayerCardMember2 = Bank.ClientData.GetData<DataPlayerMemberCard>("playerMemberCardSelected", new DataPlayerMemberCard(), true);
        dataPlayerCardMember2.enhance = dataPlayerCardMember2.enhance + 1;
        OnLoadMemberCardList();
    }

    public void OnClickEnhance()
    {
        // Enhancing needs a target below enhance 5, more than two cards in the list, and a
        // material whose id is not null. Otherwise nothing opens, though the click sound still
        // plays.
        if(dataPlayerCardMember.enhance < 5 &&  playerMemberCardLists.listData.Count - 1 > 1 && selectedCard.idPlayerMemberCard != null)
        {
            // The price comes from dataUI, so it reflects the last value set in
            // OnLoadMemberCardList or OnClickMemberCard.
            if (playerData.data.coin >= dataUI._price)
            {
                // PageEnhanceAnim reads Enhance1 and Enhance2 back to show the target and the
                // material.
                Bank.ClientData.SetData<DataPlayerMemberCard>("Enhance1", dataPlayerCardMember, true);
                Bank.ClientData.SetData<DataPlayerMemberCard>("Enhance2", selectedCard, true);
                CallPopupPage(OrderPages.EPage.PopUpEnhance, HandleClosePopUp, false);
            }
            else
            {
                // The message box is opened with type index 1 and no close callback.
                Bank.ClientData.SetData<string>("strMessage", langWarning.Get, true);
                Bank.ClientData.SetData<int>("indexTypeMessage", 1, true);
                CallPopupPage(OrderPages.EPage.PopupMessageBox, null, false);
            }
        }
        SoundControlScript.PlaySound("clickupgrade", false, -1f);
    }

    void HandleCloseMessageBox(bool confirm)
    {
        if (confirm)
        {
            RefreshAPI();
        }
        else
        {
            OnLoadMemberCardList();
        }
    }

    public void HandleClosePopUp(bool confirm)
    {
        // Only a confirmed popup sends the action. The request carries the target id and the
        // material id, and HandleEnhance receives the server's result.
        if (confirm)
        {
            AssetLoading.LoadingDefault("Enhance member..");
            DataActionEnhanceMember data = new DataActionEnhanceMember
            {
                idPlayerMemberCardEnhance = dataPlayerCardMember.idPlayerMemberCard,
                idCardEnhanceUse = selectedCard.idPlayerMemberCard
            };
            Bank.ConnectAPI.RequestAPIAction<DataActionEnhanceMember>("test_player_member_cards/API_Action_Enhance_Member", "p1", data, HandleEnhance, HandleFail<DataActionEnhanceMember>);
        }
        return;
    }

    void HandleEnhance(bool success)
    {
        AssetLoading.CloseLoading();
        // Stores the result for PageEnhanceAnim, then closes this page in favour of that one.
        Bank.ClientData.SetData<bool>("isEnhanceSuccess", success, true);
        ClosePage(OrderPages.EPage.PageEnhanceAnim, OrderPages.EScene.None, 0.4f, false);
    }

    public void OnClickUnSelect()
    {
        // Acts only when a material is set; it clears the chance and the highlighted id, then
        // redraws.
        if(selectedCard.idPlayerMemberCard != null)
        {
            dataUI._chance = 0;
            selectedCard = new DataPlayerMemberCard();
            dataUI.dataPopUpSelectMember.listIdCardSelect = new List<string>();
            uiPageEnhancement.Init(dataUI, UIPageEnhancement.TypeDisplay.Enhancement);
        }
    }

    public void HandleSortCard(int _index)
    {
        // Sorting is ignored until a target exists, and an unchanged index neither saves nor
        // re-sorts.
        if(string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
        {
            return;
        }
        if (_index != indexSortListCard)
        {
            indexSortListCard = _index;
            Bank.ClientData.SetData<int>("indexSortListCard", indexSortListCard, true);
            SortCard(indexSortListCard);
        }
    }

    void SortCard(int _index)
    {
        // Sorts listData in place. None, or any index without a case, keeps the current order but
        // still rebuilds the UI. Name and Color sort ascending; the other comparers swap their
        // arguments, so the highest level, rarity, star, enhance, power or HP comes first.
        switch ((PopupSelectMember.IndexSortCard)_index)
        {
            case PopupSelectMember.IndexSortCard.Name:
                playerMemberCardLists.listData.Sort(SortByName);
                break;
            case PopupSelectMember.IndexSortCard.Level:
                playerMemberCardLists.listData.Sort(this.SortByLevel);
                break;
            case PopupSelectMember.IndexSortCard.Rarity:
                playerMemberCardLists.listData.Sort(this.SortByRarity);
                break;
            case PopupSelectMember.IndexSortCard.Star:
                playerMemberCardLists.listData.Sort(this.SortByStar);
                break;
            case PopupSelectMember.IndexSortCard.Enhance:
                playerMemberCardLists.listData.Sort(SortByEnhance);
                break;
            case PopupSelectMember.IndexSortCard.Color:
                playerMemberCardLists.listData.Sort(SortByColor);
                break;
            case PopupSelectMember.IndexSortCard.Power:
                playerMemberCardLists.listData.Sort(SortByPower);
                break;
            case PopupSelectMember.IndexSortCard.Mental:
                playerMemberCardLists.listData.Sort(SortByMental);
                break;
        }
        OnLoadMemberCardList();
    }

    public int SortByName(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
    {
        return _card1.dataMemberCard.GetNameCard.CompareTo(_card2.dataMemberCard.GetNameCard);
    }

    public int SortByLevel(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
    {
        return _card2.level.CompareTo(_card1.level);
    }

    public int SortByRarity(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
    {
        return _card2.dataMemberCard.GetIndexRarity.CompareTo(_card1.dataMemberCard.GetIndexRarity);
    }

    public int SortByStar(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
    {
        return _card2.star.CompareTo(_card1.star);
    }

    public int SortByEnhance(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
    {
        return _card2.enhance.CompareTo(_card1.enhance);
    }

    public int SortByColor(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
    {
        return _card1.dataMemberCard.indexTypeColor.CompareTo(_card2.dataMemberCard.indexTypeColor);
    }

    public int SortByPower(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
    {
        return _card2.GetPowerCardPlayer.CompareTo(_card1.GetPowerCardPlayer);
    }

    public int SortByMental(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
    {
        return _card2.GetHpCardPlayer.CompareTo(_card1.GetHpCardPlayer);
    }

    /// <summary>
    /// Versions of the level, rarity and star comparers for UI card data, also descending.
    /// </summary>
    static int SortByLevel(UICardMember.Data card1, UICardMember.Data card2)
    {
        return card2.LevelCard.CompareTo(card1.LevelCard);
    }

    static int SortByRarity(UICardMember.Data card1, UICardMember.Data card2)
    {
        return card2.RareRityCard.CompareTo(card1.RareRityCard);
    }

    static int SortByStar(UICardMember.Data card1, UICardMember.Data card2)
    {
        return card2.StarCard.CompareTo(card1.StarCard);
    }

    /// <summary>
    /// Failure callback for texture loads; it only prints the error.
    /// </summary>
    public void HandleFail(string error)
    {
        print(error);
    }
}
