/*
 * Shows one member card read from client data under "CardSelect", with its stats, skills, owned
 * emotions and voices, an optional 3D model and a lock toggle. Init starts two independent request
 * chains: the emotion pair then the voice pair, and the center skill then the passive skill. The
 * skill chain ends in OnLoadDetailPlayerCard, which builds the UI data and opens the page. Each
 * request pair shares one response counter and waits for both replies before matching catalog
 * items against items the player owns. The lock state is captured at Init and sent to the server
 * only at close, before the stored target page and scene are switched to.
 */
using UnityEngine;
using System.Collections.Generic;
using Character.Animate;
using System;
using Key = Character.Animate.MouthAnimateKey;
using static DataAPI;
using DataStruct;
using DataCenterSkill = DataAPI.DataCenterSkill;
using DataPassiveSkill = DataAPI.DataPassiveSkill;
using DataCardModel = DataAPI.DataCardModel;
using DataPlayerItem = DataStruct.DataPlayerItem;

/// <summary>
/// Sub script pageDetail_Member
/// </summary>
public class PageDetailMember : PageBase
{
    #region Value
    /// <summary>
    /// Taken from uiBase in Init; every visual change on this page goes through it.
    /// </summary>
    private UiPageDetailMember uiDetailMember;
    /// <summary>
    /// Rebuilt on each OnLoadDetailPlayerCard run, so edits made elsewhere don't survive a
    /// detail/status switch.
    /// </summary>
    public UiPageDetailMember.Data dataUI; // data ui card

    public UIListCollection uiListItemCollection;
    /// <summary>
    /// Rebuilt each time the voice or emotion list is opened.
    /// </summary>
    public UIListCollection.Data dataUIListItemCollection;

    /// <summary>
    /// Skill responses are written into its dataMemberCard, and OnLoadDetailPlayerCard reads them
    /// back from there.
    /// </summary>
    public DataPlayerMemberCard dataPlayerCard;

    /// <summary>
    /// Null until the first model load finishes; each later load destroys the previous instance
    /// before creating a new one.
    /// </summary>
    public EmoteCharacter emoteCharacter; // emote character
    private string idCharacterLobby; // id character lobby
    /// <summary>
    /// Responses received for the current request pair; reset to 0 before each pair is sent, and
    /// the pair counts as done at 2.
    /// </summary>
    private int countDataHandle; // count handle data

    // item emotion & voice
    public List<DataItemEmotionMember> listDataItemEmotion;
    /// <summary>
    /// Owned items for whichever pair answered last; the voice response overwrites the emotion one
    /// after the emotion filter has used it.
    /// </summary>
    public List<DataPlayerItem> listDataPlayerItem;
    public List<DataItemVoiceMember> listDataItemVoice;
    /// <summary>
    /// Filtered lists are only appended to; Init creates them empty.
    /// </summary>
    public List<DataEmotion> listEmotion;
    public List<DataVoice> listVoice;
    /// <summary>
    /// 0 means the item list is closed, 1 means it shows voices, 2 means it shows emotions;
    /// OnClickListItem uses it to tell what a clicked id refers to.
    /// </summary>
    private int indexModeList;

    /// <summary>
    /// Set in OnClickListItem before the clip load starts, and used as the key when the loaded clip
    /// is registered and played.
    /// </summary>
    private string idVoice;


    // is show card fill
    private bool isMode3D;
    /// <summary>
    /// True picks the detail display and false picks the status display; it starts false, so the
    /// first opening shows status.
    /// </summary>
    private bool isSelectDetail; // is select detail
    private bool isRelationShow; // is relation Show is gameObject
    // is select status lock
    private bool isInitLockCard;

    // end switch scene 
    private OrderPages.EPage pageClose;
    /// <summary>
    /// Stored by ClosePage because the lock update callback has no way to receive the target page
    /// and scene.
    /// </summary>
    private OrderPages.EScene sceneClose;

    #endregion

    #region Init

    /// <summary>
    /// The emotion and voice requests and the skill requests are sent back to back, and each chain
    /// continues from its own callbacks.
    /// </summary>
    public override void Init()
    {
        base.Init();

        uiDetailMember = uiBase.GetComponent<UiPageDetailMember>();

        dataUI = new UiPageDetailMember.Data();

        // The card is picked on another page and handed over through client data.
        dataPlayerCard = Bank.ClientData.GetData("CardSelect", new DataPlayerMemberCard(), true);

        // new case
        listEmotion = new List<DataEmotion>();
        listVoice = new List<DataVoice>();

        // Used for the emotion pair here and read again from this field when the voice pair
        // starts.
        idCharacterLobby = dataPlayerCard.GetDataCharacter.idCharacter;

        // is not 3d mode
        isMode3D = false;
        // is select detail
        isSelectDetail = false;

        // status lock
        isInitLockCard = dataPlayerCard.isLock;

        // set list item - emotion - voice to close
        uiListItemCollection.gameObject.SetActive(false);
        indexModeList = 0;

        idVoice = "";

        isRelationShow = false;

        // open Ui Card
        uiDetailMember.cardFull.gameObject.SetActive(true);

        // Started before LoadSkill, but neither chain waits for the other.
        RequestDataListEmotionMember(idCharacterLobby);

        // open api skill center & skill passive
        LoadSkill();
    }

    #region ApiSkill

    /// <summary>
    /// Shows the loading indicator. The center skill request is skipped when the card has no center
    /// skill id, and both paths continue into LoadPassiveSkill.
    /// </summary>
    private void LoadSkill()
    {
        AssetLoading.LoadingDefault("Load data skill...");

        string _idCenterSkill = dataPlayerCard.dataMemberCard.idCenterSkill;

        if (!string.IsNullOrEmpty(_idCenterSkill))
        {
            LoadDataCenterSkill(_idCenterSkill);
        }
        else
        {
            LoadPassiveSkill();
        }
    }


    private void LoadDataCenterSkill(string _id)
    {
        DR_DataCenterSkill _parameter = new DR_DataCenterSkill();
        _parameter.idCenterSkill = _id;
        // On success HandleDataCenterSkill moves the chain on; on failure HandleFail is called
        // instead, and the passive step is not reached from this method.
        Bank.ConnectAPI.RequestAPIParam<DataCenterSkill, DR_DataCenterSkill>("test_center_skills/" + "API_Data_CenterSkill",
            _parameter, HandleDataCenterSkill, HandleFail);
    }

    private void HandleDataCenterSkill(DataCenterSkill _data)
    {
        // Stored on the card so that OnLoadDetailPlayerCard can read dataCenterSkill from it.
        dataPlayerCard.dataMemberCard.dataCenterSkill = _data.data;
        LoadPassiveSkill();
    }

    /// <summary>
    /// Second step of the skill chain. An empty passive id skips the request and goes straight to
    /// building the UI.
    /// </summary>
    private void LoadPassiveSkill()
    {
        string _idPassiveSkill = dataPlayerCard.dataMemberCard.idPassiveSkill;
        if (!string.IsNullOrEmpty(_idPassiveSkill))
        {
            LoadDataPassiveSkill(_idPassiveSkill);
        }
        else
        {
            // open ui
            OnLoadDetailPlayerCard();
        }
    }

    private void LoadDataPassiveSkill(string _id)
    {
        DR_DataPassiveSkill _parameter = new DR_DataPassiveSkill();
        _parameter.idPassiveSkill = _id;
        Bank.ConnectAPI.RequestAPIParam<DataPassiveSkill, DR_DataPassiveSkill>("test_passive_skills/" + "API_Data_PassiveSkill",
            _parameter, HandleDataPassiveSkill, HandleFail);
    }

    private void HandleDataPassiveSkill(DataPassiveSkill _data)
    {
        // Stored on the card before the UI build, which reads dataPassiveSkill.
        dataPlayerCard.dataMemberCard.dataPassiveSkill = _data.data;
        // open ui
        OnLoadDetailPlayerCard();
    }


    #endregion

    #region Api Emotion - Voice

    /// <summary>
    /// request list item emotion of character and list item emotion of player
    /// </summary>
    private void RequestDataListEmotionMember(string _id)
    {
        // Cleared before sending, so the two responses of this pair are counted from zero.
        countDataHandle = 0;

        DR_DataListItemEmotionMember _parameter = new DR_DataListItemEmotionMember();
        _parameter.idCharacter = _id;
        // Catalog of emotion items for the character; sent without waiting, so this reply and the
        // player reply can arrive in either order.
        Bank.ConnectAPI.RequestAPIParam<DataListItemEmotionMember, DR_DataListItemEmotionMember>("test_items/API_DataList_Item_Emotion_Member",
            _parameter, HandleDataListEmotionMember, HandleFail);

        DR_PlayerDataListItemEmotionMember _parameterPlayer = new DR_PlayerDataListItemEmotionMember();
        _parameterPlayer.idCharacter = _id;
        // Items the player owns for this character; the reply lands in listDataPlayerItem.
        Bank.ConnectAPI.RequestAPIParamPlayer<PlayerDataListItem, DR_PlayerDataListItemEmotionMember>("test_player_items/API_Player_DataList_Item_Emotion_Member", "p1",
            _parameterPlayer, HandleDataListPlayerEmotionMember, HandleFail);
    }

    private void HandleDataListEmotionMember(DataListItemEmotionMember _dataList)
    {
        listDataItemEmotion = _dataList.listData;
        CheckDataHandleConfirmEmotion();
    }

    private void HandleDataListPlayerEmotionMember(PlayerDataListItem _dataList)
    {
        listDataPlayerItem = _dataList.listData;
        CheckDataHandleConfirmEmotion();
    }

    /// <summary>
    /// when both lists arrived, keep the emotions the player owns
    /// </summary>
    private void CheckDataHandleConfirmEmotion()
    {
        // First reply takes the count to 1 and returns; the second takes it to 2 and runs the
        // matching, whichever list arrived first.
        countDataHandle++;
        if (countDataHandle >= 2)
        {
            // Each catalog emotion is added once for every owned item with the same idItem, so a
            // duplicated owned id adds the emotion twice.
            for (int i = 0; i < listDataItemEmotion.Count; i++)
            {
                for (int j = 0; j < listDataPlayerItem.Count; j++)
                {
                    if (listDataItemEmotion[i].dataItem.idItem == listDataPlayerItem[j].dataItem.idItem)
                    {
                        listEmotion.Add(listDataItemEmotion[i].dataEmotion);
                    }
                }
            }

            // The emotion button is enabled only when at least one emotion is owned.
            if (listEmotion.Count > 0)
            {
                uiDetailMember.SetBtnEmotion = true;
            }
            else
            {
                uiDetailMember.SetBtnEmotion = false;
            }

            // The voice pair starts only after the emotion pair is done, because both pairs share
            // countDataHandle and listDataPlayerItem.
            RequestDataListVoiceMember(idCharacterLobby);
        }
    }

    /// <summary>
    /// request list item voice of character and list item voice of player
    /// </summary>
    private void RequestDataListVoiceMember(string _id)
    {
        // Reset so the voice pair's two replies count to 2 on their own.
        countDataHandle = 0;

        DR_DataListItemVoiceMember _parameter = new DR_DataListItemVoiceMember();
        _parameter.idCharacter = _id;
        Bank.ConnectAPI.RequestAPIParam<DataListItemVoiceMember, DR_DataListItemVoiceMember>("test_items/API_DataList_Item_Voice_Member",
            _parameter, HandleDataListVoiceMember, HandleFail);

        DR_PlayerDataListItemVoiceMember _parameterPlayer = new DR_PlayerDataListItemVoiceMember();
        _parameterPlayer.idCharacter = _id;
        Bank.ConnectAPI.RequestAPIParamPlayer<PlayerDataListItem, DR_PlayerDataListItemVoiceMember>("test_player_items/API_Player_DataList_Item_Voice_Member", "p1",
            _parameterPlayer, HandleDataListPlayerVoiceMember, HandleFail);
    }

    private void HandleDataListVoiceMember(DataListItemVoiceMember _dataList)
    {
        listDataItemVoice = _dataList.listData;
        CheckDataHandleConfirmVoice();
    }

    private void HandleDataListPlayerVoiceMember(PlayerDataListItem _dataList)
    {
        // Overwrites the emotion-phase owned items; the emotion matching has already used them by
        // this point.
        listDataPlayerItem = _dataList.listData;
        CheckDataHandleConfirmVoice();
    }

    /// <summary>
    /// when both lists arrived, keep the voices the player owns
    /// </summary>
    private void CheckDataHandleConfirmVoice()
    {
        // Same two-reply gate as the emotion pair.
        countDataHandle++;
        if (countDataHandle >= 2)
        {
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

            // The voice button is enabled only when at least one voice is owned.
            if (listVoice.Count > 0)
            {
                uiDetailMember.SetBtnVoice = true;
            }
            else
            {
                uiDetailMember.SetBtnVoice = false;
            }
        }
    }

    #endregion

    #region Api Model

    /// <summary>
    /// First step of the model load, started on every entry into 3D mode: it requests model
    /// metadata for a fixed bundle name and continues in HandleDataCardModel.
    /// </summary>
    private void LoadModel()
    {
        // load asset bundle
        DR_DataCardModel _parameter = new DR_DataCardModel();
        _parameter.nameAssetBundle = "asset_mc";
        Bank.ConnectAPI.RequestAPIParam<DataCardModel, DR_DataCardModel>("test_card_models/" + "API_Data_CardModel",
            _parameter, HandleDataCardModel, HandleFail);
    }

    /// <summary>
    /// Loads the card's model asset, using the bundle name and version from the response;
    /// AssetLoading.HandleLoading receives the load progress.
    /// </summary>
    private void HandleDataCardModel(DataCardModel _data)
    {
        // load data
        Bank.ConnectAssetBundles.LoadAssetBundle<GameObject>("assetModelCharacter", _data.data.loadNameAssetModel, dataPlayerCard.dataMemberCard.nameAssetModel, _data.data.versionAsset,
            AssetLoading.HandleLoading, HandleLoadModelComplete, HandleAssetFail);
    }

    /// <summary>
    /// Any earlier model is destroyed so repeated 3D toggles leave only one instance. The new one
    /// is placed and sized, shown only if the page is still in 3D mode, and started in its idle
    /// animation.
    /// </summary>
    private void HandleLoadModelComplete(GameObject _obj)
    {
        Debug.Log("CompleteLoadModel!");
        AssetLoading.CloseLoading();
        // create obj
        if (emoteCharacter != null)
        {
            // Without this, each entry into 3D mode would add another model to the scene.
            Destroy(emoteCharacter.gameObject);
        }

        // The loaded prefab must carry an EmoteCharacter component for the setup below.
        emoteCharacter = Instantiate(_obj).GetComponent<EmoteCharacter>();
        emoteCharacter.gameObject.SetActive(false);
        // set position
        emoteCharacter.transform.position = new Vector3(-21, 47, 50);
        emoteCharacter.transform.eulerAngles = new Vector3(0, 180, 0);
        // set size
        emoteCharacter.CharacterSize = 0.48f;

        // set rarity
        emoteCharacter.SetRarityModel(dataPlayerCard.dataMemberCard.GetIndexRarity);
        // set star
        emoteCharacter.SetStarModel(dataPlayerCard.star);

        // Checked again because the user may have switched back to card mode while the bundle was
        // loading; in that case the model stays hidden.
        if (isMode3D)
        {
            emoteCharacter.gameObject.SetActive(true);
        }
        else
        {
            emoteCharacter.gameObject.SetActive(false);
        }

        // Idle02 is also the state HandleEmotionEnd fades back to after an emotion.
        emoteCharacter.PlayAnim("Idle02", HandleEndAnim);
        emoteCharacter.PlayMouth(Key.No_Talk, 1.0f);
    }

    /// <summary>
    /// Passed as the end callback for the idle animation; nothing needs to happen when it ends.
    /// </summary>
    private void HandleEndAnim()
    {
    }

    #endregion


    #endregion

    #region UI

    // open texture
    private void OnLoadDetailPlayerCard()
    {
        // Card face data; its ImgCharCard is filled asynchronously by the texture load below.
        UI_CardFull.Data _data = new UI_CardFull.Data()
        {
            AlbumNameCard = dataPlayerCard.dataMemberCard.GetNameCostume,
            ColorCard = dataPlayerCard.dataMemberCard.indexTypeColor,
            IdCard = dataPlayerCard.dataMemberCard.idMemberCard,
            isLock = dataPlayerCard.isLock,
            StarCard = dataPlayerCard.star,
            RareRityCard = dataPlayerCard.dataMemberCard.dataCardRarity.indexRarity,
            NameCard = dataPlayerCard.dataMemberCard.GetNameCard,
        };

        // A failed load goes to HandleLoadTextureFail, which does nothing, so the card stays
        // without an image.
        Bank.ConnectTexture2D.LoadTexture2D("imageCardMember", dataPlayerCard.dataMemberCard.loadNameImage, _data.ImgCharCard.HandleTexture2D, HandleLoadTextureFail);


        // Both skill levels equal enhance + 1; for example, enhance 0 gives level 1 and enhance 2
        // gives level 3.
        dataUI = new UiPageDetailMember.Data()
        {
            _birthday = dataPlayerCard.dataMemberCard.dataCharacter.birthDate,
            _blood = dataPlayerCard.dataMemberCard.dataCharacter.bloodGroup,
            _cognomen = dataPlayerCard.dataMemberCard.dataCharacter.akaName,
            _currentCloseness = dataPlayerCard.relationshipPoint,
            _maxCloseness = dataPlayerCard.GetMaxRelationshipPoint(constantValue.maxRelationship),
            _currentExp = dataPlayerCard.exp,
            _maxExpCard = dataPlayerCard.GetMaxExp(constantValue.expCard),
            _currentLevel = dataPlayerCard.level,
            _maxLevel = dataPlayerCard.GetMaxLevel,
            _Enhance = dataPlayerCard.enhance,
            _height = dataPlayerCard.dataMemberCard.dataCharacter.homeLand.Get,
            _lvCenterSkill = dataPlayerCard.enhance + 1,
            _lvPassiveSkill = dataPlayerCard.enhance + 1,
            _mental = dataPlayerCard.GetHpCardPlayer,
            _nameDetail = dataPlayerCard.dataMemberCard.GetNameCard,
            _nameEng = dataPlayerCard.dataMemberCard.dataCharacter.fullName.en,
            _nameTh = dataPlayerCard.dataMemberCard.dataCharacter.fullName.th,
            _nickname = dataPlayerCard.dataMemberCard.dataCharacter.nameCharacter,
            _power = dataPlayerCard.GetPowerCardPlayer,
            _Star = dataPlayerCard.star,
            _typePower = dataPlayerCard.dataMemberCard.indexTypeColor,
            _centerSkill = dataPlayerCard.dataMemberCard.dataCenterSkill.indexCenterSkill,
            _passiveSkill = dataPlayerCard.dataMemberCard.dataPassiveSkill.indexPassive,
            dataUiCardFull = _data,
        };


        // center skill detail
        float _statCenterSkill = dataPlayerCard.GetStatCenterSkill.pointSkill;
        // Skill point values are appended to the skill text only when they are positive.
        float _statPassiveSkill = dataPlayerCard.GetStatPassiveSkill.pointSkill;
        dataUI._detailCenterSkill = dataPlayerCard.dataMemberCard.dataCenterSkill.detailSkill.Get;
        // With the "#,0.##" format, 1500 becomes "1,500" and 2.5 becomes "2.5", so the text reads
        // like "... 1,500".
        if (_statCenterSkill > 0)
        {
            dataUI._detailCenterSkill += " " + _statCenterSkill.ToString("#,0.##");
        }

        // passive skill detail
        dataUI._detailPassiveSkill = dataPlayerCard.dataMemberCard.dataPassiveSkill.detailSkill.Get;
        if (_statPassiveSkill > 0)
        {
            dataUI._detailPassiveSkill += " " + _statPassiveSkill.ToString("#,0.##");
        }


        // is relation show
        // R - SR - SSR
        if (dataPlayerCard.dataMemberCard.dataCardRarity.indexRarity >= 2)
        {
            isRelationShow = true;
        }
        else
        {
            isRelationShow = false;
        }


        // isSelectDetail decides which layout the same data is shown in.
        if (isSelectDetail)
        {
            uiDetailMember.Init(dataUI, UiPageDetailMember.TypeDisplay.UiPageDetailMember);
        }
        else
        {
            uiDetailMember.Init(dataUI, UiPageDetailMember.TypeDisplay.UiPageStatusMember);
        }

        isRelationShow = false;
        uiDetailMember.SetRelationBarClose(isRelationShow);

        // set lock
        uiDetailMember.SetLock(dataPlayerCard.isLock);
        // Keeps the 3D and card buttons in step with isMode3D. OpenPage runs on every rebuild,
        // including the ones started by the detail and status buttons.
        SetBtn3D();
        OpenPage();
    }

    private void HandleLoadTextureFail(string _str)
    {
    }


    #region mode select detail - status

    /// <summary>
    /// Switching layouts rebuilds all UI data and loads the card texture again.
    /// </summary>
    public void HandleOnDetailCard()
    {
        SoundControlScript.PlaySound("pressbtn");
        isSelectDetail = true;
        OnLoadDetailPlayerCard();
    }

    public void HandleOnStatusCard()
    {
        SoundControlScript.PlaySound("pressbtn");
        isSelectDetail = false;
        OnLoadDetailPlayerCard();
    }

    #endregion

    #region 3d Mode
    /// <summary>
    /// action when click button 3D mode
    /// </summary>
    public void HandleOnClick3DMode()
    {
        // Leaving 3D mode closes an open item list, hides the model and shows the card. Entering
        // it hides the card and always calls LoadModel, so each entry reloads the model.
        SoundControlScript.PlaySound("pressbtn");
        if (isMode3D)
        {
            // close emotion - voice
            if (uiListItemCollection.gameObject.activeSelf && indexModeList != 0)
            {
                indexModeList = 0;
                uiListItemCollection.CloseUI();
            }

            // Show Fill
            if (emoteCharacter != null)
            {
                emoteCharacter.gameObject.SetActive(false);
            }
            uiDetailMember.cardFull.gameObject.SetActive(true);
            isMode3D = false;
        }
        else
        {
            // The card is hidden right away. The model becomes visible in HandleLoadModelComplete,
            // since isMode3D is already true by the time the load finishes.
            LoadModel();
            // close fill card
            uiDetailMember.cardFull.gameObject.SetActive(false);
            isMode3D = true;
        }

        SetBtn3D();
    }

    /// <summary>
    /// action set button 3d mode
    /// </summary>
    private void SetBtn3D()
    {
        // Exactly one of the two mode buttons is visible at any time.
        if (isMode3D)
        {
            uiDetailMember.btn3DMode.gameObject.SetActive(false);
            uiDetailMember.btnCardMode.gameObject.SetActive(true);
        }
        else
        {
            uiDetailMember.btn3DMode.gameObject.SetActive(true);
            uiDetailMember.btnCardMode.gameObject.SetActive(false);
        }
    }

    #endregion

    /// <summary>
    /// action when player change card lock
    /// </summary>
    public void HandleOnClickLock()
    {
        // Only the local state changes here; the server is updated in ClosePage, and only if the
        // value differs from the value captured at Init.
        if (dataPlayerCard.isLock)
        {
            dataPlayerCard.isLock = false;
        }
        else
        {
            dataPlayerCard.isLock = true;
        }
        uiDetailMember.SetLock(dataPlayerCard.isLock);
    }


    #region Set Sound - Emotion

    #region Sound

    // open button type select voice
    public void OnClickSound()
    {
        // The click sound plays even when there are no voices to show.
        SoundControlScript.PlaySound("pressbtn");

        // is not data
        if (listVoice.Count == 0)
        {
            return;
        }

        // close item
        if (indexModeList == 1)
        {
            uiListItemCollection.CloseUI();
            indexModeList = 0;
            return;
        }
        else
        {
            indexModeList = 1;
        }

        // set position item list
        uiListItemCollection.gameObject.transform.position = uiDetailMember.btnVoice.transform.position;

        // reset data
        dataUIListItemCollection = new UIListCollection.Data();

        // One entry per owned voice; its idVoice comes back later through OnClickListItem.
        for (int i = 0; i < listVoice.Count; i++)
        {
            // create boxCollec
            ItemCollection.Data _boxCollecData = new ItemCollection.Data()
            {
                _txtName = listVoice[i].nameVoice.Get,
                ratingSound = listVoice[i].indexRarity,
                idItemCollection = listVoice[i].idVoice
            };

            dataUIListItemCollection.listDataBoxCollection.Add(_boxCollecData);
        }

        // go init ui item list
        uiListItemCollection.Init(dataUIListItemCollection, ItemCollection.TypeDisplay.Sound);
        // open item list
        uiListItemCollection.gameObject.SetActive(true);
        uiListItemCollection.OpenUI();
    }

    #region Load Sound

    /// <summary>
    /// event when had Load Audio complete
    /// </summary>
    /// <param name="_audio"></param>
    private void HandleLoadVoiceComplete(AudioClip _audio)
    {
        // Closes the indicator started for the bundle load.
        AssetLoading.CloseLoading();

        // The clip is registered under idVoice and then played by that same id.
        SoundControlScript.AddIdAndAudioSound(idVoice, _audio);

        SoundControlScript.PlayVoice(idVoice, false);

        // play anim
        if (emoteCharacter != null)
        {
            // set anim emotion
            emoteCharacter.PlayMouthTime(MouthAnimateKey.SmileTalk, 0.5f, _audio.length);
        }

        // close emotion - voice
        uiListItemCollection.CloseUI();
        indexModeList = 0;
    }

    #endregion


    #endregion

    #region Emotion


    // open button type  select emotion
    public void OnClickEmotion()
    {
        // Requires a model that is active and enabled, which in practice means 3D mode after the
        // load has finished; otherwise the click does nothing beyond the sound.
        SoundControlScript.PlaySound("pressbtn");

        // have 3 case, cancel when have fill card or model
        // is not have to emotion == not select
        if (emoteCharacter == null || !emoteCharacter.isActiveAndEnabled)
        {
            return;
        }

        // is not data
        if (listEmotion.Count == 0)
        {
            return;
        }

        // close item
        if (indexModeList == 2)
        {
            uiListItemCollection.CloseUI();
            indexModeList = 0;
            return;
        }
        else
        {
            indexModeList = 2;
        }

        // set position item list
        uiListItemCollection.gameObject.transform.position = uiDetailMember.btnEmotion.transform.position;

        // reset data
        dataUIListItemCollection = new UIListCollection.Data();

        // One entry per owned emotion, keyed by idEmotion.
        for (int i = 0; i < listEmotion.Count; i++)
        {
            // create boxCollec
            ItemCollection.Data _boxCollecData = new ItemCollection.Data()
            {
                _txtName = listEmotion[i].nameEmotion.Get,
                ratingEmotion = listEmotion[i].indexRarity,
                idItemCollection = listEmotion[i].idEmotion
            };

            dataUIListItemCollection.listDataBoxCollection.Add(_boxCollecData);
        }

        // go init ui item list
        uiListItemCollection.Init(dataUIListItemCollection, ItemCollection.TypeDisplay.Emotion);
        // open item list
        uiListItemCollection.gameObject.SetActive(true);
        uiListItemCollection.OpenUI();
    }

    /// <summary>
    ///  play Idle loop emotion
    /// </summary>
    private void HandleEmotionEnd()
    {
        // play to loop state
        emoteCharacter.PlayMouth(Key.No_Talk, 1.0f);
        emoteCharacter.PlayCrossFade("Idle02", 0.5f);
    }


    #endregion


    /// <summary>
    /// event play sound or emotion from ui list
    /// </summary>
    public void OnClickListItem(string _id)
    {
        // The current list mode decides whether the id is looked up among voices or emotions. Only
        // the first match is used, and an id with no match does nothing.
        if (indexModeList == 1)
        {
            for (int i = 0; i < listVoice.Count; i++)
            {
                if (listVoice[i].idVoice == _id)
                {
                    // Stored before the load starts so that HandleLoadVoiceComplete registers and
                    // plays the clip under this id.
                    idVoice = listVoice[i].idVoice;
                    // get data sound
                    Bank.ConnectAssetBundles.LoadAssetBundle<AudioClip>("assetAudioVoice", listVoice[i].loadNameAssetAudio, listVoice[i].loadNameAssetAudio, listVoice[i].versionAsset,
                        AssetLoading.HandleLoading, HandleLoadVoiceComplete, HandleAssetFail);
                    break;
                }
            }
        }
        else if (indexModeList == 2)
        {
            for (int i = 0; i < listEmotion.Count; i++)
            {
                if (listEmotion[i].idEmotion == _id)
                {
                    //play  Random mouth
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        emoteCharacter.PlayMouth(Key.No_Talk, 1.0f);
                    }
                    else
                    {
                        emoteCharacter.PlayMouth(Key.Smile, 1.0f);
                    }

                    // When the emotion animation ends, HandleEmotionEnd returns the model to idle.
                    emoteCharacter.PlayAnim(listEmotion[i].nameAnimate, HandleEmotionEnd);
                    // close emotion - voice
                    uiListItemCollection.CloseUI();
                    indexModeList = 0;
                    break;
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// action when player click ARMode
    /// </summary>
    public void HandleOnClickARMode()
    {
        SoundControlScript.PlaySound("pressbtn");
        // Goes through the overridden ClosePage, so a changed lock is still sent before the AR
        // scene opens.
        ClosePage(OrderPages.EPage.PageARMember, OrderPages.EScene.ARMember, 0.4f, false);
    }

    #region Voice Extra

    // on click extra voice
    public void OnClickExtraVioce()
    {
        // Loads the card's relationship voice only when isRelationship is set; otherwise the click
        // only plays its sound.
        SoundControlScript.PlaySound("pressbtn");

        // is have relationship voice
        if (dataPlayerCard.isRelationship)
        {
            Bank.ConnectAssetBundles.LoadAssetBundle<AudioClip>("assetAudioVoice", dataPlayerCard.dataMemberCard.dataRelationshipVoice.loadNameAssetAudio,
                dataPlayerCard.dataMemberCard.dataRelationshipVoice.loadNameAssetAudio,
                dataPlayerCard.dataMemberCard.dataRelationshipVoice.versionAsset,
                AssetLoading.HandleLoading, HandleCompleteExtraVioce, HandleAssetFail);
        }
    }

    /// <summary>
    /// The mouth animates only in 3D mode with a model present, choosing Talk or SmileTalk at
    /// random for the clip's length. The clip is played in both modes.
    /// </summary>
    private void HandleCompleteExtraVioce(AudioClip _audio)
    {
        AssetLoading.CloseLoading();
        // play anim
        if (isMode3D && emoteCharacter != null)
        {
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                emoteCharacter.PlayMouthTime(Key.Talk, 0.5f, _audio.length);
            }
            else
            {
                emoteCharacter.PlayMouthTime(Key.SmileTalk, 0.5f, _audio.length);
            }
        }

        // The voice id is a fixed prefix plus the relationship voice id, and the clip is passed in
        // directly rather than registered first.
        SoundControlScript.PlayVoice("extra Vioce " +
            dataPlayerCard.dataMemberCard.dataRelationshipVoice.idRelationshipVoice, _audio, false);
    }

    #endregion


    /// <summary>
    /// close page call api action update status lock
    /// </summary>
    public override void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4f, bool _isUpdateBack = false)
    {
        // is not complete close item list
        pageClose = _page;
        sceneClose = _scene;

        // Closes an open voice or emotion list before leaving.
        if (uiListItemCollection.gameObject.activeSelf && indexModeList != 0)
        {
            uiListItemCollection.CloseUI();
        }

        // is have change lock card
        if (isInitLockCard != dataPlayerCard.isLock)
        {
            CallAPIActionSwitchLockCard();
        }
        else
        {
            // No server call is needed, so the switch goes ahead at once.
            HandleComplate(true);
        }

    }

    /// <summary>
    /// call Api Action Switch Lock Card 
    /// </summary>
    private void CallAPIActionSwitchLockCard()
    {
        // The indicator stays up until HandleComplate closes it.
        AssetLoading.LoadingDefault("Update status card...");
        DataActionSwitchLockMemberCard _parameter = new DataActionSwitchLockMemberCard();
        _parameter.idPlayerMemberCard = dataPlayerCard.idPlayerMemberCard;
        _parameter.isLock = dataPlayerCard.isLock;
        // HandleComplate serves as the success callback; on failure HandleFail runs instead and
        // the page switch is not reached from here.
        Bank.ConnectAPI.RequestAPIAction<DataActionSwitchLockMemberCard>("test_player_member_cards/API_Action_Switch_Lock_MemberCard", "p1",
            _parameter, HandleComplate, HandleFail);
    }

    /// <summary>
    /// event callback complete action switch lock
    /// </summary>
    private void HandleComplate(bool _isComplete)
    {
        AssetLoading.CloseLoading();
        // go switch page
        base.ClosePage(pageClose, sceneClose, 0.4f, false);
    }


    /// <summary>
    /// Hides the model when closing finishes; the model is not destroyed here.
    /// </summary>
    protected override void CloseFinish()
    {
        if (emoteCharacter != null)
        {
            emoteCharacter.gameObject.SetActive(false);
        }
        base.CloseFinish();

    }

    #endregion

}
