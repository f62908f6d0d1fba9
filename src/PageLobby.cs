/*
 * Runs the lobby screen as a chain of asynchronous callbacks. Player data comes first, then an
 * optional background texture, and then the page opens. Once it has opened, the character model is
 * loaded and placed. After the tutorial the chain checks a one-time login reward flag and any
 * album unlock, then loads the lobby notices and the emotion and voice lists. Each of those two
 * lists joins a catalog response with the player's owned items, using a counter that waits for
 * both replies. The field indexModeList records which popup list is open, and the click handlers
 * and ClosePage all read it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static DataAPI;
using DataStruct;
using Bank;
using DataPlayerItem = DataStruct.DataPlayerItem;
using DataCardModel = DataAPI.DataCardModel;

public class PageLobby : PageBase
{
    /// <summary>
    /// Holds the lobby UI. Response handlers fill dataUI and then ask this component to refresh
    /// from it.
    /// </summary>
    private UIPageLobby uiPageLobby;
    private UIPageLobby.Data dataUI;
    /// <summary>
    /// Used without a null check in LoadBackgroundLobby and HandleAssetBgComplete, so it must be
    /// assigned before player data arrives.
    /// </summary>
    public BackgroundLobby backgroundLobby;
    /// <summary>
    /// A single popup list serves both voices and emotions. It is moved onto whichever button
    /// opened it and refilled on each open.
    /// </summary>
    public UIListCollection uiListItemCollection;
    public UIListCollection.Data dataUIListItemCollection;

    private DataPlayer dataPlayer;
    /// <summary>
    /// Null until the first model load completes, and OnClickEmotion and OnClickVoice return early
    /// while it is null. After that it is reused, and CloseFinish only hides it.
    /// </summary>
    private EmoteCharacter emoteCharacter;
    /// <summary>
    /// Used as the asset name when the model bundle is loaded in HandleDataCardModel.
    /// </summary>
    private string nameAssetModelLobby;
    private string idCharacterLobby;
    private string idBackground;

    //Handle Emote
    private int countDataHandle;
    public List<DataItemEmotionMember> listDataItemEmotion;
    /// <summary>
    /// Shared by the emotion and voice phases. The voice response overwrites it after the emotion
    /// join has already consumed it.
    /// </summary>
    public List<DataPlayerItem> listDataPlayerItem;
    public List<DataItemVoiceMember> listDataItemVoice;
    /// <summary>
    /// Created in Init and only appended to by the join steps. OnClickEmotion and OnClickListItem
    /// read from it.
    /// </summary>
    private List<DataEmotion> listEmotion;
    private List<DataVoice> listVoice;
    /// <summary>
    /// 0 means no list is open, 1 means the voice list is open and 2 means the emotion list is
    /// open.
    /// </summary>
    private int indexModeList;
    /// <summary>
    /// Set in OnClickListItem before the voice bundle is requested, then used as the sound key when
    /// the clip arrives.
    /// </summary>
    private string idVoice;
    

    /// <summary>
    /// Fields are reset before LoadDataPlayer starts the callback chain, because later handlers
    /// append to these lists and read these values.
    /// </summary>
    public override void Init()
    {
        base.Init();

        uiPageLobby = this.uiBase.GetComponent<UIPageLobby>();
        dataUI = new UIPageLobby.Data();
        uiPageLobby.Init(dataUI);

        this.indexModeList = 0;
        this.idVoice = "";
        this.listEmotion = new List<DataEmotion>();
        this.listVoice = new List<DataVoice>();

        SoundControlScript.PlaySoundMusic("bgMusic2");

        // Every later step of the lobby setup hangs off this request's success callback.
        this.LoadDataPlayer();
    }

    private void LoadDataPlayer()
    {
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", this.HandlePlayerDataPlayer, this.HandleFail);
    }

    private void HandlePlayerDataPlayer(PlayerDataPlayer _data)
    {
        // Keeps the model asset name, character id and background id for the later requests.
        this.dataPlayer = _data.data;
        this.nameAssetModelLobby = this.dataPlayer.nameAssetModelLobby;
        this.idCharacterLobby = this.dataPlayer.idCharacter;
        this.idBackground = this.dataPlayer.idBackgroundLobby;

        this.LoadBackgroundLobby();
    }

    private void LoadBackgroundLobby()
    {
        // With no background id the default background is applied and the page opens at once,
        // without any request.
        if (string.IsNullOrEmpty(this.idBackground))
        {
            this.backgroundLobby.SetBackgroundLobby();

            this.OpenPage();
        }
        else
        {
            // The whole background catalog is fetched, and the entry matching idBackground is
            // picked out locally in HandleDataListBG.
            Bank.ConnectAPI.RequestAPI<DataListItemBackgroundLobby>("test_items/API_DataList_Item_BackgroundLobby", this.HandleDataListBG, this.HandleFail);
        }
    }

    private void HandleDataListBG(DataListItemBackgroundLobby _dataList)
    {
        // If no entry matches, the loop below leaves this fresh instance in place for the check
        // that follows.
        DataBackgroundLobby dataBg = new DataBackgroundLobby();

        // Linear search in which the first entry with a matching id wins.
        for (int i = 0; i < _dataList.listData.Count; i++)
        {
            if (this.idBackground == _dataList.listData[i].dataBackgroundLobby.idBackgroundLobby)
            {
                dataBg = _dataList.listData[i].dataBackgroundLobby;
                break;
            }
        }

        // When no usable entry was found, the page opens without calling SetBackgroundLobby.
        if (!string.IsNullOrEmpty(dataBg.idBackgroundLobby))
        {
            // loadNameAssetImage serves as both the asset name and the second name argument. No
            // progress callback is passed for the background.
            Bank.ConnectAssetBundles.LoadAssetBundle<Texture2D>("assetImageBackground", dataBg.loadNameAssetImage, dataBg.loadNameAssetImage, dataBg.versionAssetImage, null, this.HandleAssetBgComplete, this.HandleAssetFail);
        }
        else
        {
            this.OpenPage();
        }
    }

    private void HandleAssetBgComplete(Texture2D _texture)
    {
        this.backgroundLobby.SetBackgroundLobby(_texture);
        this.OpenPage();
    }

    /// <summary>
    /// The base completion is held back and runs only at the end of HandleLoadModelComplete, once
    /// the model has been placed.
    /// </summary>
    protected override void OpenFinish()
    {
        AssetLoading.LockTouchScreen(false);
        AssetLoading.LoadingDefault("Load model lobby...");
        this.LoadModelCharacter();
    }

    private void LoadModelCharacter()
    {
        // The request parameter names the bundle in which the card model data is looked up.
        DR_DataCardModel dr = new DR_DataCardModel();
        dr.nameAssetBundle = "asset_mc";

        Bank.ConnectAPI.RequestAPIParam<DataCardModel, DR_DataCardModel>("test_card_models/API_Data_CardModel", dr, this.HandleDataCardModel, this.HandleFail);
    }

    private void HandleDataCardModel(DataCardModel _data)
    {
        // The asset name comes from the player's nameAssetModelLobby rather than from the card
        // response. Load progress is reported through AssetLoading.HandleLoading.
        Bank.ConnectAssetBundles.LoadAssetBundle<GameObject>("assetModelCharacter", _data.data.loadNameAssetModel, this.nameAssetModelLobby, _data.data.versionAsset, AssetLoading.HandleLoading, this.HandleLoadModelComplete, this.HandleAssetFail);
    }

    private void HandleLoadModelComplete(GameObject _obj)
    {
        AssetLoading.CloseLoading();

        // When the page is entered again, the existing instance is reused and the newly loaded
        // object is not instantiated.
        if (this.emoteCharacter == null)
        {
            this.emoteCharacter = GameObject.Instantiate(_obj).GetComponent<EmoteCharacter>();
        }
        this.emoteCharacter.gameObject.SetActive(true);
        // Placed 50 units along z and turned 180 degrees about the y axis, then set to idle with a
        // closed mouth.
        this.emoteCharacter.gameObject.transform.position = new Vector3(0.0f, 0.0f, 50f);
        this.emoteCharacter.gameObject.transform.eulerAngles = new Vector3(0.0f, 180f, 0.0f);
        this.emoteCharacter.PlayAnim("Idle02", null);
        this.emoteCharacter.PlayMouth(Character.Animate.MouthAnimateKey.No_Talk, 1f);

        // Finishing the base open here means the page counts as open only after the model is
        // visible.
        base.OpenFinish();
    }

    protected override void FinishTutorial()
    {
        base.FinishTutorial();

        // The post-tutorial chain runs login reward, then album unlock check, then lobby data.
        this.CheckLoginReward();
    }

    private void CheckLoginReward()
    {
        bool isLoginRewardShown = false;

        // The stored flag defaults to false, so the reward popup shows when the flag has never
        // been saved.
        isLoginRewardShown = ClientData.GetData<bool>("isLoginReward", false, true);

        if (isLoginRewardShown == false)
        {//first add login

            // The flag is written before the popup opens, so for this stored data the popup
            // appears once even if the page is left early.
            ClientData.SetData<bool>("isLoginReward", true, true);

            // Closing the popup calls ClosePopUpLoginReward, which continues the chain.
            this.CallPopupPage(OrderPages.EPage.PageLoginReward, this.ClosePopUpLoginReward, false);
        }
        else
        {
            // Called directly so that both branches reach the album check the same way.
            this.ClosePopUpLoginReward(true);
        }
    }

    /// <summary>
    /// The confirm argument is ignored, so any way of closing the reward popup leads on to the
    /// album check.
    /// </summary>
    private void ClosePopUpLoginReward(bool _isconfirm)
    {
        AssetLoading.LoadingDefault("Checking data...");

        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataCheckUnlockAlbumPlay>("test_player_album_plays/API_Player_Check_Unlock_AlbumPlay", "p1", this.HandlePlayerDataCheckUnlockAlbumPlay, this.HandleFail);
    }

    private void HandlePlayerDataCheckUnlockAlbumPlay(PlayerDataCheckUnlockAlbumPlay _data)
    {
        AssetLoading.CloseLoading();

        // On unlock, a message box shows the localized text followed by the album name on a new
        // line. Its message and type are handed over through ClientData.
        if (_data.data.isUnlock == true)
        {
            ClientData.SetData<string>("strMessage", this.langUnlockAlbum.Get + "\n" + _data.data.dataAlbumPlay.nameAlbumPlay.Get, true);
            ClientData.SetData<int>("indexTypeMessage", 1, true);
            this.CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopupMessage, false);
        }
        else
        {
            // Both branches meet at LoadDataLobby, the unlock case through
            // HandleClosePopupMessage.
            this.LoadDataLobby();
        }
    }

    private void HandleClosePopupMessage(bool _isConfirm)
    {
        this.LoadDataLobby();
    }

    /// <summary>
    /// The four requests are sent in parallel and their handlers each write a separate notice field
    /// before refreshing. Arrival order therefore does not affect the final notices.
    /// </summary>
    private void LoadDataLobby()
    {
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataDailyQuest>("test_player_daily_quests/API_Player_Data_DailyQuest", "p1", this.HandlePlayerDataDailyQuest, this.HandleFail);
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListGift>("test_player_gifts/API_Player_DataList_Gift", "p1", this.HandlePlayerDataListGift, this.HandleFail);
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListMessage>("test_player_messages/API_Player_DataList_Message", "p1", this.HandlePlayerDataListMessage, this.HandleFail);
        Bank.ConnectAPI.RequestAPI<DataListPromotionGacha>("test_promotion_gachas/API_DataList_PromotionGacha", this.HandleDataListPromotionGacha, this.HandleFail);

        // Emotion data is requested here, and the voice requests follow only after the emotion
        // join has finished.
        this.RequestDataListEmotionMember(this.idCharacterLobby);
    }

    private void HandlePlayerDataDailyQuest(PlayerDataDailyQuest _data)
    {
        // Quest notice shows completed against maximum, for example 3 of 5.
        this.dataUI.noticeQuest = _data.data.GetCompleteQuest;
        this.dataUI.noticeMaxQuest = _data.data.GetMaxQuest;

        this.uiPageLobby._SetNotice();
    }

    private void HandlePlayerDataListGift(PlayerDataListGift _dataList)
    {
        // The gift notice is the number of gift entries, read or not.
        this.dataUI.noticeGift = _dataList.listData.Count;

        this.uiPageLobby._SetNotice();
    }

    private void HandlePlayerDataListMessage(PlayerDataListMessage _dataList)
    {
        int tmpNotice = 0;

        // Counts only unread messages. For example, three messages with one read give a notice of
        // 2.
        for (int i = 0; i < _dataList.listData.Count; i++)
        {
            if (_dataList.listData[i].isRead == false)
            {
                tmpNotice++;
            }
        }
        this.dataUI.noticeInbox = tmpNotice;

        this.uiPageLobby._SetNotice();
    }

    private void HandleDataListPromotionGacha(DataListPromotionGacha _dataList)
    {
        // A new snap object replaces the previous promotion data on every response.
        this.dataUI.dataLobbySnap = new UILobbySnap.Data();
        string tmpStrNews = "";

        for (int i = 0; i < _dataList.listData.Count; i++)
        {
            UIPageLobbyPromotion.Data tmpDataPromotion = new UIPageLobbyPromotion.Data();
            tmpDataPromotion.idNews = _dataList.listData[i].idPromotionGacha;


            // Overwritten on each pass, so the news feed shows the last promotion's text, or an
            // empty string when the list is empty.
            tmpStrNews = _dataList.listData[i].namePromotion.Get + "  :  " + _dataList.listData[i].detailPromotion.Get;

            //Load Image
            ConnectTexture2D.LoadTexture2D("thumbnailPromotion", _dataList.listData[i].loadNameImage, tmpDataPromotion.helperTexture2D.HandleTexture2D, this.HandleFailTexture);

            // The entry is added before its thumbnail has loaded, and the texture arrives later
            // through the entry's own helper.
            this.dataUI.dataLobbySnap.listDataPromotion.Add(tmpDataPromotion);
        }

        //default set
        this.uiPageLobby._SetPromotion(this.dataUI.dataLobbySnap);
        // Receives only the final value of tmpStrNews built in the loop.
        this.uiPageLobby._SetNewsFeed(tmpStrNews);
    }

    private void HandleFailTexture(string _error)
    {
        Debug.Log(_error);
    }

    private void RequestDataListEmotionMember(string _id)
    {
        // Reset before both requests are sent. Each of the two handlers increments it once in
        // CheckDataHandleConfirmEmotion.
        this.countDataHandle = 0;

        DR_DataListItemEmotionMember dr = new DR_DataListItemEmotionMember();
        dr.idCharacter = _id;
        // The catalog request lists every emotion item for this character.
        Bank.ConnectAPI.RequestAPIParam<DataListItemEmotionMember, DR_DataListItemEmotionMember>("test_items/API_DataList_Item_Emotion_Member", dr, this.HandleDataListEmotionMember, this.HandleFail);

        DR_PlayerDataListItemEmotionMember drPlayer = new DR_PlayerDataListItemEmotionMember();
        drPlayer.idCharacter = _id;
        // The player request lists the items the player owns for this character.
        Bank.ConnectAPI.RequestAPIParamPlayer<PlayerDataListItem, DR_PlayerDataListItemEmotionMember>("test_player_items/API_Player_DataList_Item_Emotion_Member", "p1", drPlayer, this.HandleDataListPlayerEmotionMember, this.HandleFail);
    }

    private void HandleDataListEmotionMember(DataListItemEmotionMember _dataList)
    {
        // The response is only stored here. The join runs once both lists are present.
        this.listDataItemEmotion = _dataList.listData;

        this.CheckDataHandleConfirmEmotion();
    }

    private void HandleDataListPlayerEmotionMember(PlayerDataListItem _dataList)
    {
        this.listDataPlayerItem = _dataList.listData;

        this.CheckDataHandleConfirmEmotion();
    }

    private void CheckDataHandleConfirmEmotion()
    {
        // Responses can arrive in either order. The first reply raises the count to 1 and returns,
        // and the second raises it to 2 and runs the join.
        this.countDataHandle++;
        if (this.countDataHandle >= 2)
        {
            // Nested join keeps each catalog emotion whose idItem matches an owned item. An owned
            // item listed twice would add the same emotion twice.
            for (int i = 0; i < this.listDataItemEmotion.Count; i++)
            {

                for (int j = 0; j < this.listDataPlayerItem.Count; j++)
                {
                    if (this.listDataItemEmotion[i].dataItem.idItem == this.listDataPlayerItem[j].dataItem.idItem)
                    {
                        this.listEmotion.Add(this.listDataItemEmotion[i].dataEmotion);
                    }

                }

            }

            // The emotion button state depends on whether the player owns at least one emotion for
            // this character.
            if (this.listEmotion.Count > 0)
            {
                this.uiPageLobby._SetEmotion(true);
            }
            else
            {
                this.uiPageLobby._SetEmotion(false);
            }

            // Started only after the emotion join, because the voice phase resets countDataHandle
            // and overwrites listDataPlayerItem.
            this.RequestDataListVoiceMember(this.idCharacterLobby);
        }
    }

    private void RequestDataListVoiceMember(string _id)
    {
        // Reset again for the voice pair, using the same two-response counting as the emotion
        // phase.
        this.countDataHandle = 0;

        DR_DataListItemVoiceMember dr = new DR_DataListItemVoiceMember();
        dr.idCharacter = _id;
        Bank.ConnectAPI.RequestAPIParam<DataListItemVoiceMember, DR_DataListItemVoiceMember>("test_items/API_DataList_Item_Voice_Member", dr, this.HandleDataListVoiceMember, this.HandleFail);

        DR_PlayerDataListItemVoiceMember drPlayer = new DR_PlayerDataListItemVoiceMember();
        drPlayer.idCharacter = _id;
        Bank.ConnectAPI.RequestAPIParamPlayer<PlayerDataListItem, DR_PlayerDataListItemVoiceMember>("test_player_items/API_Player_DataList_Item_Voice_Member", "p1", drPlayer, this.HandleDataListPlayerVoiceMember, this.HandleFail);
    }

    private void HandleDataListVoiceMember(DataListItemVoiceMember _dataList)
    {
        this.listDataItemVoice = _dataList.listData;

        this.CheckDataHandleConfirmVoice();
    }

    private void HandleDataListPlayerVoiceMember(PlayerDataListItem _dataList)
    {
        // Replaces the emotion phase's owned items. That is fine because the emotion join has
        // already finished by the time this request is sent.
        this.listDataPlayerItem = _dataList.listData;

        this.CheckDataHandleConfirmVoice();
    }

    private void CheckDataHandleConfirmVoice()
    {
        this.countDataHandle++;
        // The join runs once both voice responses have arrived, whatever their order.
        if (this.countDataHandle >= 2)
        {
            // Same join by idItem as the emotions, producing the voices the player owns.
            for (int i = 0; i < this.listDataItemVoice.Count; i++)
            {

                for (int j = 0; j < this.listDataPlayerItem.Count; j++)
                {
                    if (this.listDataItemVoice[i].dataItem.idItem == this.listDataPlayerItem[j].dataItem.idItem)
                    {
                        this.listVoice.Add(this.listDataItemVoice[i].dataVoice);
                    }

                }

            }

            if (this.listVoice.Count > 0)
            {
                this.uiPageLobby._SetVoice(true);
            }
            else
            {
                this.uiPageLobby._SetVoice(false);
            }
        }
    }

    public override void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4f, bool _isUpdateBack = false)
    {
        // Any open voice or emotion list is closed before leaving. The base call is always given
        // false for _isUpdateBack, whatever the caller passed.
        if (this.uiListItemCollection.gameObject.activeSelf == true && this.indexModeList != 0)
        {
            this.uiListItemCollection.CloseUI(null);
        }

        base.ClosePage(_page, _scene, _timeSwitchUI, false);
    }

    protected override void CloseFinish()
    {
        // The model is hidden rather than destroyed so that HandleLoadModelComplete can reuse it
        // on the next open.
        if (this.emoteCharacter != null)
        {
            this.emoteCharacter.gameObject.SetActive(false);
        }
        base.CloseFinish();
    }

    /// <summary>
    /// Each navigation button plays the click sound, then closes this page and names the target
    /// page and scene.
    /// </summary>
    public void OnClickDress()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1f);

        this.ClosePage(OrderPages.EPage.PageSetupLobby, OrderPages.EScene.Design, 0.4f, false);
    }

    public void OnClickQuest()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1f);

        this.ClosePage(OrderPages.EPage.PageDailyQuest, OrderPages.EScene.None, 0.4f, false);
    }

    public void OnClickGift()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1f);

        this.ClosePage(OrderPages.EPage.PageGift, OrderPages.EScene.None, 0.4f, false);
    }

    public void OnClickInbox()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1f);

        this.ClosePage(OrderPages.EPage.PageInBox, OrderPages.EScene.None, 0.4f, false);
    }

    public void HandleOnClickLetDance()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1f);

        this.ClosePage(OrderPages.EPage.PageDance, OrderPages.EScene.SelectDance, 0.4f, false);
    }

    public void HandleOnClickChallenge()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1f);

        this.ClosePage(OrderPages.EPage.PageSelectChallenge, OrderPages.EScene.SelectDance, 0.4f, false);
    }

    private void HandheldClosePopup()
    {
        Debug.Log("Close");
    }

    public void OnClickEmotion()
    {
        // Both lists drive the model, so nothing happens before it has loaded or when the player
        // owns no emotions.
        if (this.emoteCharacter == null)
            return;

        if (this.listEmotion.Count == 0)
            return;

        SoundControlScript.PlaySound("pressbtn", false, -1f);
        // Toggle behavior: a second press closes the emotion list. A press while the voice list is
        // open switches the popup to emotions and rebuilds it.
        if (this.indexModeList == 2)
        {//close
            this.uiListItemCollection.CloseUI(null);
            this.indexModeList = 0;
        }
        else
        {
            this.indexModeList = 2;

            this.uiListItemCollection.gameObject.SetActive(true);
            // The shared popup is moved onto the emotion button.
            this.uiListItemCollection.gameObject.transform.position = this.uiPageLobby.emotionBtn.transform.position;

            // A new data object is built on each open, so the list always reflects the current
            // listEmotion.
            this.dataUIListItemCollection = new UIListCollection.Data();
            this.uiListItemCollection.OpenUI(null);

            for (int i = 0; i < this.listEmotion.Count; i++)
            {
                ItemCollection.Data tmpDataItem = new ItemCollection.Data();
                tmpDataItem._txtName = this.listEmotion[i].nameEmotion.Get;
                tmpDataItem.ratingEmotion = this.listEmotion[i].indexRarity;
                tmpDataItem.idItemCollection = this.listEmotion[i].idEmotion;
                this.dataUIListItemCollection.listDataBoxCollection.Add(tmpDataItem);
            }

            // Emotion display mode shows ratingEmotion. Item clicks come back through
            // OnClickListItem with idItemCollection.
            this.uiListItemCollection.Init(this.dataUIListItemCollection, ItemCollection.TypeDisplay.Emotion);
        }
    }

    /// <summary>
    /// Passed as the end callback of an emotion animation. It closes the mouth and crossfades back
    /// to idle over 0.5.
    /// </summary>
    private void HandleEmotionEnd()
    {
        this.emoteCharacter.PlayMouth(Character.Animate.MouthAnimateKey.No_Talk, 1f);
        this.emoteCharacter.PlayCrossFade("Idle02", 0.5f);
    }

    public void OnClickVoice()
    {
        // Voices move the model's mouth, so they are blocked until it has loaded.
        if (this.emoteCharacter == null)
            return;

        // Nothing opens when the player owns no voices.
        if (this.listVoice.Count == 0)
            return;

        SoundControlScript.PlaySound("pressbtn", false, -1f);
        // Same toggle as OnClickEmotion, using mode 1 and the voice button's position.
        if (this.indexModeList == 1)
        {//close
            this.uiListItemCollection.CloseUI(null);
            this.indexModeList = 0;
        }
        else
        {
            this.indexModeList = 1;

            this.uiListItemCollection.gameObject.SetActive(true);
            this.uiListItemCollection.gameObject.transform.position = this.uiPageLobby.voiceBtn.transform.position;

            this.dataUIListItemCollection = new UIListCollection.Data();
            this.uiListItemCollection.OpenUI(null);

            for (int i = 0; i < this.listVoice.Count; i++)
            {
                ItemCollection.Data tmpDataItem = new ItemCollection.Data();
                tmpDataItem._txtName = this.listVoice[i].nameVoice.Get;
                tmpDataItem.ratingSound = this.listVoice[i].indexRarity;
                tmpDataItem.idItemCollection = this.listVoice[i].idVoice;
                this.dataUIListItemCollection.listDataBoxCollection.Add(tmpDataItem);
            }

            // Sound display mode shows ratingSound for each voice.
            this.uiListItemCollection.Init(this.dataUIListItemCollection, ItemCollection.TypeDisplay.Sound);
        }
    }

    private void HandleLoadVoiceComplete(AudioClip _audio)
    {
        AssetLoading.CloseLoading();

        // The clip is registered under the id chosen in OnClickListItem, then played by that id.
        SoundControlScript.AddIdAndAudioSound(idVoice, _audio);
        SoundControlScript.PlayVoice(this.idVoice, false);
        // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1. Talk or
        // SmileTalk is each picked half the time.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            // The mouth animates for exactly the clip length. For a 2.4 second clip, it talks for
            // 2.4 seconds with a 0.5 fade.
            this.emoteCharacter.PlayMouthTime(Character.Animate.MouthAnimateKey.Talk, 0.5f, _audio.length);
        }
        else
        {
            this.emoteCharacter.PlayMouthTime(Character.Animate.MouthAnimateKey.SmileTalk, 0.5f, _audio.length);
        }

        // The list closes only once the clip has loaded, and the mode returns to 0.
        this.uiListItemCollection.CloseUI(null);
        this.indexModeList = 0;
    }

    /// <summary>
    /// Routes the clicked id by the open mode: 1 searches voices, 2 searches emotions, and 0 does
    /// nothing. The first match ends the search.
    /// </summary>
    public void OnClickListItem(string _id)
    {
        Debug.Log("This Item ID : " + _id);
        if (this.indexModeList == 1)
        {//voice
            for (int i = 0; i < this.listVoice.Count; i++)
            {
                if (this.listVoice[i].idVoice == _id)
                {
                    this.idVoice = this.listVoice[i].idVoice;
                    //fetching asset
                    Bank.ConnectAssetBundles.LoadAssetBundle<AudioClip>("assetAudioVoice", this.listVoice[i].loadNameAssetAudio, this.listVoice[i].loadNameAssetAudio, this.listVoice[i].versionAsset, AssetLoading.HandleLoading, this.HandleLoadVoiceComplete, this.HandleAssetFail);
                    // The voice list stays open while the bundle loads, and
                    // HandleLoadVoiceComplete closes it.
                    break;
                }
            }
        }
        else if (this.indexModeList == 2)
        {//animate
            for (int i = 0; i < this.listEmotion.Count; i++)
            {
                if (this.listEmotion[i].idEmotion == _id)
                {
                    // The mouth is set at random to closed or smiling before the emotion animation
                    // starts.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        this.emoteCharacter.PlayMouth(Character.Animate.MouthAnimateKey.No_Talk, 1f);
                    }
                    else
                    {
                        this.emoteCharacter.PlayMouth(Character.Animate.MouthAnimateKey.Smile, 1f);
                    }
                    // The emotion plays right away, and HandleEmotionEnd returns the model to idle
                    // when it ends.
                    this.emoteCharacter.PlayAnim(this.listEmotion[i].nameAnimate, this.HandleEmotionEnd);
                    this.uiListItemCollection.CloseUI(null);
                    // Resetting the mode lets the next button press reopen a list instead of being
                    // read as a close.
                    this.indexModeList = 0;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The clicked id is not used, so every promotion opens the same gacha page and scene.
    /// </summary>
    public void OnClickPromotion(string _id)
    {
        SoundControlScript.PlaySound("pressbtn", false, -1f);

        this.ClosePage(OrderPages.EPage.PageGacha, OrderPages.EScene.Gacha, 0.4f, false);
    }

    //Language
    private DataLanguage langUnlockAlbum = new DataLanguage() { en = "Congratulations. You have received new album.", th = "ยินดีด้วย คุณได้รับอัลบั้มใหม่" };
}
