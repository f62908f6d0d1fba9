/*
 * Builds a sell screen for the player's member cards. It fetches the player record and then the
 * card list in two chained requests, sorts the list in place by a saved sort choice, and turns
 * each card into UI data with a thumbnail load. Clicks toggle cards in and out of a selection
 * capped at 20, keeping selectedCard, the id list and the running coin total in step. Selling
 * hands the total and ids to a confirmation popup through client data; a confirmed sale refetches
 * everything, and a cancel just clears the selection.
 */
using static DataAPI;
using DataStruct;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PageSellMember : PageBase
{
    #region ATTRIBUTE

    private UIPageSellMember uiPageSellMember;
    /// <summary>
    /// Holds the counters, the coin total and the popup data shown on screen; every change below is
    /// made here and then sent through uiPageSellMember.Init.
    /// </summary>
    public UIPageSellMember.Data dataUI;
    private PlayerDataListMemberCard playerMemberCardLists;
    /// <summary>
    /// Kept in step with dataUI.dataPopUpSelectMember.listIdCardSelect: each add or remove touches
    /// both, and every reset clears both.
    /// </summary>
    public List<DataPlayerMemberCard> selectedCard;
    private PlayerDataPlayer playerData;
    /// <summary>
    /// Sort choice as an IndexSortCard value stored in an int; it is read from and written to
    /// client data under the key indexSortListCard, so it survives between visits.
    /// </summary>
    private int indexSortListCard;
    #endregion

    #region FUNCTION Initialize.
    public override void Init()
    {
        base.Init();

        uiPageSellMember = uiBase.GetComponent<UIPageSellMember>();

        dataUI = new UIPageSellMember.Data();
        playerMemberCardLists = new PlayerDataListMemberCard();
        selectedCard = new List<DataStruct.DataPlayerMemberCard>();
        playerData = new PlayerDataPlayer();
        // Defaults to 0, which SortCard treats as no sort.
        indexSortListCard = Bank.ClientData.GetData<int>("indexSortListCard", 0, true);
        // Starts the load chain: player data, then the card list, then SortCard, which ends in
        // OnLoadMemberCardList opening the page.
        RefreshAPI();
    }
    public void RefreshAPI()
    {
        AssetLoading.LoadingDefault("Load data player...");
        // The loading overlay stays up until OnLoadMemberCardList closes it.
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail<PlayerDataPlayer>);
    }

    public void HandleLoadPlayerData(PlayerDataPlayer _playerData)
    {
        playerData = _playerData;
        // Player data is stored first because OnLoadMemberCardList reads its limitCard.
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListMemberCard>("test_player_member_cards/API_Player_DataList_MemberCard", "p1", HandleLoadPLayerMemberCardLists, HandleFail<PlayerDataListMemberCard>);
    }

    public void HandleLoadPLayerMemberCardLists(PlayerDataListMemberCard _playerMemberCardLists)
    {
        playerMemberCardLists = _playerMemberCardLists;
        // Applies the saved sort before the UI data is built, so the card order on screen follows
        // the sort choice.
        SortCard(indexSortListCard);
    }
    public void OnLoadMemberCardList()
    {
        // Any previous selection is dropped whenever the list is rebuilt, including after a sort
        // change.
        selectedCard = new List<DataStruct.DataPlayerMemberCard>();
        // With no cards, dataUI is left as it was and only the UI init, loading close and page
        // open below run.
        if (playerMemberCardLists.listData.Count > 0)
        {
            dataUI._txtCurentSelect = 0;
            // Caps how many cards one sale may hold; OnClickMemberCard refuses additions at this
            // count.
            dataUI._txtMaxSelect = 20;
            dataUI._txtCoinPrice = 0;
            dataUI.dataPopUpSelectMember = new UIPopUpSelectMember.Data
            {
                indexCountCard = playerMemberCardLists.listData.Count,
                indexMaxCard = playerData.data.limitCard,

            };

            // Ids 0 to 8 match the IndexSortCard values that SortCard switches on, so the id sent
            // back to HandleSortCard picks the same option.
            dataUI.dataPopUpSelectMember.listDataSort = new List<UIPopUpSelectMember.DataSort>
            {
                new UIPopUpSelectMember.DataSort
                {
                    Id = 0,
                    Name = PopupSelectMember.IndexSortCard.None.ToString()
                },
                new UIPopUpSelectMember.DataSort
                {
                    Id = 1,
                    Name = PopupSelectMember.IndexSortCard.Name.ToString()
                },
                new UIPopUpSelectMember.DataSort
                {
                    Id = 2,
                    Name = PopupSelectMember.IndexSortCard.Level.ToString()
                },
                new UIPopUpSelectMember.DataSort
                {
                    Id = 3,
                    Name = PopupSelectMember.IndexSortCard.Rarity.ToString()
                },
                new UIPopUpSelectMember.DataSort
                {
                    Id = 4,
                    Name = PopupSelectMember.IndexSortCard.Star.ToString()
                },
                new UIPopUpSelectMember.DataSort
                {
                    Id = 5,
                    Name = PopupSelectMember.IndexSortCard.Enhance.ToString()
                },
                new UIPopUpSelectMember.DataSort
                {
                    Id = 6,
                    Name = PopupSelectMember.IndexSortCard.Color.ToString()
                },
                new UIPopUpSelectMember.DataSort
                {
                    Id = 7,
                    Name = PopupSelectMember.IndexSortCard.Power.ToString()
                },
                new UIPopUpSelectMember.DataSort
                {
                    Id = 8,
                    Name = PopupSelectMember.IndexSortCard.Mental.ToString()
                },
            };

            foreach (DataStruct.DataPlayerMemberCard e in playerMemberCardLists.listData)
            {
                UICardMember.Data data = new UICardMember.Data
                {
                    IdCard = e.idPlayerMemberCard,
                    LevelCard = e.level,
                    RareRityCard = e.dataMemberCard.GetIndexRarity,
                    EnchanceCard = e.enhance,
                    StarCard = e.star,
                    ColorCard = e.dataMemberCard.indexTypeColor,
                    isLock = e.isLock,
                    isTeam = e.isTeam
                };

                // The texture arrives later through the callback on this card's image data, so the
                // UI is built before the thumbnails finish loading.
                Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", e.dataMemberCard.loadNameThumbnail, data.ImgCharCard.HandleTexture2D, HandleFail);

                dataUI.dataPopUpSelectMember.listDataCard.Add(data);
            }
        }
        uiPageSellMember.Init(dataUI);
        // set indexsort;
        uiPageSellMember.SetValue(indexSortListCard, true);
        AssetLoading.CloseLoading();
        OpenPage();
    }

    /// <summary>
    /// Toggles one card: a selected card is removed, otherwise an eligible card is added. Example:
    /// cards priced 100 and 300 selected give a total of 400 and a count of 2; clicking the 100
    /// card again leaves 300 and 1.
    /// </summary>
    public void OnClickMemberCard(string _memberCardId)
    {
        //selected
        foreach (var k in selectedCard)
        {
            if (k.idPlayerMemberCard == _memberCardId)
            {
                // Returning right after both removals matters, because advancing either foreach
                // after a Remove would throw.
                selectedCard.Remove(k);
                foreach (var v in dataUI.dataPopUpSelectMember.listIdCardSelect)
                {
                    if (v == _memberCardId)
                    {
                        dataUI._txtCoinPrice -= k.dataMemberCard.dataCardRarity.price;
                        dataUI.dataPopUpSelectMember.listIdCardSelect.Remove(v);
                        dataUI._txtCurentSelect--;
                        uiPageSellMember.Init(dataUI);
                        return;
                    }
                }
            }
        }

        // At the 20-card cap new picks are ignored without a sound; deselecting is handled above,
        // so it still works at the cap.
        if (selectedCard.Count >= dataUI._txtMaxSelect)
        {
            return;
        }

        SoundControlScript.PlaySound("clickcard");

        //add
        foreach (var e in playerMemberCardLists.listData)
        {
            // Locked cards and cards in a team can't be selected; clicking them plays the sound
            // but changes nothing.
            if (e.idPlayerMemberCard == _memberCardId && !e.isLock && !e.isTeam)
            {
                selectedCard.Add(e);
                dataUI._txtCoinPrice += e.dataMemberCard.dataCardRarity.price;
                dataUI._txtCurentSelect++;
                dataUI.dataPopUpSelectMember.listIdCardSelect.Add(_memberCardId);
                uiPageSellMember.Init(dataUI);
                break;
            }
        }
    }

    public void OnClickSell()
    {
        SoundControlScript.PlaySound("pressbtn");
        // Needs at least one selection and must leave more than one card. Example: with 5 cards,
        // selecting 3 leaves 2 and opens the popup; selecting 4 leaves 1 and does nothing.
        if (playerMemberCardLists.listData.Count - selectedCard.Count > 1 && selectedCard.Count > 0)
        {
            // The popup reads the total and the ids from client data under these keys.
            Bank.ClientData.SetData("price", dataUI._txtCoinPrice);
            Bank.ClientData.SetData("cardIdSelectedList", dataUI.dataPopUpSelectMember.listIdCardSelect);
            CallPopupPage(OrderPages.EPage.PopupSellMember, HandleOnClickSell);
        }
    }
    /// <summary>
    /// The selection is cleared either way; a confirmed sale refetches player data and cards
    /// through the full load chain, and a cancel just redraws.
    /// </summary>
    public void HandleOnClickSell(bool confirm)
    {
        dataUI._txtCurentSelect = 0;
        dataUI._txtCoinPrice = 0;
        dataUI.dataPopUpSelectMember.listIdCardSelect = new List<string>();
        selectedCard = new List<DataStruct.DataPlayerMemberCard>();
        if (confirm)
        {
            RefreshAPI();
        }
        else
        {
            uiPageSellMember.Init(dataUI);
        }
    }
    public void OnClickClearAll()
    {
        SoundControlScript.PlaySound("pressbtn");
        // Nothing is redrawn when there is no selection.
        if (selectedCard.Count > 0)
        {
            dataUI._txtCurentSelect = 0;
            dataUI._txtCoinPrice = 0;
            selectedCard = new List<DataStruct.DataPlayerMemberCard>();
            dataUI.dataPopUpSelectMember.listIdCardSelect = new List<string>();
            uiPageSellMember.Init(dataUI);
        }
    }
    #endregion


    #region Sort Card
    public void HandleSortCard(int _index)
    {
        // Picking the current option again does nothing, so the list isn't rebuilt and the
        // selection survives.
        if (_index != indexSortListCard)
        {
            indexSortListCard = _index;
            Bank.ClientData.SetData("indexSortListCard", indexSortListCard);
            SortCard(indexSortListCard);
        }
    }

    /// <summary>
    /// Sorts the shared list in place and then rebuilds all UI data. None and any unknown index
    /// leave the list in its current order, which after an earlier sort is that sort's order rather
    /// than the order the server sent.
    /// </summary>
    private void SortCard(int _index)
    {
        switch ((PopupSelectMember.IndexSortCard)_index)
        {
            case PopupSelectMember.IndexSortCard.Name:
                playerMemberCardLists.listData.Sort(SortByName);
                break;
            case PopupSelectMember.IndexSortCard.Level:
                playerMemberCardLists.listData.Sort(SortByLevel);
                break;
            case PopupSelectMember.IndexSortCard.Rarity:
                playerMemberCardLists.listData.Sort(SortByRarity);
                break;
            case PopupSelectMember.IndexSortCard.Star:
                playerMemberCardLists.listData.Sort(SortByStar);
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
            default:
                break;
        }
        OnLoadMemberCardList();

    }

    /// <summary>
    /// Name and Color sort ascending by comparing card1 to card2; the other comparers swap the
    /// arguments to sort descending.
    /// </summary>
    public int SortByName(DataStruct.DataPlayerMemberCard _card1, DataStruct.DataPlayerMemberCard _card2)
    {
        return _card1.dataMemberCard.GetNameCard.CompareTo(_card2.dataMemberCard.GetNameCard);
    }
    public int SortByLevel(DataStruct.DataPlayerMemberCard _card1, DataStruct.DataPlayerMemberCard _card2)
    {
        // Example: levels 5 and 12 give 12.CompareTo(5) = 1, so the level 5 card goes after the
        // level 12 card.
        return _card2.level.CompareTo(_card1.level);
    }
    public int SortByRarity(DataStruct.DataPlayerMemberCard _card1, DataStruct.DataPlayerMemberCard _card2)
    {
        return _card2.dataMemberCard.GetIndexRarity.CompareTo(_card1.dataMemberCard.GetIndexRarity);
    }
    public int SortByStar(DataStruct.DataPlayerMemberCard _card1, DataStruct.DataPlayerMemberCard _card2)
    {
        return _card2.star.CompareTo(_card1.star);
    }
    public int SortByEnhance(DataStruct.DataPlayerMemberCard _card1, DataStruct.DataPlayerMemberCard _card2)
    {
        return _card2.enhance.CompareTo(_card1.enhance);
    }
    public int SortByColor(DataStruct.DataPlayerMemberCard _card1, DataStruct.DataPlayerMemberCard _card2)
    {
        return _card1.dataMemberCard.indexTypeColor.CompareTo(_card2.dataMemberCard.indexTypeColor);
    }

    public int SortByPower(DataStruct.DataPlayerMemberCard _card1, DataStruct.DataPlayerMemberCard _card2)
    {
        return _card2.GetPowerCardPlayer.CompareTo(_card1.GetPowerCardPlayer);
    }

    public int SortByMental(DataStruct.DataPlayerMemberCard _card1, DataStruct.DataPlayerMemberCard _card2)
    {
        // The Mental option orders by GetHpCardPlayer, highest first.
        return _card2.GetHpCardPlayer.CompareTo(_card1.GetHpCardPlayer);
    }
    #endregion

    #region FUNCTION Handle when Fail.

    /// <summary>
    /// Failure callback passed to the thumbnail loads; it only logs the error.
    /// </summary>
    public void HandleFail(string error)
    {
        Debug.Log($"error request" + error);
    }
    #endregion
}
