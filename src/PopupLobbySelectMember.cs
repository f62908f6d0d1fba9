/*
 * Builds the lobby member picker in two phases of asynchronous loads. Init sends three requests:
 * the character catalog, the player's characters and the player's items. Each handler bumps
 * countDataHandle, and the phase ends when all three have arrived. countDataHandle is then reset
 * and reused as a step counter that fetches the voice, emotion, victory pose and center greeting
 * lists one after another, each handler moving on to the next. At step five SetUI turns every
 * catalog character into a member slot, locked unless the player owns it, with per-category owned
 * item counts from CheckAsset.
 */
using DataStruct;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupLobbySelectMember : PageBase
{
    UIPopupLobbySelectMember uiPopupLobbySelectMember;
    public UIPopupLobbySelectMember.Data dataUI;
    /// <summary>
    /// Shared by both loading phases: it first counts completed initial requests (0 to 3), then,
    /// after a reset, numbers the sequential asset steps (1 to 5).
    /// </summary>
    int countDataHandle;
    public List<DataCharacter> listDataCharacter;
    public List<DataCharacter> listDataPlayerCharacter;
    public List<DataPlayerItem> listPlayerItem;
    public List<DataItemVoiceMember> listItemVoice;
    public List<DataItemEmotionMember> listItemEmotion;
    public List<DataItemVictoryPoseMember> listItemVictoryPose;
    public List<DataCenterGreeting> listPlayerCenterGreeting;
    /// <summary>
    /// Current lobby character read from client data at Init; SetUI hands it to the UI as the
    /// preselected slot id.
    /// </summary>
    string idCharacterLobby;

    public override void Init()
    {
        base.Init();
        uiPopupLobbySelectMember = uiBase.GetComponent<UIPopupLobbySelectMember>();
        idCharacterLobby = Bank.ClientData.GetData<string>("idCharacterLobby");
        // Must be zero before the three requests go out, because each handler increments it and
        // whichever handler arrives third triggers the next phase; the handlers may complete in
        // any order.
        countDataHandle = 0;
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListCharacter>("test_characters/API_DataList_Character", HandleDataListCharacter, HandleFail);
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListCharacter>("test_players/API_Player_DataList_Character_Lobby", "p1", HandlePlayerDataListCharacter, HandleFail);
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item", "p1", HandleDataListItem, HandleFail);
    }

    #region DataListCharacter
    void HandleDataListCharacter(DataAPI.DataListCharacter _dataList)
    {
        listDataCharacter = _dataList.listData;
        // Sorted with SortByName, so SetUI adds slots in ascending nameCharacter order as decided
        // by string.CompareTo.
        listDataCharacter.Sort(SortByName);
        CheckDataHandleConfirmCharacter();
    }

    public int SortByName(DataCharacter _data1, DataCharacter _data2)
    {
        // Negative when _data1 sorts first, which makes List.Sort order names ascending; a null
        // nameCharacter in _data1 throws a NullReferenceException here.
        return _data1.nameCharacter.CompareTo(_data2.nameCharacter);
    }
    #endregion

    #region DataListPlayerCharacter
    void HandlePlayerDataListCharacter(DataAPI.PlayerDataListCharacter _dataList)
    {
        listDataPlayerCharacter = _dataList.listData;
        CheckDataHandleConfirmCharacter();
    }
    #endregion

    #region DataListItem
    void HandleDataListItem(DataAPI.PlayerDataListItem _dataList)
    {
        listPlayerItem = _dataList.listData;
        CheckDataHandleConfirmCharacter();
    }
    #endregion

    void CheckDataHandleConfirmCharacter()
    {
        countDataHandle++;
        // Reached on the third initial handler; for example, character list, then items, then
        // player characters brings the count from 1 to 3 and starts the asset phase.
        if (countDataHandle >= 3)
        {
            // Reset to 0 so CheckLoadDataAsset can reuse the counter as a step number starting at
            // 1.
            countDataHandle = 0;
            CheckLoadDataAsset();
        }
    }

    void CheckLoadDataAsset()
    {
        countDataHandle++;
        // Each call advances one step, and each load handler calls back here. The four requests
        // therefore run strictly in sequence, and SetUI runs only after the center greeting list
        // arrives. Counts above 5 match no case and do nothing.
        switch (countDataHandle)
        {
            case 1:
                LoadItemVoice();
                break;
            case 2:
                LoadItemEmotion();
                break;
            case 3:
                LoadItemVictoryPose();
                break;
            case 4:
                LoadPlayerCenterGreeting();
                break;
            case 5:
                SetUI();
                break;
        }
    }

    void LoadItemVoice()
    {
        DataAPI.DR_DataListItemVoiceMember dr_voice = new DataAPI.DR_DataListItemVoiceMember()
        {
            idCharacter = ""
        };
        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataListItemVoiceMember, DataAPI.DR_DataListItemVoiceMember>("test_items/API_DataList_Item_Voice_Member", dr_voice, HandleDataListItemVoice, HandleFail);
    }

    void HandleDataListItemVoice(DataAPI.DataListItemVoiceMember _dataList)
    {
        listItemVoice = _dataList.listData;
        // Moves to step 2, the emotion list request.
        CheckLoadDataAsset();
    }

    void LoadItemEmotion()
    {
        DataAPI.DR_DataListItemEmotionMember dr_emotion = new DataAPI.DR_DataListItemEmotionMember()
        {
            idCharacter = ""
        };
        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataListItemEmotionMember, DataAPI.DR_DataListItemEmotionMember>("test_items/API_DataList_Item_Emotion_Member", dr_emotion, HandleDataListItemEmotion, HandleFail);
    }

    void HandleDataListItemEmotion(DataAPI.DataListItemEmotionMember _dataList)
    {
        listItemEmotion = _dataList.listData;
        // Moves to step 3, the victory pose list request.
        CheckLoadDataAsset();
    }

    void LoadItemVictoryPose()
    {
        DataAPI.DR_DataListItemVictoryPoseMember dr_victory = new DataAPI.DR_DataListItemVictoryPoseMember()
        {
            idCharacter = ""
        };
        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataListItemVictoryPoseMember, DataAPI.DR_DataListItemVictoryPoseMember>("test_items/API_DataList_Item_VictoryPose_Member", dr_victory, HandleDataListItemVictoryPose, HandleFail);
    }

    void HandleDataListItemVictoryPose(DataAPI.DataListItemVictoryPoseMember _dataList)
    {
        listItemVictoryPose = _dataList.listData;
        // Moves to step 4, the player's center greeting list request.
        CheckLoadDataAsset();
    }

    void LoadPlayerCenterGreeting()
    {
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListCenterGreeting>("test_player_items/API_Player_DataList_CenterGreeting", "p1", HandlePlayerDataListCenterGreeting, HandleFail);
    }

    void HandlePlayerDataListCenterGreeting(DataAPI.PlayerDataListCenterGreeting _dataList)
    {
        listPlayerCenterGreeting = _dataList.listData;
        // Moves to step 5, which builds the UI now that all seven lists are loaded.
        CheckLoadDataAsset();
    }

    void SetUI()
    {
        dataUI = new UIPopupLobbySelectMember.Data();
        for (int i = 0; i < listDataCharacter.Count; i++)
        {
            MemberSlot.Data data = new MemberSlot.Data();
            data.idMember = listDataCharacter[i].idCharacter;
            data.memberName = listDataCharacter[i].nameCharacter;
            // The thumbnail arrives asynchronously into the slot's texture helper; the slot is
            // added to the list without waiting for it.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailCharacter", listDataCharacter[i].loadNameThumbnail, data.helperTexture2D.HandleTexture2D, HandleFail);
            // Every slot starts locked; the loop below unlocks it only when the character id
            // appears in the player's character list.
            data.LockOn = true;
            // For example, a character with one owned emotion item linked to it and two center
            // greeting entries gets assetMotion 1 and assetGreeting 2, with the other counts 0.
            DataAsset dataAsset = CheckAsset(listDataCharacter[i].idCharacter);
            data.assetVoice = dataAsset.assetVoice;
            data.assetMotion = dataAsset.assetMotion;
            data.assetVictory = dataAsset.assetVictory;
            data.assetGreeting = dataAsset.assetGreeting;
            for (int p = 0; p < listDataPlayerCharacter.Count; p++)
            {
                if (listDataCharacter[i].idCharacter == listDataPlayerCharacter[p].idCharacter)
                {
                    data.LockOn = false;
                    break;
                }
            }
            dataUI.listDataMemberSlot.Add(data);
        }
        // The UI preselects the slot whose id matches the stored lobby character.
        dataUI.idSelect = idCharacterLobby;
        uiPopupLobbySelectMember._Init(dataUI);
        OpenPage();
    }

    /// <summary>
    /// Counts the player's owned items that belong to character _id, per category. Item types are
    /// matched by indexType: 8 is voice, 9 is emotion, 13 is victory pose; greetings (11) are
    /// counted from the player's center greeting list for the character. For
    /// example, two owned voice items both linked to the character give assetVoice = 2.
    /// </summary>
    DataAsset CheckAsset(string _id)
    {
        DataAsset _dataAsset = new DataAsset();
        _dataAsset.assetVoice = 0;
        _dataAsset.assetMotion = 0;
        _dataAsset.assetVictory = 0;
        _dataAsset.assetGreeting = 0;

        for (int i = 0; i < listPlayerItem.Count; i++)
        {
            DataItem _dataPlayerItem = listPlayerItem[i].dataItem;
            switch (_dataPlayerItem.indexType)
            {
                case 8:
                    if (CheckVoice(_dataPlayerItem.idItem, _id))
                    {
                        _dataAsset.assetVoice += 1;
                    }
                    break;
                case 9:
                    if (CheckMotion(_dataPlayerItem.idItem, _id))
                    {
                        _dataAsset.assetMotion += 1;
                    }
                    break;
                case 13:
                    if (CheckVictoryPose(_dataPlayerItem.idItem, _id))
                    {
                        _dataAsset.assetVictory += 1;
                    }
                    break;
                case 11:
                    // Greetings are counted from the player's center greeting list below.
                    break;
            }
        }

        for (int g = 0; g < listPlayerCenterGreeting.Count; g++)
        {
            if (listPlayerCenterGreeting[g].idCharacter == _id)
            {
                _dataAsset.assetGreeting += 1;
            }
        }

        return _dataAsset;
    }

    /// <summary>
    /// Returns true only when a voice entry has this item id and its voice belongs to _idMember. An
    /// entry with the same item id but another character does not end the scan, so later entries
    /// are still checked.
    /// </summary>
    bool CheckVoice(string _idItem, string _idMember)
    {
        for (int i = 0; i < listItemVoice.Count; i++)
        {
            if (listItemVoice[i].dataItem.idItem == _idItem)
            {
                if (listItemVoice[i].dataVoice.idCharacter == _idMember)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same matching as CheckVoice, run against the emotion list and its dataEmotion character.
    /// </summary>
    bool CheckMotion(string _idItem, string _idMember)
    {
        for (int i = 0; i < listItemEmotion.Count; i++)
        {
            if (listItemEmotion[i].dataItem.idItem == _idItem)
            {
                if (listItemEmotion[i].dataEmotion.idCharacter == _idMember)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same matching as CheckVoice, run against the victory pose list and its dataVictoryPose
    /// character.
    /// </summary>
    bool CheckVictoryPose(string _idItem, string _idMember)
    {
        for (int i = 0; i < listItemVictoryPose.Count; i++)
        {
            if (listItemVictoryPose[i].dataItem.idItem == _idItem)
            {
                if (listItemVictoryPose[i].dataVictoryPose.idCharacter == _idMember)
                {
                    return true;
                }
            }
        }
        return false;
    }

    bool CheckGreeting(string _idMember)
    {
        for (int i = 0; i < listPlayerCenterGreeting.Count; i++)
        {
            if (listPlayerCenterGreeting[i].idCharacter == _idMember)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Failures are only logged. A failed request never calls CheckDataHandleConfirmCharacter or
    /// CheckLoadDataAsset, so the counter stops advancing and OpenPage is not reached.
    /// </summary>
    void HandleFail(string _error)
    {
        Debug.Log(_error);
    }

    /// <summary>
    /// Called with the chosen member id. The id is written to client data under idCharacterLobby
    /// before the popup closes with a confirmed result.
    /// </summary>
    public void HandleSelectMember(string _id)
    {
        Bank.ClientData.SetData<string>("idCharacterLobby", _id, true);
        HandleClosePopup(true);
    }

    public void HandleInfo()
    {
    }

    public void HandleClosePopup(bool _isConfirm)
    {
        ClosePopup(_isConfirm, 0.4f);
    }

    /// <summary>
    /// Closes without confirming and leaves the stored idCharacterLobby unchanged.
    /// </summary>
    public void HandleBack()
    {
        HandleClosePopup(false);
    }

    /// <summary>
    /// Per-character counts of owned items by category; CheckAsset fills one and returns it by
    /// value, and SetUI copies its fields into each slot.
    /// </summary>
    struct DataAsset
    {
        public int assetVoice;
        public int assetMotion;
        public int assetVictory;
        public int assetGreeting;
    }
}
