/*
 * Builds a lobby setup page where the player picks a character, a costume and a background, and
 * previews emotions and voices on a 3D model. Work runs as a chain of asynchronous callbacks: Init
 * loads the player's saved choices, then the background list, then the character lists, then that
 * character's costume lists, then a card model, and finally loads the model asset and calls SetUI.
 * Each pair of parallel requests shares the countDataHandle counter, and the pair's checker moves
 * on only after both responses arrive. Emotion and voice lists load only when their tab is first
 * opened, and they are cached until the character changes. Closing the page first sends a changed
 * character or costume to the server and closes only after that request succeeds.
 */
using Bank;
using Character.Animate;
using System.Collections.Generic;
using UnityEngine;

public class PageSetUpLobby : PageBase
{
    #region Main Method

    /// <summary>
    /// UI component taken from uiBase in Init; SetUI passes each rebuilt data object to it.
    /// </summary>
    private UIPageSetUpLobby uiPageSetupLobby;
    public UIPageSetUpLobby.Data dataUi;
    public BackgroundLobby backgroundLobby;
    public Sprite[] spTmbBgs;

    public ItemBoxSetUpLobby.Data dataItemBox;

    public DataStruct.DataPlayerTeam dataPlayerTeam;
    public EmoteCharacter emoteCharacter;

    private GameObject objInstance;

    public string idCharacterLobby, idCostumeLobby, idBackgroundLobby;
    /// <summary>
    /// Card model data from the last response; LoadModelMember reads its bundle name and version
    /// from it.
    /// </summary>
    DataStruct.DataCardModel dataCardModelLobby;

    /// <summary>
    /// The owned character now shown; Init sets it to an empty instance so SetUI and the model name
    /// have an object before any character is found.
    /// </summary>
    DataStruct.DataCharacter dataCharacterSelect;
    DataStruct.DataCardCostume dataCostumeSelect;

    /// <summary>
    /// Shared by every paired request (characters, costumes, emotions, voices). It is reset to 0
    /// when a pair starts and incremented by each of that pair's callbacks.
    /// </summary>
    int countDataHandle = 0;

    public List<DataStruct.DataCharacter> listDataCharacter;
    public List<DataStruct.DataCharacter> listDataPlayerCharacter;

    /// <summary>
    /// Active tab: 0 shows costumes, 1 emotions, 2 voices. SetUI, HandleClickMode and
    /// HandleClickItemBox all branch on it.
    /// </summary>
    int indexTap = 0;
    public List<DataStruct.DataCardCostume> listDataCardCostume;
    public List<DataStruct.DataCardCostume> listDataPlayerCardCostume;

    public List<DataStruct.DataItemEmotionMember> listDataItemEmotion;
    public List<DataStruct.DataPlayerItem> listDataPlayerItemEmotion;

    public List<DataStruct.DataItemVoiceMember> listDataItemVoice;
    public List<DataStruct.DataPlayerItem> listDataPlayerItemVoice;


    public List<DataStruct.DataItemBackgroundLobby> listItemBackgroundLobby;
    public DataStruct.DataItemBackgroundLobby dataItemBackgroundLobby;

    public AudioSource audioSource;

    /// <summary>
    /// Lobby state as loaded from the server; ClosePage compares the current choices against it to
    /// decide whether to save.
    /// </summary>
    DataStruct.DataPlayer dataPlayer;

    /// <summary>
    /// Set once the emotion or voice lists for the current character have loaded, so switching back
    /// to that tab only rebuilds the UI. SelectCharacterLobby clears both flags.
    /// </summary>
    bool isLoadVoice = false, isLoadEmotion = false;
    /// <summary>
    /// Voice id kept for HandleLoadAudioComplete, which receives only the clip; if clicks overlap,
    /// the last clicked id is the one used.
    /// </summary>
    string idVoice;

    /// <summary>
    /// Target page and scene kept from ClosePage for when the save request returns.
    /// </summary>
    OrderPages.EPage _ePage;
    OrderPages.EScene _eScene;

    /// <summary>
    /// Starts the loading chain. The player data response leads on to the background list and then
    /// to the character lists.
    /// </summary>
    public override void Init()
    {
        base.Init();
        uiPageSetupLobby = uiBase.GetComponent<UIPageSetUpLobby>();

        dataCharacterSelect = new DataStruct.DataCharacter();

        indexTap = 0;
        ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1",
            HandlePlayerDataPlayer, HandleFail<DataAPI.PlayerDataPlayer>);
    }

    /// <summary>
    /// Copies the saved character, costume and background ids into the working fields before any
    /// list arrives, so later selections can match against them.
    /// </summary>
    void HandlePlayerDataPlayer(DataAPI.PlayerDataPlayer _data)
    {
        dataPlayer = _data.data;
        idCharacterLobby = dataPlayer.idCharacter;
        idCostumeLobby = dataPlayer.idCardCostume;
        idBackgroundLobby = dataPlayer.idBackgroundLobby;
        ConnectAPI.RequestAPI<DataAPI.DataListItemBackgroundLobby>("test_items/API_DataList_Item_BackgroundLobby",
            HandleDataListItemBackgroundLobby, HandleFail<DataAPI.DataListItemBackgroundLobby>);
    }
    /// <summary>
    /// The list must be stored before SelectBackground runs, because that method searches it; the
    /// character requests start only afterwards.
    /// </summary>
    void HandleDataListItemBackgroundLobby(DataAPI.DataListItemBackgroundLobby _dataList)
    {
        listItemBackgroundLobby = _dataList.listData;
        SelectBackground(idBackgroundLobby);
        RequestDataListCharacter();
    }


    /// <summary>
    /// The search compares entries against the field idBackgroundLobby, not the parameter, and both
    /// callers pass that field. If nothing matches, dataItemBackgroundLobby keeps its earlier
    /// value. The value returned by Bank.ClientData.SetData then becomes the current id that is
    /// displayed.
    /// </summary>
    void SelectBackground(string _id)
    {
        for (int i = 0; i < listItemBackgroundLobby.Count; i++)
        {
            if (listItemBackgroundLobby[i].dataBackgroundLobby.idBackgroundLobby == idBackgroundLobby)
            {
                dataItemBackgroundLobby = listItemBackgroundLobby[i];
                break;
            }
        }
        idBackgroundLobby = Bank.ClientData.SetData<string>("idBackgroundLobby", _id, true);
        SetBackgroundLobby(idBackgroundLobby);
    }
    /// <summary>
    /// An empty id or "default" shows the built-in background and loads no asset bundle. Any other id needs
    /// dataItemBackgroundLobby to be set already.
    /// </summary>
    void SetBackgroundLobby(string _id)
    {
        if (string.IsNullOrEmpty(_id) || _id == "default")
        {
            backgroundLobby.SetBackgroundLobby();
        }
        else
        {
            ConnectAssetBundles.LoadAssetBundle<Texture2D>("assetImageBackground",
                dataItemBackgroundLobby.dataBackgroundLobby.loadNameAssetImage,
                dataItemBackgroundLobby.dataBackgroundLobby.loadNameAssetImage,
                dataItemBackgroundLobby.dataBackgroundLobby.versionAssetImage,
                AssetLoading.HandleLoading,
                HandleAssetBgComplete, HandleAssetFail<Texture2D>);
        }
    }

    /// <summary>
    /// If no model has been created yet, the loading display is left open; HandleLoadModelComplete
    /// closes it once the model in the same chain arrives.
    /// </summary>
    void HandleAssetBgComplete(Texture2D _texture)
    {
        if (emoteCharacter != null)
        {
            AssetLoading.CloseLoading();
        }
        backgroundLobby.SetBackgroundLobby(_texture);
    }

    /// <summary>
    /// Sends the chosen background to the server; the scene and UI change only in the success
    /// callback.
    /// </summary>
    void ActionChangeBackgroundLobby()
    {
        DataAPI.DataActionChangeBackgroundLobby data = new DataAPI.DataActionChangeBackgroundLobby();
        data.idBackgroundLobby = idBackgroundLobby;
        ConnectAPI.RequestAPIAction<DataAPI.DataActionChangeBackgroundLobby>
            ("test_players/API_Action_Change_Background_Lobby", "p1", data,
            HandleActionChangeBackgroundLobby, HandleFail<DataAPI.DataActionChangeBackgroundLobby>);
    }

    /// <summary>
    /// A failed save changes nothing on screen, although idBackgroundLobby already holds the new id
    /// read from the popup.
    /// </summary>
    void HandleActionChangeBackgroundLobby(bool _isSuccess)
    {
        if (_isSuccess)
        {
            SelectBackground(idBackgroundLobby);
            SetUI();
        }
    }



    /// <summary>
    /// Both requests run in parallel and may return in either order;
    /// CheckDataHandleConfirmCharacter waits for the second one.
    /// </summary>
    void RequestDataListCharacter()
    {
        countDataHandle = 0;
        ConnectAPI.RequestAPI<DataAPI.DataListCharacter>("test_characters/API_DataList_Character",
            HandleDataListCharacter, HandleFail<DataAPI.DataListCharacter>);
        ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListCharacter>("test_players/API_Player_DataList_Character_Lobby", "p1",
            HandlePlayerDataListCharacter, HandleFail<DataAPI.PlayerDataListCharacter>);
    }

    void HandleDataListCharacter(DataAPI.DataListCharacter _dataList)
    {
        listDataCharacter = _dataList.listData;
        CheckDataHandleConfirmCharacter();
    }

    void HandlePlayerDataListCharacter(DataAPI.PlayerDataListCharacter _dataList)
    {
        listDataPlayerCharacter = _dataList.listData;
        CheckDataHandleConfirmCharacter();
    }
    /// <summary>
    /// Example: the first response raises the count to 1 and stops; the second raises it to 2 and
    /// selects the saved lobby character from the now complete lists.
    /// </summary>
    void CheckDataHandleConfirmCharacter()
    {
        countDataHandle++;
        if (countDataHandle >= 2)
        {
            SelectCharacterLobby(idCharacterLobby);
        }
    }

    /// <summary>
    /// Opens a loading display that stays up through the card model request and the model asset
    /// load, and is closed in HandleLoadModelComplete.
    /// </summary>
    void RequestDataListCostumeMember(string _id)
    {
        AssetLoading.LoadingDefault("Load data costume..");
        countDataHandle = 0;
        DataAPI.DR_DataListCostumeMember data = new DataAPI.DR_DataListCostumeMember();
        data.idCharacter = _id;
        ConnectAPI.RequestAPIParam<DataAPI.DataListCostumeMember, DataAPI.DR_DataListCostumeMember>("test_card_costumes/API_DataList_Costume_Member", data,
            HandleDataListCostumeMember, HandleFail<DataAPI.DataListCostumeMember>);
        DataAPI.DR_PlayerDataListCostumeMember dataPlayer = new DataAPI.DR_PlayerDataListCostumeMember();
        dataPlayer.idCharacter = _id;
        ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListCostumeMember, DataAPI.DR_PlayerDataListCostumeMember>
            ("test_player_member_cards/API_Player_DataList_Costume_Member", "p1", dataPlayer,
            HandleDataListPlayerCostumeMember, HandleFail<DataAPI.PlayerDataListCostumeMember>);
    }

    void HandleDataListCostumeMember(DataAPI.DataListCostumeMember _dataList)
    {
        listDataCardCostume = _dataList.listData;

        CheckDataHandleConfirmCostume();
    }
    void HandleDataListPlayerCostumeMember(DataAPI.PlayerDataListCostumeMember _dataList)
    {
        listDataPlayerCardCostume = _dataList.listData;

        CheckDataHandleConfirmCostume();
    }
    /// <summary>
    /// Runs after both costume lists have arrived, then selects the saved costume (or the fallback
    /// chosen in SelectCostumeMember).
    /// </summary>
    void CheckDataHandleConfirmCostume()
    {
        countDataHandle++;
        if (countDataHandle >= 2)
        {
            SelectCostumeMember(idCostumeLobby);
        }
    }

    /// <summary>
    /// Called only from HandleClickMode the first time tab 1 opens for the current character; the
    /// pair's checker closes the loading display.
    /// </summary>
    void RequestDataListEmotionMember(string _id)
    {
        AssetLoading.LoadingDefault("Load data emotion..");
        countDataHandle = 0;
        DataAPI.DR_DataListItemEmotionMember data = new DataAPI.DR_DataListItemEmotionMember();
        data.idCharacter = _id;
        ConnectAPI.RequestAPIParam<DataAPI.DataListItemEmotionMember, DataAPI.DR_DataListItemEmotionMember>
            ("test_items/API_DataList_Item_Emotion_Member", data,
            HandleDataListEmotionMember, HandleFail<DataAPI.DataListItemEmotionMember>);
        DataAPI.DR_PlayerDataListItemEmotionMember dataPlayer = new DataAPI.DR_PlayerDataListItemEmotionMember();
        dataPlayer.idCharacter = _id;
        ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListItem, DataAPI.DR_PlayerDataListItemEmotionMember>
            ("test_player_items/API_Player_DataList_Item_Emotion_Member", "p1", dataPlayer,
            HandleDataListPlayerEmotionMember, HandleFail<DataAPI.PlayerDataListItem>);
    }

    void HandleDataListEmotionMember(DataAPI.DataListItemEmotionMember _dataList)
    {
        listDataItemEmotion = _dataList.listData;
        CheckDataHandleConfirmEmotion();
    }

    void HandleDataListPlayerEmotionMember(DataAPI.PlayerDataListItem _dataList)
    {
        listDataPlayerItemEmotion = _dataList.listData;
        CheckDataHandleConfirmEmotion();
    }

    /// <summary>
    /// Sets isLoadEmotion so later visits to tab 1 skip the requests. SetUI then builds the emotion
    /// boxes, because indexTap is already 1.
    /// </summary>
    void CheckDataHandleConfirmEmotion()
    {
        countDataHandle++;
        if (countDataHandle >= 2)
        {
            AssetLoading.CloseLoading();
            isLoadEmotion = true;
            SetUI();
        }
    }

    /// <summary>
    /// Same pattern as the emotion request, for tab 2.
    /// </summary>
    void RequestDataListVoiceMember(string _id)
    {
        AssetLoading.LoadingDefault("Load data voice..");
        countDataHandle = 0;
        DataAPI.DR_DataListItemVoiceMember data = new DataAPI.DR_DataListItemVoiceMember();
        data.idCharacter = _id;
        ConnectAPI.RequestAPIParam<DataAPI.DataListItemVoiceMember, DataAPI.DR_DataListItemVoiceMember>
            ("test_items/API_DataList_Item_Voice_Member", data,
            HandleDataListVoiceMember, HandleFail<DataAPI.DataListItemVoiceMember>);
        DataAPI.DR_PlayerDataListItemVoiceMember dataPlayer = new DataAPI.DR_PlayerDataListItemVoiceMember();
        dataPlayer.idCharacter = _id;
        ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListItem, DataAPI.DR_PlayerDataListItemVoiceMember>
            ("test_player_items/API_Player_DataList_Item_Voice_Member", "p1", dataPlayer,
            HandleDataListPlayerVoiceMember, HandleFail<DataAPI.PlayerDataListItem>);
    }

    void HandleDataListVoiceMember(DataAPI.DataListItemVoiceMember _dataList)
    {
        listDataItemVoice = _dataList.listData;
        CheckDataHandleConfirmVoice();
    }

    void HandleDataListPlayerVoiceMember(DataAPI.PlayerDataListItem _dataList)
    {
        listDataPlayerItemVoice = _dataList.listData;
        CheckDataHandleConfirmVoice();
    }

    /// <summary>
    /// Sets isLoadVoice and builds the voice boxes for tab 2.
    /// </summary>
    void CheckDataHandleConfirmVoice()
    {
        countDataHandle++;
        if (countDataHandle >= 2)
        {
            AssetLoading.CloseLoading();
            isLoadVoice = true;
            SetUI();
        }
    }

    /// <summary>
    /// Clearing both flags forces fresh emotion and voice lists for the new character. Only owned
    /// characters are searched; if there is no match, dataCharacterSelect keeps its previous value
    /// and its id is used for the costume requests.
    /// </summary>
    void SelectCharacterLobby(string _idCharacter)
    {
        isLoadVoice = false;
        isLoadEmotion = false;
        for (int i = 0; i < listDataPlayerCharacter.Count; i++)
        {
            if (listDataPlayerCharacter[i].idCharacter == _idCharacter)
            {
                dataCharacterSelect = listDataPlayerCharacter[i];
                break;
            }
        }
        RequestDataListCostumeMember(dataCharacterSelect.idCharacter);
    }

    /// <summary>
    /// Falls back to the first owned costume when the id is not owned. For example, after a
    /// character change idCostumeLobby is "", no entry matches, and entry 0 becomes both the
    /// selection and idCostumeLobby. The fallback assumes the owned list has at least one entry.
    /// The card model request always uses the fixed bundle name, whatever the costume.
    /// </summary>
    void SelectCostumeMember(string _idCostume)
    {
        bool isFind = false;
        for (int i = 0; i < listDataPlayerCardCostume.Count; i++)
        {
            if (listDataPlayerCardCostume[i].idCardCostume == _idCostume)
            {
                dataCostumeSelect = listDataPlayerCardCostume[i];
                isFind = true;
                break;
            }
        }
        if (!isFind)
        {
            dataCostumeSelect = listDataPlayerCardCostume[0];
            idCostumeLobby = dataCostumeSelect.idCardCostume;
        }
        DataAPI.DR_DataCardModel dataParam = new DataAPI.DR_DataCardModel();
        dataParam.nameAssetBundle = "asset_mc";
        ConnectAPI.RequestAPIParam<DataAPI.DataCardModel, DataAPI.DR_DataCardModel>("test_card_models/API_Data_CardModel",
            dataParam, HandleDataCardModel, HandleFail<DataAPI.DataCardModel>);
    }

    /// <summary>
    /// Resets to the costume tab and rebuilds the UI after every character or costume change. The
    /// model itself appears later, when its asset finishes loading.
    /// </summary>
    void HandleDataCardModel(DataAPI.DataCardModel _data)
    {
        dataCardModelLobby = _data.data;
        LoadModelMember(dataCardModelLobby);
        indexTap = 0;
        SetUI();
    }

    /// <summary>
    /// The asset name joins the two code names with an underscore; for example, character "c01"
    /// with costume "s02" loads "c01_s02" from the card model's bundle.
    /// </summary>
    void LoadModelMember(DataStruct.DataCardModel _data)
    {
        string codeName = dataCharacterSelect.codeName + "_" + dataCostumeSelect.codeName;
        ConnectAssetBundles.LoadAssetBundle<GameObject>("assetModelCharacter",
            _data.loadNameAssetModel, codeName,
            _data.versionAsset, AssetLoading.HandleLoading,
            HandleLoadModelComplete, HandleAssetFail<GameObject>);
    }

    /// <summary>
    /// Destroying the previous instance first keeps a single model in the scene. The new one is
    /// placed at a fixed position, turned to face back along the z axis, and started in the idle
    /// pose with its mouth closed.
    /// </summary>
    void HandleLoadModelComplete(GameObject _obj)
    {
        AssetLoading.CloseLoading();
        if (emoteCharacter != null)
        {
            Destroy(emoteCharacter.gameObject);
        }
        emoteCharacter = Instantiate(_obj).GetComponent<EmoteCharacter>();
        emoteCharacter.gameObject.SetActive(true);
        emoteCharacter.gameObject.transform.position = new Vector3(-21f, 0f, 50f);
        emoteCharacter.gameObject.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        emoteCharacter.PlayAnim("Idle02", null);
        emoteCharacter.PlayMouth(MouthAnimateKey.No_Talk, 1f);
    }

    /// <summary>
    /// A costume counts as locked when its id is missing from the owned list. The check is a linear
    /// scan, run once for each costume box.
    /// </summary>
    bool CheckIsLockListCardCostume(string _id)
    {
        for (int i = 0; i < listDataPlayerCardCostume.Count; i++)
        {
            if (listDataPlayerCardCostume[i].idCardCostume == _id)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The search matches the item id (dataItem.idItem), while the box built in SetUI is keyed by
    /// the emotion id for clicks.
    /// </summary>
    bool CheckIsLockListEmotionMember(string _id)
    {
        for (int i = 0; i < listDataPlayerItemEmotion.Count; i++)
        {
            if (listDataPlayerItemEmotion[i].dataItem.idItem == _id)
            {
                return false;
            }
        }
        return true;
    }
    bool CheckIsLockListVoiceMember(string _id)
    {
        for (int i = 0; i < listDataPlayerItemVoice.Count; i++)
        {
            if (listDataPlayerItemVoice[i].dataItem.idItem == _id)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds a fresh data object on every call and hands it to the UI, then opens the page; it is
    /// called again after each load and tab switch. Thumbnails load asynchronously into helpers on
    /// that object, so they may arrive after _Init. The list for the active tab must already be
    /// loaded.
    /// </summary>
    void SetUI()
    {
        dataUi = new UIPageSetUpLobby.Data();
        dataUi.selectMode = indexTap;
        dataUi.nameSelectCharacterLobby = dataCharacterSelect.nameCharacter;

        dataUi.idBackground = idBackgroundLobby;
        ConnectTexture2D.LoadTexture2D("thumbnailCharacter", dataCharacterSelect.loadNameThumbnail, dataUi.textureCharacter.HandleTexture2D, HandleFail);
        // An empty id is labelled "Classic" and "default" is labelled "Theater"; matching
        // SetBackgroundLobby, neither loads a thumbnail. Any other id needs
        // dataItemBackgroundLobby.
        if (string.IsNullOrEmpty(idBackgroundLobby))
        {
            dataUi.nameSelectBackgroundLobby = "Classic";
        }
        else if (idBackgroundLobby == "default")
        {
            dataUi.nameSelectBackgroundLobby = "Theater";
        }
        else
        {
            dataUi.nameSelectBackgroundLobby = dataItemBackgroundLobby.dataBackgroundLobby.nameBackground.Get;
            ConnectTexture2D.LoadTexture2D("thumbnailItem", dataItemBackgroundLobby.dataItem.loadNameThumbnail, dataUi.textureBackground.HandleTexture2D, HandleFail);
        }

        // Only the costume tab marks a selected box; the emotion and voice boxes carry a name
        // instead and act as play buttons.
        if (indexTap == 0)
        {
            dataUi.idItemSelect = idCostumeLobby;
            for (int i = 0; i < listDataCardCostume.Count; i++)
            {
                ItemBoxSetUpLobby.Data dataBox = new ItemBoxSetUpLobby.Data();
                dataBox.idItem = listDataCardCostume[i].idCardCostume;
                dataBox.LockOn = CheckIsLockListCardCostume(listDataCardCostume[i].idCardCostume);
                ConnectTexture2D.LoadTexture2D("thumbnailCostume", listDataCardCostume[i].loadNameThumbnail, dataBox.helpTexture2D.HandleTexture2D, HandleFail);
                dataUi.listDataItemBoxSetup.Add(dataBox);

            }
        }
        else if (indexTap == 1)
        {
            for (int i = 0; i < listDataItemEmotion.Count; i++)
            {
                ItemBoxSetUpLobby.Data dataBox = new ItemBoxSetUpLobby.Data();
                dataBox.idItem = listDataItemEmotion[i].dataEmotion.idEmotion;
                dataBox.strName = listDataItemEmotion[i].dataEmotion.nameEmotion.Get;
                dataBox.LockOn = CheckIsLockListEmotionMember(listDataItemEmotion[i].dataItem.idItem);
                ConnectTexture2D.LoadTexture2D("thumbnailItem", listDataItemEmotion[i].dataItem.loadNameThumbnail, dataBox.helpTexture2D.HandleTexture2D, HandleFail);
                dataUi.listDataItemBoxSetup.Add(dataBox);
            }
        }
        else if (indexTap == 2)
        {
            for (int i = 0; i < listDataItemVoice.Count; i++)
            {
                ItemBoxSetUpLobby.Data dataBox = new ItemBoxSetUpLobby.Data();
                dataBox.idItem = listDataItemVoice[i].dataVoice.idVoice;
                dataBox.strName = listDataItemVoice[i].dataVoice.nameVoice.Get;
                dataBox.LockOn = CheckIsLockListVoiceMember(listDataItemVoice[i].dataItem.idItem);
                ConnectTexture2D.LoadTexture2D("thumbnailItem", listDataItemVoice[i].dataItem.loadNameThumbnail, dataBox.helpTexture2D.HandleTexture2D, HandleFail);
                dataUi.listDataItemBoxSetup.Add(dataBox);
            }
        }
        uiPageSetupLobby._Init(dataUi);
        OpenPage();
    }



    /// <summary>
    /// The current id goes into ClientData so the popup can read it; on confirm,
    /// HandleClosePopupCharacter reads the popup's choice back from the same key.
    /// </summary>
    public void HandleClickCharacter()
    {
        SoundControlScript.PlaySound("pressbtn");
        Bank.ClientData.SetData<string>("idCharacterLobby", idCharacterLobby, true);
        CallPopupPage(OrderPages.EPage.PopupLobbySelectMember, HandleClosePopupCharacter);
    }

    /// <summary>
    /// A real change hides the current model until the new one loads. Clearing the costume id makes
    /// SelectCostumeMember fall back to the first owned costume of the new character.
    /// </summary>
    void HandleClosePopupCharacter(bool _isConfirm)
    {
        if (_isConfirm)
        {
            idCharacterLobby = Bank.ClientData.GetData<string>("idCharacterLobby", true);
            if (idCharacterLobby != dataCharacterSelect.idCharacter)
            {
                emoteCharacter.gameObject.SetActive(false);
                idCostumeLobby = "";
                SelectCharacterLobby(idCharacterLobby);
            }
        }
    }

    #endregion

    #region Close Page

    /// <summary>
    /// Saves only when the character or costume differs from what was loaded. In that case the
    /// close waits for HandleActionChangeCharacterLobby, which calls the base close without
    /// _timeSwitchUI, so base defaults apply to it.
    /// </summary>
    public override void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4f, bool _isUpdateBack = false)
    {
        if (dataPlayer.idCharacter != idCharacterLobby ||
            dataPlayer.idCardCostume != idCostumeLobby)
        {
            _ePage = _page;
            _eScene = _scene;
            DataAPI.DataActionChangeCharacterLobby data = new DataAPI.DataActionChangeCharacterLobby();
            data.idCharacter = idCharacterLobby;
            data.idCardCostume = idCostumeLobby;
            ConnectAPI.RequestAPIAction<DataAPI.DataActionChangeCharacterLobby>
                ("test_players/API_Action_Change_Character_Lobby", "p1", data,
                HandleActionChangeCharacterLobby, HandleFail<DataAPI.DataActionChangeCharacterLobby>);
        }
        else
        {
            base.ClosePage(_page, _scene, _timeSwitchUI);
        }
    }

    /// <summary>
    /// On failure the page stays open.
    /// </summary>
    void HandleActionChangeCharacterLobby(bool _isSuccess)
    {
        if (_isSuccess)
        {
            base.ClosePage(_ePage, _eScene);
        }
    }

    /// <summary>
    /// The model is hidden, not destroyed, so that it does not stay visible over other pages;
    /// HandleLoadModelComplete replaces it on the next load.
    /// </summary>
    protected override void CloseFinish()
    {
        if (emoteCharacter != null)
        {
            emoteCharacter.gameObject.SetActive(false);
        }
        base.CloseFinish();
    }

    void HandleEndAnim()
    {
        Debug.Log("EndAnim!!");
    }

    void HandleFail(string _error)
    {
        Debug.Log("FailError : " + _error);
    }

    void HandleFailImage(string _error)
    {
        Debug.Log("FailLoadImage : " + _error);
    }
    #endregion

    #region Tab Setup
    /// <summary>
    /// Clicking the active tab does nothing. Otherwise pending texture requests are cancelled
    /// through ConnectTexture2D before the new tab is shown, and tabs 1 and 2 request their lists
    /// only when the cache flag is false.
    /// </summary>
    public void HandleClickMode(int _mode)
    {
        SoundControlScript.PlaySound("pressbtn");
        if (indexTap != _mode)
        {
            ConnectTexture2D.CancelAssetRequest("", "");
            indexTap = _mode;
            if (indexTap == 0)
            {
                SetUI();
            }
            else if (indexTap == 1)
            {
                if (!isLoadEmotion)
                {
                    RequestDataListEmotionMember(idCharacterLobby);
                }
                else
                {
                    SetUI();
                }
            }
            else if (indexTap == 2)
            {
                if (!isLoadVoice)
                {
                    RequestDataListVoiceMember(idCharacterLobby);
                }
                else
                {
                    SetUI();
                }
            }
        }
    }
    #endregion

    #region Background selection

    public void HandleClickMap()
    {
        SoundControlScript.PlaySound("pressbtn");
        CallPopupPage(OrderPages.EPage.PopupSelectBackgroundLobby, HandleClosePopupBackground);
    }

    /// <summary>
    /// Reads the id the popup stored under the same ClientData key used in SelectBackground, then
    /// saves it; the visuals update after the server confirms.
    /// </summary>
    void HandleClosePopupBackground(bool _isConfirm)
    {
        if (_isConfirm)
        {
            idBackgroundLobby = Bank.ClientData.GetData<string>("idBackgroundLobby", true);
            ActionChangeBackgroundLobby();
        }
    }

    #endregion


    #region ItemBox

    /// <summary>
    /// On the costume tab a click on the current costume is ignored; any other costume hides the
    /// model and reruns the costume and model chain. On the other tabs the box id is an emotion or
    /// voice id to play.
    /// </summary>
    public void HandleClickItemBox(string _id)
    {
        SoundControlScript.PlaySound("selectsetting");
        if (indexTap == 0)
        {
            if (idCostumeLobby != _id)
            {
                idCostumeLobby = _id;
                emoteCharacter.gameObject.SetActive(false);
                SelectCostumeMember(idCostumeLobby);
            }
        }
        else if (indexTap == 1)
        {
            PlayEmotion(_id);
        }
        else if (indexTap == 2)
        {
            PlayVoice(_id);
        }
    }

    /// <summary>
    /// The voice's load name is passed as both the bundle name and the asset name. An id that is
    /// not in the list plays nothing.
    /// </summary>
    void PlayVoice(string _idVoice)
    {
        for (int i = 0; i < listDataItemVoice.Count; i++)
        {
            if (listDataItemVoice[i].dataVoice.idVoice == _idVoice)
            {
                idVoice = _idVoice;
                string nameAudio = listDataItemVoice[i].dataVoice.loadNameAssetAudio;
                int versionAsset = listDataItemVoice[i].dataVoice.versionAsset;
                ConnectAssetBundles.LoadAssetBundle<AudioClip>("assetAudioVoice",
                    nameAudio, nameAudio, versionAsset, AssetLoading.HandleLoading,
                    HandleLoadAudioComplete, HandleAssetFail<AudioClip>);
                break;
            }
        }
    }

    /// <summary>
    /// The clip is registered under the stored id before it is played by that id, and the mouth
    /// moves for exactly the clip's length.
    /// </summary>
    void HandleLoadAudioComplete(AudioClip _audio)
    {
        AssetLoading.CloseLoading();
        SoundControlScript.AddIdAndAudioSound(idVoice, _audio);
        SoundControlScript.PlayVoice(idVoice);
        emoteCharacter.PlayMouthTime(MouthAnimateKey.Talk, 0.5f, _audio.length);
    }

    /// <summary>
    /// Closes the mouth first so any talking animation stops, then plays the emotion with
    /// HandleEmotionEnd as its end callback.
    /// </summary>
    void PlayEmotion(string _idEmotion)
    {
        for (int i = 0; i < listDataItemEmotion.Count; i++)
        {
            if (listDataItemEmotion[i].dataEmotion.idEmotion == _idEmotion)
            {
                string nameAnimate = listDataItemEmotion[i].dataEmotion.nameAnimate;
                emoteCharacter.PlayMouth(MouthAnimateKey.No_Talk, 1f);
                emoteCharacter.PlayAnim(nameAnimate, HandleEmotionEnd);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the model to the same idle pose used after loading, blending over 0.5 seconds.
    /// </summary>
    void HandleEmotionEnd()
    {
        emoteCharacter.PlayMouth(MouthAnimateKey.No_Talk, 1f);
        emoteCharacter.PlayCrossFade("Idle02", 0.5f);
    }
    #endregion
}
