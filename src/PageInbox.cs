/*
 * Loads the player's messages, builds one inbox bar per message and opens the page. Viewing a
 * message stores it under "MessageBox" and opens the message popup. Depending on that popup's
 * result, the get-item popup is called next, and each path ends in a reload of the list.
 * Delete-all sends the whole loaded list to the delete action and reloads only on success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataStruct;

public class PageInbox : PageBase
{
    UIPageInbox uiPageInbox;
    public UIPageInbox.Data dataUi;

    public List<DataPlayerMessage> listDataPlayerMessage;


    public override void Init(){
        base.Init();

        uiPageInbox = uiBase.GetComponent<UIPageInbox>();

        listDataPlayerMessage = new List<DataPlayerMessage>();

        LoadPlayerDataListMessage();
    }
    void LoadPlayerDataListMessage(){
        AssetLoading.LoadingDefault("Loading message...");
        
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListMessage>("test_player_messages/API_Player_DataList_Message", "p1", HandleLoadDataPlayerMessage, HandleFail<DataAPI.PlayerDataListMessage>);
    }

    void HandleLoadDataPlayerMessage(DataAPI.PlayerDataListMessage _data){
        listDataPlayerMessage = _data.listData;

        LoadDataUi();
    }

    void LoadDataUi(){
        dataUi = new UIPageInbox.Data();

        for(int i = 0; i < listDataPlayerMessage.Count; i ++){
            ItemInboxBar.Data data = new ItemInboxBar.Data{
                id = listDataPlayerMessage[i].dataMessage.idMessage,
                inboxSubject = listDataPlayerMessage[i].dataMessage.nameMessage.Get,
                dateTime = listDataPlayerMessage[i].dataMessage.dateMessage,
                isRead = listDataPlayerMessage[i].isRead
            };

            dataUi.listDataItem.Add(data);
        }
        
        uiPageInbox.Init(dataUi);
        
        AssetLoading.CloseLoading();
        
        OpenPage();
    }

    /// <summary>
    /// If no message matches _id, "MessageBox" keeps whatever was stored before, and the popup
    /// still opens.
    /// </summary>
    public void HandleOnViewClick(string _id){
        SoundControlScript.PlaySound("pressbtn");

        foreach(DataPlayerMessage data in listDataPlayerMessage){
            if(data.dataMessage.idMessage == _id){
                Bank.ClientData.SetData<DataPlayerMessage>("MessageBox", data);
                break;
            }
        }

        CallPopupPage(OrderPages.EPage.PopUpBoxMessage, HandleClosePopUpBox);
    }

    public void HandleDeletaAllClick(){
        SoundControlScript.PlaySound("pressbtn");

        // The sound has already played, so an empty inbox still clicks but sends no request.
        if(listDataPlayerMessage.Count <= 0) return;

        AssetLoading.LoadingDefault("Delete message...");

        Bank.ConnectAPI.RequestAPIAction<List<DataPlayerMessage>>("test_player_messages/API_Action_Delete_All_Message", "p1", listDataPlayerMessage, HandleActionDelect, HandleFail<List<DataPlayerMessage>>);
    }

    /// <summary>
    /// On failure only the overlay closes and the list shown is left as it was.
    /// </summary>
    void HandleActionDelect(bool _isComplete){
        AssetLoading.CloseLoading();

        if(_isComplete){
            LoadPlayerDataListMessage();
        }
    }

    public void HandleButtonBackClick(){
    }

    /// <summary>
    /// A true result chains into the get-item popup. A false result goes straight to the reload
    /// path by calling HandleClosePopupGetItem with true.
    /// </summary>
    void HandleClosePopUpBox(bool _isReward){
        if(_isReward){
            CallPopupPage(OrderPages.EPage.PopupGetItem, HandleClosePopupGetItem);
        }else{
            HandleClosePopupGetItem(true);
        }
    }

    /// <summary>
    /// The list is reloaded only when the get-item step reports true.
    /// </summary>
    void HandleClosePopupGetItem(bool _isComplete){
        if(_isComplete){
            LoadPlayerDataListMessage();
        }
    }
    
    void HandleFail(string _error){
        Debug.Log("Error :" + _error);
    }
}
