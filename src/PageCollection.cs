/*
 * Shows all member cards as a collection, locking the ones the player does not own, and lets the
 * player sort them and pick one. Init fetches the player record and then the card list. The card
 * list is sorted by name and turned into UI data in SetPageCollection, which runs again after each
 * sort change. Picking a card stores it in client data; then, depending on isPopup, the page
 * either opens the full card popup or closes itself with a confirm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/*
! Program "Control/ControlPage/Page/PageCollection.cs" !

Description:

 - Page Card Collection : v0.9.8.9(Build 23)

*/

public class PageCollection : PageBase
{
    // Script UI
    private UIPopUpCollection uiPageCollection;
    public UIPopUpCollection.Data dataUi;

    // Sort
    private int sortIndex;

    // For Popup == true
    public DataStruct.DataPlayer dataPlayer;

    // Get Data API
    public List<DataStruct.DataMemberCard> listDataMemberCard;

    #region ::::: Page Collection :::::

    // Function 1 : Init
    public override void Init()
    {
        base.Init();

        uiPageCollection = uiBase.GetComponent<UIPopUpCollection>();
        sortIndex = 0;

        if (isPopup)
        {
            // The back button is shown only when the page runs as a popup, since OnClikBack closes
            // through ClosePopup.
            uiPageCollection.btnBack.gameObject.SetActive(true);
        }
        else
        {
            uiPageCollection.btnBack.gameObject.SetActive(false);
        }

        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player",
                                                "p1",
                                                HandleLoadPlayerData,
                                                HandleFail<DataAPI.PlayerDataPlayer>);
    }

    private void HandleLoadPlayerData(DataAPI.PlayerDataPlayer _playerData)
    {
        // set ข้อมูล
        dataPlayer = _playerData.data;

        // The card list is requested only after the player record arrives, because the locking in
        // SetPageCollection reads dataPlayer.
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListMemberCard>("test_member_cards/API_DataList_MemberCard", HanedleDataMemberCard, HandleFail<DataAPI.DataListMemberCard>);
    }

    private void HanedleDataMemberCard(DataAPI.DataListMemberCard _data)
    {
        listDataMemberCard = _data.listData;

        // Sort กชื่อเสริมการ์ด : ชั่วคราว
        uiPageCollection.sort.value = 0;
        // Matches sortIndex 0 from Init, so the first build shows the cards in name order.
        listDataMemberCard.Sort(SortByName);

        // เซ็ท UI
        SetPageCollection();
    }

    // Function 2 : On Click Btn Card
    public void HandleOnClickCard(string _id)
    {
        for (int i = 0; i < listDataMemberCard.Count; i++)
        {
            if (listDataMemberCard[i].idMemberCard == _id)
            {
                // An id that is not in the list stores nothing, but the popup step below still
                // runs.
                Bank.ClientData.SetData<DataStruct.DataMemberCard>("CardProfileSelect", listDataMemberCard[i]);
                break;
            }
        }

        if (!isPopup)
        {
            // In page mode the full card popup opens. When it closes, HandleClosePopup calls
            // ClosePopup, which returns at once because this page is not a popup.
            CallPopupPage(OrderPages.EPage.PopUpCardFull, HandleClosePopup);
        }
        else
        {
            // As a popup, picking a card closes this page and reports true to the caller.
            HandleClosePopup(true); 
        }
    }

    private void HandleClosePopup(bool _isConfirm)
    {
        ClosePopup(_isConfirm);
    }

    // Function Fail : เกิดการ Fail ระหว่างการเชื่อมต่อ
    private void HandleFail(string _error)
    {
    }

    // Function 3 : Set UI Page
    public void SetPageCollection()
    {
        // A new data object is built each time, so a re-sort rebuilds the whole grid in the new
        // list order; OpenPage then returns early because the UI is already active.
        dataUi = new UIPopUpCollection.Data();

        for (int i = 0; i < listDataMemberCard.Count; i++)
        {
            // Get Data
            UI_CardFull.Data dataTmp = new UI_CardFull.Data()
            {
                IdCard = listDataMemberCard[i].idMemberCard,
                NameCard = listDataMemberCard[i].GetNameCard,
                AlbumNameCard = listDataMemberCard[i].GetNameCostume,
                RareRityCard = listDataMemberCard[i].GetIndexRarity,
                ColorCard = listDataMemberCard[i].indexTypeColor
            };

            // Set Data Null
            dataTmp.isLock = !dataPlayer.listIdCollectionCard.Contains(listDataMemberCard[i].idMemberCard);

            // Thumbnails are loaded only for unlocked cards; locked cards get no image request.
            if (!dataTmp.isLock)
            {
                Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember",                  // ID for collect all asset in one.
                                        listDataMemberCard[i].loadNameThumbnail,            // link server
                                        dataTmp.ImgCharCard.HandleTexture2D,                // Set Texture
                                        HandleFailLoadImg);                                 // Fail
            }

            // Add List UI
            dataUi.listDataCard.Add(dataTmp);
        }

        // เพิ่ม Add ตัว Item Sort
        dataUi.listDataSort = new List<UIPopUpCollection.DataSort>()
        {
            new UIPopUpCollection.DataSort()
            {
                // These ids match the cases in HandleSortCard.
                Id = 0,
                Name = "Name"
            },

            new UIPopUpCollection.DataSort()
            {
                Id = 1,
                Name = "Rarity"
            },

            new UIPopUpCollection.DataSort()
            {
                Id = 2,
                Name = "Color"
            }
        };

        // แสดงผลหน้า
        uiPageCollection.Init(dataUi, UI_CardFull.TypeDisplay.NoStar);

        // Set value
        uiPageCollection.SetValue(sortIndex, true);

        // แสดง UI Page
        OpenPage();
    }

    /// <summary>
    /// Choosing the current sort again does nothing. An id outside 0 to 2 is stored but leaves the
    /// order unchanged before the rebuild.
    /// </summary>
    public void HandleSortCard(int _sortId)
    {
        if(sortIndex == _sortId)
        {
            return;
        }

        sortIndex = _sortId;

        switch (_sortId)
        {
            case 0:
                listDataMemberCard.Sort(SortByName);
                break;

            case 1:
                listDataMemberCard.Sort(SortByRarity);
                break;

            case 2:
                listDataMemberCard.Sort(SortByColor);
                break;

            default:
                break;
        }

        SetPageCollection();
    }

    // Function 4 : Sort By name
    public int SortByName(DataStruct.DataMemberCard card1, DataStruct.DataMemberCard card2)
    {
        // The name and color sorts are ascending.
        return card1.GetNameCard.CompareTo(card2.GetNameCard);
    }

    // Function 5 : Sort By Rarity
    public int SortByRarity(DataStruct.DataMemberCard card1, DataStruct.DataMemberCard card2)
    {
        // The arguments are swapped, so higher rarity comes first. Example: rarities 1, 3, 2 sort
        // to 3, 2, 1.
        return card2.GetIndexRarity.CompareTo(card1.GetIndexRarity);
    }

    // Function 6 : Sort By typeColor
    public int SortByColor(DataStruct.DataMemberCard card1, DataStruct.DataMemberCard card2)
    {
        return card1.indexTypeColor.CompareTo(card2.indexTypeColor);
    }

    // Load File else
    private void HandleFailLoadImg(string _error)
    {
        Debug.Log("FailLoadImage : " + _error);
    }

    #endregion

    #region ::::: BUTTON CONTROL :::::

    public void OnClikBack()
    {
        ClosePopup(false);
    }

    #endregion
}
