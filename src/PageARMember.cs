/*
 * Shows a member card's character model in an AR view and lets the player play the emotions and
 * voices they own on it. Init starts a chain of callbacks. It fetches the model info, loads and
 * hides the character, requests the emotion catalogue and the owned items in parallel, does the
 * same for voices, and then builds and opens the UI. countDataHandle joins each parallel pair, and
 * the filtered listEmotion and listVoice decide which buttons are usable. Once the model is
 * placed, the size, emotion and voice handlers all act on the single emoteCharacter instance, and
 * indexModeList records which popup list is open.
 */
using System.Collections.Generic;
using UnityEngine;

/*
! Program "Control/ControlPage/Page/PageARMember.cs" !

Description:

 - Page 'AR Member' in 'SceneAR_v2' : v0.9.10(Build 27)

*/

public class PageARMember : PageBase
{
    // UI Page
    private UIPageARMember uiPageARMember;

    // List Item Card Collection
    public UIListCollection uiListItemCollection;
    /// <summary>
    /// Rebuilt from scratch each time the emotion or voice list opens, with one entry per owned
    /// emotion or voice.
    /// </summary>
    public UIListCollection.Data dataUIListItemCollection;

    // Data Card and Player
    DataStruct.DataMemberCard dataMemberCard;
    /// <summary>
    /// Both card fields come from the same "CardSelect" client data entry; dataMemberCard is the
    /// card record nested inside it.
    /// </summary>
    DataStruct.DataPlayerMemberCard dataplayerMemberCard;

    // List Data Model
    public List<DataStruct.DataItemEmotionMember> listDataItemEmotion;
    /// <summary>
    /// Owned items for this character. The voice response overwrites the emotion response here, so
    /// after loading this holds the voice-side list.
    /// </summary>
    public List<DataStruct.DataPlayerItem> listDataPlayerItem;
    public List<DataStruct.DataItemVoiceMember> listDataItemVoice;
    private List<DataStruct.DataEmotion> listEmotion;   // Emotion Character Member : ขนาดไม่เกิน 5 Emotion
    private List<DataStruct.DataVoice> listVoice;    // Voice Character Member : ขนาดไม่เกิน 5 Voice
    
    // Character Model
    public GameObject parentModel;
    public Camera cameraAR;
    private EmoteCharacter emoteCharacter;  // Data Character ที่ใช้เป็น Emotion
    /// <summary>
    /// Base scale of the model. The applied scale is minSize times sizeSelect, so the slider value
    /// works as a multiplier.
    /// </summary>
    private float minSize = 0.001f;
    /// <summary>
    /// Last chosen slider value, reapplied when the model is placed. It starts at 1, so the model
    /// first appears at minSize.
    /// </summary>
    private float sizeSelect = 1f;

    // Control Model
    private string idCharacter;
    /// <summary>
    /// Counts how many of the two parallel responses of the current step have arrived; it is reset
    /// to 0 before each pair of requests.
    /// </summary>
    private int countDataHandle;
    /// <summary>
    /// 0 means no list is open. The value also tells OnClickListItem whether an incoming id refers
    /// to a voice or an emotion.
    /// </summary>
    private int indexModeList;  // 1:>Voice 2:>Emotion
    private string idVoice;

    #region ::::: INIT MODEL CHARACTER (LOAD DATA) :::::

    // Function เริ่มต้นการแสดงผล
    public override void Init()
    {
        base.Init();

        uiPageARMember = uiBase.GetComponent<UIPageARMember>();
        dataMemberCard = Bank.ClientData.GetData<DataStruct.DataPlayerMemberCard>("CardSelect", new DataStruct.DataPlayerMemberCard(), true).dataMemberCard;
        dataplayerMemberCard = Bank.ClientData.GetData<DataStruct.DataPlayerMemberCard>("CardSelect", new DataStruct.DataPlayerMemberCard(), true);

        // The filtered lists must exist before the confirm steps run, because those steps only
        // append to them.
        listEmotion = new List<DataStruct.DataEmotion>();
        listVoice = new List<DataStruct.DataVoice>();
        idCharacter = dataMemberCard.dataCharacter.idCharacter;
        indexModeList = 0;

        // Starts the load chain. The page UI opens only at its end, in SetUI, after the model,
        // emotions and voices have all loaded.
        LoadModelCharacter();
    }

    // Function 1 : Load ตัว Character
    private void LoadModelCharacter()
    {
        // Character
        DataAPI.DR_DataCardModel dataRequest = new DataAPI.DR_DataCardModel();
        dataRequest.nameAssetBundle = "asset_mc";
        // On success the response gives the bundle to load and its version; a failure goes to the
        // shared retry dialog in PageBase.
        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataCardModel, DataAPI.DR_DataCardModel>("test_card_models/API_Data_CardModel",
                                        dataRequest,
                                        HandleDataCardModel,
                                        HandleFail<DataAPI.DataCardModel>);
    }

    private void HandleDataCardModel(DataAPI.DataCardModel _data)
    {
        // The bundle location and version come from the API response, while the asset name inside
        // the bundle comes from the selected card.
        Bank.ConnectAssetBundles.LoadAssetBundle<GameObject>("assetModelCharacter",      
                                                     _data.data.loadNameAssetModel,   
                                                     dataMemberCard.nameAssetModel,   
                                                     _data.data.versionAsset,
                                                     null,
                                                     HandleLoadModelComplete,
                                                     HandleAssetFail<GameObject>);
    }

    private void HandleLoadModelComplete(GameObject _obj)
    {
        // Emotion Character
        if(emoteCharacter == null)
        {
            // The character is instantiated only once; a later completion reuses the existing
            // instance and only resets it.
            emoteCharacter = Instantiate(_obj).GetComponent<EmoteCharacter>();
        }

        emoteCharacter.gameObject.SetActive(true);

        emoteCharacter.transform.parent = parentModel.transform;
        emoteCharacter.CharacterSize = minSize;

        emoteCharacter.gameObject.transform.localPosition = Vector3.zero;
        emoteCharacter.gameObject.transform.eulerAngles = Vector3.zero;

        // The model stays hidden until the player places it in AR, when HandleOnPlaceModel sizes
        // and shows it.
        emoteCharacter.gameObject.SetActive(false);

        // Requset ต่อไป
        RequestDataListEmotionMember(idCharacter);  // Request ListData Emotion
    }

    // Function 2 : Load ตัว Emotion
    private void RequestDataListEmotionMember(string _id)
    {
        // Both requests below run in parallel, and each handler calls
        // CheckDataHandleConfirmEmotion, so the counter shows when both have arrived in either
        // order.
        countDataHandle = 0;

        DataAPI.DR_DataListItemEmotionMember dataRequest = new DataAPI.DR_DataListItemEmotionMember();
        dataRequest.idCharacter = _id;
        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataListItemEmotionMember, DataAPI.DR_DataListItemEmotionMember>("test_items/API_DataList_Item_Emotion_Member",
                                                    dataRequest,
                                                    HandleDataListEmotionMember,
                                                    HandleFail<DataAPI.DataListItemEmotionMember>);

        DataAPI.DR_PlayerDataListItemEmotionMember dr_playerDataListItemEmotion = new DataAPI.DR_PlayerDataListItemEmotionMember();
        dr_playerDataListItemEmotion.idCharacter = _id;
        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListItem, DataAPI.DR_PlayerDataListItemEmotionMember>("test_player_items/API_Player_DataList_Item_Emotion_Member",
                                                    "p1",
                                                    dr_playerDataListItemEmotion,
                                                    HandleDataListPlayerEmotionMember,
                                                    HandleFail<DataAPI.PlayerDataListItem>);
    }

    private void HandleDataListEmotionMember(DataAPI.DataListItemEmotionMember _dataList)
    {
        listDataItemEmotion = _dataList.listData;

        CheckDataHandleConfirmEmotion();
    }

    private void HandleDataListPlayerEmotionMember(DataAPI.PlayerDataListItem _dataList)
    {
        listDataPlayerItem = _dataList.listData;

        CheckDataHandleConfirmEmotion();
    }

    private void CheckDataHandleConfirmEmotion()
    {
        countDataHandle++;

        // Continues only on the second arrival. Example: if the player list arrives first, the
        // count becomes 1 and nothing else happens; the catalogue then makes it 2 and the matching
        // runs.
        if(countDataHandle >= 2)
        {
            // Confirm Data
            for (int i = 0; i < listDataItemEmotion.Count; i++)
            {
                // Keeps catalogue emotions whose item id appears among the player's items. An
                // emotion is added once for each matching player entry, so duplicate ids in the
                // player list give duplicate entries.
                for (int j = 0; j < listDataPlayerItem.Count; j++)
                {
                    if (listDataItemEmotion[i].dataItem.idItem == listDataPlayerItem[j].dataItem.idItem)
                    {
                        listEmotion.Add(listDataItemEmotion[i].dataEmotion);
                    }
                }
            }

            // Set Btn UI
            uiPageARMember.SetBtnEmotion(false, false);

            // Requset ต่อไป
            RequestDataListVoiceMember(idCharacter);    // Request ListData Voice
        }
    }

    // Function 3 : Load ตัว Voice
    private void RequestDataListVoiceMember(string _id)
    {
        // Same two-response join as the emotion step, here feeding CheckDataHandleConfirmVoice.
        countDataHandle = 0;

        DataAPI.DR_DataListItemVoiceMember dataRequest = new DataAPI.DR_DataListItemVoiceMember();
        dataRequest.idCharacter = _id;
        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataListItemVoiceMember, DataAPI.DR_DataListItemVoiceMember>("test_items/API_DataList_Item_Voice_Member",
                                                    dataRequest,
                                                    HandleDataListVoiceMember,
                                                    HandleFail<DataAPI.DataListItemVoiceMember>);

        DataAPI.DR_PlayerDataListItemVoiceMember dr_playerDataListItemVoice = new DataAPI.DR_PlayerDataListItemVoiceMember();
        dr_playerDataListItemVoice.idCharacter = _id;
        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListItem, DataAPI.DR_PlayerDataListItemVoiceMember>("test_player_items/API_Player_DataList_Item_Voice_Member",
                                                    "p1",
                                                    dr_playerDataListItemVoice,
                                                    HandleDataListPlayerVoiceMember,
                                                    HandleFail<DataAPI.PlayerDataListItem>);
    }

    private void HandleDataListVoiceMember(DataAPI.DataListItemVoiceMember _dataList)
    {
        listDataItemVoice = _dataList.listData;

        CheckDataHandleConfirmVoice();
    }

    private void HandleDataListPlayerVoiceMember(DataAPI.PlayerDataListItem _dataList)
    {
        // Replaces the owned-item list from the emotion step, which has already been matched by
        // this point.
        listDataPlayerItem = _dataList.listData;

        CheckDataHandleConfirmVoice();
    }

    private void CheckDataHandleConfirmVoice()
    {
        countDataHandle++;

        // After both voice responses arrive, keeps the owned voices and then opens the page.
        if (countDataHandle >= 2)
        {
            // Confirm Data
            for (int i = 0; i < listDataItemVoice.Count; i++)
            {
                for (int j = 0; j < listDataPlayerItem.Count; j++)
                {
                    if (listDataItemVoice[i].dataItem.idItem == listDataPlayerItem[j].dataItem.idItem)
                    {
                        listVoice.Add(listDataItemVoice[i].dataVoice);
                    }
                }
            }

            // Set Btn UI
            uiPageARMember.SetBtnVoice(false, false);

            // แสดงผล UI
            SetUI(); 
        }
    }

    // Function 4 : แสดง UI หน้าจอ
    private void SetUI()
    {
        uiPageARMember.Init();
        // OpenPage closes the loading overlay started in PageBase.Init and plays the page's
        // opening animation.
        OpenPage();
    }

    #endregion

    #region ::::: CONTROL MODEL CHARACTER :::::

    // Function 1 : On Place Model
    public void HandleOnPlaceModel(GameObject _obj)
    {
        // แสดงผล Btn หน้าจอ
        // เช็ค Voice
        if (listVoice.Count > 0)
        {
            // Both buttons are shown once the model is placed; the second argument is true only
            // when the matching list has at least one entry.
            uiPageARMember.SetBtnVoice(true, true);
        }
        else
        {
            uiPageARMember.SetBtnVoice(true, false);
        }

        // เช็ค Emotion
        if (listEmotion.Count > 0)
        { 
            uiPageARMember.SetBtnEmotion(true, true);
        }
        else
        {
            uiPageARMember.SetBtnEmotion(true, false); 
        }

        // Btn Size
        uiPageARMember.SetSliderSize(true, true); 
        // Reapplies the last chosen size, which also shows the model and turns it toward the
        // camera.
        HandleOnClickSize(sizeSelect);
    }

    // Function 2 : On Click Size Model
    public void HandleOnClickSize(float _number)
    {
        Debug.Log("SET SIZE >>> " + _number);

        // A size change before the model has loaded is ignored, and sizeSelect keeps its old
        // value.
        if(emoteCharacter == null)
        {
            return;
        }

        sizeSelect = _number;
        // Example: a slider value of 2.5 gives 0.001 * 2.5 = 0.0025 on each axis.
        float s = minSize * sizeSelect;

        emoteCharacter.gameObject.SetActive(true);

        emoteCharacter.gameObject.transform.localScale = new Vector3(s, s, s);
        // The model stays hidden while its scale, position and rotation are reset, and is shown
        // again once it faces the camera.
        emoteCharacter.gameObject.SetActive(false);

        emoteCharacter.gameObject.transform.localPosition = Vector3.zero;
        emoteCharacter.gameObject.transform.eulerAngles = Vector3.zero;

        // Direction from the model to the AR camera with the height removed, so LookRotation turns
        // the model toward the camera only around the vertical axis.
        Vector3 vector3Axis = (cameraAR.transform.position - emoteCharacter.gameObject.transform.position);
        vector3Axis.y = 0;
        emoteCharacter.gameObject.transform.rotation = Quaternion.LookRotation(vector3Axis);

        emoteCharacter.gameObject.SetActive(true);

        // เล่น Animation ท่าทาง
        emoteCharacter.PlayAnim("Idle");
        // Each resize restarts the idle pose with a closed mouth, cutting off any emotion that is
        // playing.
        emoteCharacter.PlayMouth(Character.Animate.MouthAnimateKey.No_Talk, 1);
    }

    // Function 3 : On Click Btn Emotion
    public void HandleOnClickBtnEmotion()
    {
        if(emoteCharacter == null)
        {
            return;
        }

        // With no owned emotions the button does nothing, not even the click sound.
        if(listEmotion.Count == 0)
        {
            return;
        }

        // ปุ่มกด
        SoundControlScript.PlaySound("pressbtn");

        // Pressing the emotion button while its own list is open closes the list. If the voice
        // list is open instead, that list is refilled with emotions and moved to this button.
        if(indexModeList == 2)
        {
            uiListItemCollection.CloseUI();
            indexModeList = 0;
            return;
        }

        indexModeList = 2;

        // Position
        uiListItemCollection.gameObject.SetActive(true);
        // The popup list is placed at the emotion button's position.
        uiListItemCollection.gameObject.transform.position = uiPageARMember.btnEmotion.transform.position;

        // Data List
        dataUIListItemCollection = new UIListCollection.Data();

        uiListItemCollection.OpenUI();

        for (int i = 0; i < listEmotion.Count; i++)
        {
            ItemCollection.Data dataItemCollection = new ItemCollection.Data();
            dataItemCollection._txtName = listEmotion[i].nameEmotion.Get;
            dataItemCollection.ratingEmotion = listEmotion[i].indexRarity;
            dataItemCollection.idItemCollection = listEmotion[i].idEmotion;

            dataUIListItemCollection.listDataBoxCollection.Add(dataItemCollection);
        }

        // The filled data is handed to the list after OpenUI; entry ids are taken from idEmotion
        // so OnClickListItem can match them back.
        uiListItemCollection.Init(dataUIListItemCollection, ItemCollection.TypeDisplay.Emotion);
    }

    private void HandleEmotionEnd()
    {
        emoteCharacter.PlayMouth(Character.Animate.MouthAnimateKey.No_Talk, 1);
        // Callback for the end of an emotion animation: it blends back to Idle over 0.5 and closes
        // the mouth.
        emoteCharacter.PlayCrossFade("Idle", 0.5f);
    }

    // Function 4 : On Click Btn Voice
    public void HandleOnClickBtnVoice()
    {
        // Unlike the emotion button, this one does not check for a loaded model; it only needs at
        // least one owned voice.
        if (listVoice.Count == 0)
        {
            return;
        }

        // ปุ่มกด
        SoundControlScript.PlaySound("pressbtn");

        // Same toggle as the emotion button, using mode 1 for voices.
        if (indexModeList == 1)
        {
            uiListItemCollection.CloseUI();
            indexModeList = 0;
            return;
        }

        indexModeList = 1;

        // Position
        uiListItemCollection.gameObject.SetActive(true);
        uiListItemCollection.gameObject.transform.position = uiPageARMember.btnSound.transform.position;

        // Data List
        dataUIListItemCollection = new UIListCollection.Data();

        uiListItemCollection.OpenUI();

        for (int i = 0; i < listVoice.Count; i++)
        {
            ItemCollection.Data dataItemCollection = new ItemCollection.Data();
            dataItemCollection._txtName = listVoice[i].nameVoice.Get;
            dataItemCollection.ratingSound = listVoice[i].indexRarity;
            dataItemCollection.idItemCollection = listVoice[i].idVoice;

            dataUIListItemCollection.listDataBoxCollection.Add(dataItemCollection);
        }

        // Entry ids come from idVoice, and the list is shown as the Sound type.
        uiListItemCollection.Init(dataUIListItemCollection, ItemCollection.TypeDisplay.Sound);
    }

    /// <summary>
    /// Runs when the voice clip bundle has loaded; idVoice was set just before the load in
    /// OnClickListItem.
    /// </summary>
    private void HandleLoadVoiceComplete(AudioClip _audio)
    {
        // Close Loading
        AssetLoading.CloseLoading();

        // เพิ่มข้อมูลเสียง
        SoundControlScript.AddIdAndAudioSound(idVoice, _audio);

        // เล่นเสียง
        SoundControlScript.PlaySound(idVoice);
        // The talking mouth runs for the clip's length in seconds, so it stops when the audio
        // ends.
        emoteCharacter.PlayMouthTime(Character.Animate.MouthAnimateKey.SmileTalk, 0.5f, _audio.length);

        // ปิด List
        uiListItemCollection.CloseUI();
        // The list closes only once the clip is ready, so mode 1 stays set while the download
        // runs.
        indexModeList = 0;
    }

    // Function 4 : On Click List Selec
    public void OnClickListItem(string _id)
    {
        Debug.Log("This Item ID : " + _id);

        // The mode of the open list decides which collection the id is searched in. An id that is
        // not found leaves the list open and does nothing.
        if (indexModeList == 1)
        {
            for (int i = 0; i < listVoice.Count; i++)
            {
                // The bundle path is also used as the asset name, and download progress is shown
                // through AssetLoading.HandleLoading.
                if (listVoice[i].idVoice == _id)
                {
                    // เก็บชื่อเสียง
                    idVoice = listVoice[i].idVoice;

                    // เล่นเสียง
                    Bank.ConnectAssetBundles.LoadAssetBundle<AudioClip>("assetAudioVoice",     // ID Asset
                                                         listVoice[i].loadNameAssetAudio,      // Link Server
                                                         listVoice[i].loadNameAssetAudio,      // Name Asset
                                                         listVoice[i].versionAsset,            // Version
                                                         AssetLoading.HandleLoading,           // Call back loading progress
                                                         HandleLoadVoiceComplete,
                                                         HandleAssetFail<AudioClip>);

                    break;
                }
            }
        }

        // This check runs after the voice one. A voice match leaves mode 1 in place, so this
        // branch is skipped.
        if (indexModeList == 2)
        {
            for (int i = 0; i < listEmotion.Count; i++)
            {
                if (listEmotion[i].idEmotion == _id)
                {
                    // เล่น Animation ท่าทาง
                    emoteCharacter.PlayMouth(Character.Animate.MouthAnimateKey.Smile, 1);
                    // The emotion animation plays with HandleEmotionEnd as its end callback, which
                    // returns the model to Idle.
                    emoteCharacter.PlayAnim(listEmotion[i].nameAnimate, HandleEmotionEnd);

                    // ปิด List
                    uiListItemCollection.CloseUI();
                    indexModeList = 0;
                    break;
                }
            }
        }
    }

    #endregion

    #region ::::: CLOSE PAGE :::::

    public override void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4f, bool _isUpdateBack = false)
    {
        // ปิด Popup list ถ้าเปิดค้างไว้
        if (uiListItemCollection.gameObject.activeSelf)
        {
            // The list is closed only when it is showing and a mode is set, so a list already
            // closed by a selection is not closed again.
            if(indexModeList != 0)
            {
                uiListItemCollection.CloseUI();
            }
        }

        // Passes the page, scene and switch time to PageBase, which cancels pending requests and
        // plays the close animation.
        base.ClosePage(_page, _scene, _timeSwitchUI);
    }

    #endregion
}
