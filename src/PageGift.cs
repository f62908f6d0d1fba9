/*
 * Shows the player's gifts and lets them be collected one at a time or all at once. Init fetches
 * the gift list from the player API, and OnLoadData turns each gift into a bar entry, hands the
 * data to the UI and opens the page. Collect clicks append to listRewards and listIdPlayerGift and
 * send the ids in a single collect action. On success the rewards are stored in client data under
 * "rewardItemList" and the get-item popup is called; closing it clears both lists and reloads the
 * gifts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataStruct;

public class PageGift : PageBase
{
    UIPageGift uiGift;
    public UIPageGift.Data dataUi;
    public List<DataPlayerGift> listDataPlayer;
    public List<DataItemReward> listRewards;

    /// <summary>
    /// Ids sent in the collect request; kept in step with listRewards and cleared when the
    /// reward popup closes or the collect is not completed.
    /// </summary>
    List<string> listIdPlayerGift;

    public override void Init(){
        base.Init();

        uiGift = uiBase.GetComponent<UIPageGift>();

        listIdPlayerGift = new List<string>();
        LoadData();
    }

    void LoadData(){
        AssetLoading.LoadingDefault("Load data gift...");

        // listRewards is reset on every load, but listIdPlayerGift is not; that list is emptied
        // only on a failed collect or when the popup closes.
        listDataPlayer = new List<DataPlayerGift>();
        listRewards = new List<DataItemReward>();
        
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListGift>("test_player_gifts/API_Player_DataList_Gift", "p1", HandleLoadDataPlayer, HandleFail<DataAPI.PlayerDataListGift>);
    }

    void HandleLoadDataPlayer(DataAPI.PlayerDataListGift _data){
        listDataPlayer = _data.listData;

        OnLoadData();
    }
    
    void OnLoadData(){
        dataUi = new UIPageGift.Data();

        for(int i = 0; i < listDataPlayer.Count; i ++){
            GiftItemBar.Data data = new GiftItemBar.Data{
                id = listDataPlayer[i].idPlayerGift,
                dateTime = listDataPlayer[i].expDate,
                amount = listDataPlayer[i].dataItemReward.amount,
                rewardName = listDataPlayer[i].dataItemReward.GetNameReward
            };

            // The texture request is given data.itemTexture's handler as its callback, so each
            // thumbnail is filled in through that callback rather than in this loop.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", listDataPlayer[i].dataItemReward.dataItem.loadNameThumbnail, data.itemTexture.HandleTexture2D, HandleFail);

            dataUi.listDataItem.Add(data);
        }

        // The UI gets its data only after every gift has been converted, and the loading overlay
        // is closed before the page opens.
        uiGift.Init(dataUi);

        AssetLoading.CloseLoading();

        OpenPage();
    }

    /// <summary>
    /// Only the first gift whose id matches is queued; an unknown id sends nothing. Any ids still
    /// in listIdPlayerGift go out in the same request.
    /// </summary>
    public void HandleCollectClick(string _id){
        foreach(DataPlayerGift data in listDataPlayer){
            if(data.idPlayerGift == _id){
                listRewards.Add(data.dataItemReward);
                listIdPlayerGift.Add(data.idPlayerGift);

                CheckAPIRequest(listIdPlayerGift);

                return;
            }
        }
    }

    void CheckAPIRequest(List<string> _listId){
        AssetLoading.LoadingDefault("Getting item...");

        DataAPI.DataActionGiftGetItem action = new DataAPI.DataActionGiftGetItem();
        action.listIdPlayerGift = _listId;

        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionGiftGetItem>("test_player_gifts/API_Action_Gift_GetItem", "p1", action, HandleCompleteGetItem, HandleFail<DataAPI.DataActionGiftGetItem>);
    }

    void HandleCompleteGetItem(bool _isComplete){
        AssetLoading.CloseLoading();

        // Clearing both lists here means the next collect starts with no leftover ids or rewards.
        if(!_isComplete){
            listRewards.Clear();
            listIdPlayerGift.Clear();
            HandleFail("Collect gift not completed");
            return;
        }

        SoundControlScript.PlaySound("pressbtn");

        // The rewards are written to client data before the popup is called.
        Bank.ClientData.SetData<List<DataItemReward>>("rewardItemList", listRewards);
        CallPopupPage(OrderPages.EPage.PopupGetItem, HandleClosePopUp);

    }
    public void HandleCollectAllClick(){
        // With no gifts this returns before the sound or any request.
        if(listDataPlayer.Count <= 0) return;

        SoundControlScript.PlaySound("pressbtn");

        foreach(DataPlayerGift data in listDataPlayer){
            listRewards.Add(data.dataItemReward);
            listIdPlayerGift.Add(data.idPlayerGift);
        }

        CheckAPIRequest(listIdPlayerGift);
    }
   
    /// <summary>
    /// Runs whatever _isConfirm is: the lists are emptied and the gift list is fetched again.
    /// </summary>
    void HandleClosePopUp(bool _isConfirm){
        listRewards.Clear();
        listIdPlayerGift.Clear();

        LoadData();
    }

    void HandleFail(string _error){
        Debug.Log("Error : " + _error);
    }
}
