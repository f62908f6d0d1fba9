/*
 * Drives the theater page: it loads the player's stage play and dub choices, and also the
 * character's victory poses and owned items when the team has a lead member card. It then fills
 * the UI and shows a 3D model that plays the chosen pose. Requests run in chained stages: player
 * data first, then the stage-play and dub lists together, then the two victory-pose lists
 * together, with countDataHandle counting arrivals in each pair. SetUI opens the page; OpenFinish
 * then loads the model and finishes opening only once the model appears. The chosen pose id is
 * kept in MemoryData, keyed by the character's codeName, across visits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PageTheater : PageBase
{
    private UIPageTheater uiPageTheater = null;
    private UIPageTheater.Data dataUi = null;
    private DataStruct.DataPlayerTeam dataPlayerTeam = null;
    private DataStruct.DataMemberCard dataMemberCard = null;
    private DataStruct.DataPlayerMemberCard dataPlayerMemberCard = null;
    private string idStagePlayTheater;
    private string idDubTheater;

    public List<DataStruct.DataItemStagePlay> listItemStagePlay = null;
    public DataStruct.DataItemStagePlay dataItemStagePlay = null;
    public List<DataStruct.DataItemDub> listItemDub = null;
    public DataStruct.DataItemDub dataItemDub = null;
    public List<DataStruct.DataItemVictoryPoseMember> listItemVictoryPoseMember = null;
    public List<DataStruct.DataPlayerItem> listItemPlayer = null;

    /// <summary>
    /// Counts finished requests in the current pair of requests and is reset to 0 before each pair,
    /// so the same counter serves both the list pair and the victory-pose pair.
    /// </summary>
    private int countDataHandle = 0;

    private EmoteCharacter emoteCharacter = null;
    private DataStruct.DataPlayer dataPlayer;

    /// <summary>
    /// Id of the selected victory pose, read from and written to MemoryData; nameVictory holds that
    /// pose's animation name and stays empty until a pose id is matched.
    /// </summary>
    private string idVictorySelect;
    private string nameVictory;

    // Use this for initialization
    public override void Init()
    {
        base.Init();

        uiPageTheater = uiBase.GetComponent<UIPageTheater>();

        dataMemberCard = new DataStruct.DataMemberCard();
        dataPlayerMemberCard = new DataStruct.DataPlayerMemberCard();
        listItemVictoryPoseMember = new List<DataStruct.DataItemVictoryPoseMember>();
        listItemPlayer = new List<DataStruct.DataPlayerItem>();

        dataPlayerTeam = Bank.ClientData.GetData<DataStruct.DataPlayerTeam>(new DataStruct.DataPlayerTeam());

        // Only the first card of the team is used; later checks of dataMemberCard.idMemberCard
        // decide whether a model and victory poses are loaded at all.
        if (dataPlayerTeam.listPlayerMemberCard.Count > 0)
        {
            dataMemberCard = dataPlayerTeam.listPlayerMemberCard[0].dataMemberCard;
            dataPlayerMemberCard = dataPlayerTeam.listPlayerMemberCard[0];
        }

        // The key is the character's codeName plus "_victory", the same key ClosePage writes, so a
        // codeName of "hero" reads "hero_victory".
        idVictorySelect = MemoryData.LoadDataString(dataMemberCard.dataCharacter.codeName + "_victory");

        nameVictory = "";

        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandlePlayerDataPlayer, HandleFail<DataAPI.PlayerDataPlayer>);
    }

    protected override void OpenFinish()
    {
        // With a member card, base.OpenFinish is deferred until HandleLoadModelComplete has placed
        // the model; without one the page finishes opening at once.
        if (!string.IsNullOrEmpty(dataMemberCard.idMemberCard))
        {
            LoadDataModel();
        }
        else
        {
            base.OpenFinish();
        }
    }

    private void LoadDataModel()
    {
        AssetLoading.LockTouchScreen(false);
        AssetLoading.LoadingDefault("Load model center...");

        DataAPI.DR_DataCardModel dr_DataCardModel = new DataAPI.DR_DataCardModel();

        dr_DataCardModel.nameAssetBundle = "asset_mc";

        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataCardModel, DataAPI.DR_DataCardModel>("test_card_models/API_Data_CardModel", dr_DataCardModel, HandleDataCardModel, HandleFail<DataAPI.DataCardModel>);
    }

    private void HandleDataCardModel(DataAPI.DataCardModel _data)
    {
        // The bundle name and version come from the server reply, the asset name from the member
        // card; the loaded prefab is passed to HandleLoadModelComplete.
        Bank.ConnectAssetBundles.LoadAssetBundle<GameObject>("assetModelCharacter", _data.data.loadNameAssetModel, dataMemberCard.nameAssetModel, _data.data.versionAsset, AssetLoading.HandleLoading, HandleLoadModelComplete, HandleAssetFail<GameObject>);
    }

    private void HandleLoadModelComplete(GameObject _obj)
    {
        AssetLoading.CloseLoading();

        // Destroys any earlier instance first, so a reload leaves a single model in the scene.
        if (emoteCharacter != null)
        {
            GameObject.Destroy(emoteCharacter.gameObject);
        }

        emoteCharacter = GameObject.Instantiate(_obj).GetComponent<EmoteCharacter>();

        // Kept inactive while position, size, rarity and star are applied, then shown in one step.
        emoteCharacter.gameObject.SetActive(false);

        emoteCharacter.gameObject.transform.position = new Vector3(-22.0f, 28f, 50f);
        emoteCharacter.gameObject.transform.eulerAngles = new Vector3(0f, 180f, 0f);

        emoteCharacter.CharacterSize = 0.7f;

        emoteCharacter.SetRarityModel(dataMemberCard.GetIndexRarity, -1f);
        emoteCharacter.SetStarModel(dataPlayerMemberCard.star, -1f);

        emoteCharacter.gameObject.SetActive(true);

        // Plays the pose name if HandleSelectVictoryPose already resolved one during SetUI, else
        // the Idle02 animation.
        if (string.IsNullOrEmpty(nameVictory))
        {
            emoteCharacter.PlayAnim("Idle02", null);
        }
        else
        {
            emoteCharacter.PlayAnim(nameVictory, null);
        }

        // Finishing the open only here keeps the page from completing before the model exists.
        base.OpenFinish();
    }

    protected override void CloseFinish()
    {
        // Only hides the model; the next model load destroys this instance before creating a new
        // one.
        if (emoteCharacter != null)
        {
            emoteCharacter.gameObject.SetActive(false);
        }

        base.CloseFinish();
    }

    private void HandlePlayerDataPlayer(DataAPI.PlayerDataPlayer _dataPlayer)
    {
        dataPlayer = _dataPlayer.data;

        idStagePlayTheater = dataPlayer.idStagePlay;
        idDubTheater = dataPlayer.idDub;

        // Starts the first pair: both list handlers below call CheckDataHandleConfirm, and the
        // order in which they arrive does not matter.
        countDataHandle = 0;

        Bank.ConnectAPI.RequestAPI<DataAPI.DataListItemStagePlay>("test_items/API_DataList_Item_StagePlay", HandleDataListItemStagePlay, HandleFail<DataAPI.DataListItemStagePlay>);
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListItemDub>("test_items/API_DataList_Item_Dub", HandleDataListItemDub, HandleFail<DataAPI.DataListItemDub>);
    }

    private void HandleDataListItemStagePlay(DataAPI.DataListItemStagePlay _dataList)
    {
        listItemStagePlay = _dataList.listData;

        SelectStagePlay(idStagePlayTheater);

        CheckDataHandleConfirm();
    }

    /// <summary>
    /// Looks up the stage play by id; if none matches, it falls back to the first list entry and
    /// stores that entry's dataItem.idLink instead. The result goes to ClientData under
    /// idStagePlayTheater, the key HandleCloseSelectStagePlay reads back.
    /// </summary>
    private void SelectStagePlay(string _id)
    {
        bool isCheck = false;
        for (int i = 0; i < listItemStagePlay.Count; i++)
        {
            if (_id == listItemStagePlay[i].dataStagePlay.idStagePlay)
            {
                dataItemStagePlay = listItemStagePlay[i];

                isCheck = true;

                break;
            }
        }

        if (!isCheck)
        {
            dataItemStagePlay = listItemStagePlay[0];

            idStagePlayTheater = Bank.ClientData.SetData<string>("idStagePlayTheater", dataItemStagePlay.dataItem.idLink);
        }
        else
        {
            idStagePlayTheater = Bank.ClientData.SetData<string>("idStagePlayTheater", _id);
        }
    }

    private void ActionChangeStagePlay()
    {
        DataAPI.DataActionChangeStagePlay dataActionChangeStagePlay = new DataAPI.DataActionChangeStagePlay();
        dataActionChangeStagePlay.idStagePlay = idStagePlayTheater;

        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionChangeStagePlay>("test_players/API_Action_Change_StagePlay", "p1", dataActionChangeStagePlay, HandleActionChangeStagePlay, HandleFail<DataAPI.DataActionChangeStagePlay>);
    }

    private void HandleActionChangeStagePlay(bool _isSuccess)
    {
        // On server success the stored id is re-resolved into dataItemStagePlay and the whole UI
        // is rebuilt; on failure dataItemStagePlay and the UI stay as they were.
        if (_isSuccess)
        {
            SelectStagePlay(idStagePlayTheater);

            SetUI();
        }
    }

    private void HandleDataListItemDub(DataAPI.DataListItemDub _dataList)
    {
        listItemDub = _dataList.listData;

        SelectDub(idDubTheater);

        CheckDataHandleConfirm();
    }

    /// <summary>
    /// Unlike SelectStagePlay, an unknown id has no fallback: an empty id is stored, which SetUI
    /// treats as a muted dub, and dataItemDub keeps its previous value.
    /// </summary>
    private void SelectDub(string _id)
    {
        bool isCheck = false;
        for (int i = 0; i < listItemDub.Count; i++)
        {
            if (_id == listItemDub[i].dataDub.idDub)
            {
                dataItemDub = listItemDub[i];

                isCheck = true;

                break;
            }
        }

        if (!isCheck)
        {
            idDubTheater = Bank.ClientData.SetData<string>("idDubTheater", "");
        }
        else
        {
            idDubTheater = Bank.ClientData.SetData<string>("idDubTheater", _id);
        }
    }

    private void ActionChangeDub()
    {
        DataAPI.DataActionChangeDub dataActionChangeDub = new DataAPI.DataActionChangeDub();
        dataActionChangeDub.idDub = idDubTheater;

        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionChangeDub>("test_players/API_Action_Change_Dub", "p1", dataActionChangeDub, HandleActionChangeDub, HandleFail<DataAPI.DataActionChangeDub>);
    }

    private void HandleActionChangeDub(bool _isSuccess)
    {
        if (_isSuccess)
        {
            SelectDub(idDubTheater);

            SetUI();
        }
    }

    /// <summary>
    /// Runs once per list reply; on the second reply it either builds the UI directly when there is
    /// no member card or starts the victory-pose pair.
    /// </summary>
    private void CheckDataHandleConfirm()
    {
        countDataHandle = countDataHandle + 1;

        if (countDataHandle >= 2)
        {
            if (string.IsNullOrEmpty(dataMemberCard.idMemberCard))
            {
                SetUI();
            }
            else
            {
                RequestVictoryPose();
            }
        }
    }

    private void RequestVictoryPose()
    {
        // Reset before sending, so the two replies below count from zero toward 2.
        countDataHandle = 0;

        DataAPI.DR_DataListItemVictoryPoseMember drDataListItemVictoryPoseMember = new DataAPI.DR_DataListItemVictoryPoseMember();
        drDataListItemVictoryPoseMember.idCharacter = dataMemberCard.dataCharacter.idCharacter;

        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataListItemVictoryPoseMember, DataAPI.DR_DataListItemVictoryPoseMember>("test_items/API_DataList_Item_VictoryPose_Member", drDataListItemVictoryPoseMember, HandleDataListItemVictoryPoseMember, HandleFail<DataAPI.DataListItemVictoryPoseMember>);

        DataAPI.DR_PlayerDataListItemVictoryPoseMember drPlayerDataListItemVictoryPoseMember = new DataAPI.DR_PlayerDataListItemVictoryPoseMember();
        drPlayerDataListItemVictoryPoseMember.idCharacter = dataMemberCard.dataCharacter.idCharacter;

        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListItem, DataAPI.DR_PlayerDataListItemVictoryPoseMember>("test_player_items/API_Player_DataList_Item_VictoryPose_Member", "p1", drPlayerDataListItemVictoryPoseMember, HandleDataListPlayerItem, HandleFail<DataAPI.PlayerDataListItem>);
    }

    private void HandleDataListItemVictoryPoseMember(DataAPI.DataListItemVictoryPoseMember _dataList)
    {
        listItemVictoryPoseMember = _dataList.listData;

        CheckDataHandleConfirmVictoryPose();
    }

    private void HandleDataListPlayerItem(DataAPI.PlayerDataListItem _dataList)
    {
        listItemPlayer = _dataList.listData;

        CheckDataHandleConfirmVictoryPose();
    }

    private void CheckDataHandleConfirmVictoryPose()
    {
        countDataHandle = countDataHandle + 1;

        if (countDataHandle >= 2)
        {
            SetUI();
        }
    }

    private void SetUI()
    {
        dataUi = new UIPageTheater.Data();
        // An empty dub id marks the dub as muted and skips loading its thumbnail.
        dataUi.isMuteDub = string.IsNullOrEmpty(idDubTheater);

        if (!dataUi.isMuteDub)
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", dataItemDub.dataItem.loadNameThumbnail, dataUi.textureCharacter.HandleTexture2D, HandleFail);
        
        Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", dataItemStagePlay.dataItem.loadNameThumbnail, dataUi.textureStage.HandleTexture2D, HandleFail);

        // Builds one item box per pose of this character; without a member card the list stays as
        // the empty one created in Init, so no boxes are built.
        for (int i = 0; i < listItemVictoryPoseMember.Count; i++)
        {
            ItemboxTheater.Data _data = new ItemboxTheater.Data();

            _data.idItem = listItemVictoryPoseMember[i].dataVictoryPose.idVictoryPose;
            _data.strName = listItemVictoryPoseMember[i].dataVictoryPose.nameVictoryPose.Get;
            // Locked unless the player owns an item whose idItem equals the pose's item id.
            _data.LockOn = CheckLockVictoryPose(listItemVictoryPoseMember[i].dataItem.idItem);

            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", listItemVictoryPoseMember[i].dataItem.loadNameThumbnail, _data.helpTexture2D.HandleTexture2D, HandleFail);

            dataUi.listDataItemTheater.Add(_data);
        }

        uiPageTheater._Init(dataUi);

        // Reapplies the saved pose so its animation name is known and highlighted; with none
        // saved, the UI is told the empty id.
        if (!string.IsNullOrEmpty(idVictorySelect))
        {
            HandleSelectVictoryPose(idVictorySelect);
        }
        else
        {
            uiPageTheater._CheckSelect(idVictorySelect);
        }

        OpenPage();
    }

    /// <summary>
    /// Linear scan of owned items: returns false (unlocked) on the first id match, and true when
    /// nothing matches or the list is empty.
    /// </summary>
    private bool CheckLockVictoryPose(string _id)
    {
        for (int i = 0; i < listItemPlayer.Count; i++)
        {
            if (listItemPlayer[i].dataItem.idItem == _id)
            {
                return false;
            }
        }

        return true;
    }

    public void HandleSelectDub()
    {
        SoundControlScript.PlaySound("pressbtn");
        CallPopupPage(OrderPages.EPage.PopupSelectDub, HandleCloseSelectDub);
    }

    void HandleCloseSelectDub(bool _isConfirm)
    {
        if (_isConfirm)
        {
            // Reads the dub id from ClientData, where empty means muted, and posts it to the
            // server on every confirm.
            idDubTheater = Bank.ClientData.GetData<string>("idDubTheater", "");

            ActionChangeDub();
        }
    }

    public void HandleSelectStage()
    {
        SoundControlScript.PlaySound("pressbtn");
        CallPopupPage(OrderPages.EPage.PopupSelectStagePlay, HandleCloseSelectStagePlay);
    }

    void HandleCloseSelectStagePlay(bool _isConfirm)
    {
        if (_isConfirm)
        {
            // Reads the id from ClientData with "st_1" as default and calls the server only when
            // it differs from the current stage play.
            idStagePlayTheater = Bank.ClientData.GetData<string>("idStagePlayTheater", "st_1");

            if (idStagePlayTheater != dataItemStagePlay.dataStagePlay.idStagePlay)
                ActionChangeStagePlay();
        }
    }

    /// <summary>
    /// If no pose matches, idVictorySelect and nameVictory keep their earlier values, and the UI
    /// highlight is refreshed either way. Before the model exists only the name is stored, and
    /// HandleLoadModelComplete plays it later.
    /// </summary>
    public void HandleSelectVictoryPose(string _id)
    {
        SoundControlScript.PlaySound("clickcard");

        for (int i = 0; i < listItemVictoryPoseMember.Count; i++)
        {
            if (listItemVictoryPoseMember[i].dataVictoryPose.idVictoryPose == _id)
            {
                idVictorySelect = listItemVictoryPoseMember[i].dataVictoryPose.idVictoryPose;
                nameVictory = listItemVictoryPoseMember[i].dataVictoryPose.nameAnimate;

                if (emoteCharacter != null)
                    emoteCharacter.PlayAnim(nameVictory, null);

                break;
            }
        }

        uiPageTheater._CheckSelect(idVictorySelect);
    }

    public override void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4F, bool _isUpdateBack = false)
    {
        // Persists the pose under the same codeName key Init reads; the caller's _isUpdateBack is
        // ignored and false is passed on.
        MemoryData.SaveData(dataMemberCard.dataCharacter.codeName + "_victory", idVictorySelect);
        base.ClosePage(_page, _scene, _timeSwitchUI, false);
    }

    void HandleFail(string _error)
    {
        Debug.Log(_error);
    }
}
