/*
 * Shows the result screen after a song through a chain of server calls, each started from the
 * previous step's success handler. The steps run in order: submit the score for dance or challenge
 * mode, add daily quest points earned by this play, fetch the player's ranking, then fill the
 * score UI and load the lead character's model. The song, level, score and team are read once in
 * Init from the client data store and shared by every step. If a saved victory pose is still
 * listed by the server, the model plays it with particles before the page opens; otherwise it
 * idles and the page opens at once.
 */
using Character;
using static DataAPI;
using DataStruct;
using DataCardModel = DataAPI.DataCardModel;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PageResultScene : PageBase
{
    // Data
    private UIPageResultScene uiPageResult;
    /// <summary>
    /// Rebuilt on every SetUI call and handed to the UI page.
    /// </summary>
    public UIPageResultScene.Data dataUI;

    private EmoteCharacter emoteCharacter;

    private GamePlayScore.DataScorePlay dataScorePlay;
    private DataSongLevel dataSongLevel;
    private DataSongPlay dataSongPlay;
    /// <summary>
    /// Holds the player's stored record for this level; its clear count and high score are shown
    /// beside this play's numbers.
    /// </summary>
    public DataPlayerSongLevel dataPlayerSongLevel;
    public string idPlayerAlbum;

    private DataPlayerTeam dataPlayerTeam;
    private DataMemberCard dataMemberCard;
    private DataPlayerMemberCard dataPLayerMemberCard;
    /// <summary>
    /// Victory poses the server returns for the lead character, kept after the pose lookup.
    /// </summary>
    public List<DataItemVictoryPoseMember> listVictoryPose;
    /// <summary>
    /// Pose id saved on the device for the lead character's code name; empty means no pose was
    /// chosen.
    /// </summary>
    private string idCenterVictoryPose;
    /// <summary>
    /// Animation name of the matched pose, reset for every result; an empty value falls back to
    /// Idle02 when played.
    /// </summary>
    public string nameAnim;

    /// <summary>
    /// Either dance or challenge; decides which score and ranking calls are used, and defaults to
    /// dance when nothing is stored.
    /// </summary>
    private string mode;
    /// <summary>
    /// Read only in challenge mode, in CallAPIAddScore, and reused later for the challenge ranking
    /// request.
    /// </summary>
    private string idChallenge;

    public GameObject posModelInstantiate;
    public Animator animShowVictory;
    public Animator animShowVictoryText;
    public Transform posParStartVictory;
    public Transform posParVictory;

    /// <summary>
    /// True only when the saved pose id matched a pose in the server list; it decides the model
    /// position and whether the pose sequence plays.
    /// </summary>
    private bool isVictoryPose;

    /// <summary>
    /// Points earned by this play, one entry per qualifying quest, rebuilt each time daily quest
    /// data arrives.
    /// </summary>
    private List<DataStruct.DataPointDailyQuest> listDataPointDailyQuest;

    /// <summary>
    /// Stays zero until a ranking response sets it; zero also stands for an unranked challenge.
    /// </summary>
    private int rankingResult;
    // Functions

    public override void Init()
    {
        base.Init();

        uiPageResult = uiBase.GetComponent<UIPageResultScene>();

        SoundControlScript.ClearListCheck();

        dataSongLevel = Bank.ClientData.GetData("songLevel", new DataSongLevel(), true);
        dataSongPlay = Bank.ClientData.GetData("songPlay", new DataSongPlay(), true);
        dataPlayerSongLevel = Bank.ClientData.GetData("playerSongLevel", new DataPlayerSongLevel(), true);
        idPlayerAlbum = Bank.ClientData.GetData("idPlayerAlbum", "", true);

        dataScorePlay = Bank.ClientData.GetData(new GamePlayScore.DataScorePlay(), true);
        dataPlayerTeam = Bank.ClientData.GetData(new DataPlayerTeam(), true);

        mode = Bank.ClientData.GetData("mode", "dance", true);

        // The loading overlay stays up through the whole chain, with its text changed at each
        // stage, and is closed only when the model finishes loading.
        AssetLoading.LoadingDefault("Resulting score play...");
        CallAPIAddScore();
    }

    /// <summary>
    /// Submits this play's combo and total score. Dance mode also sends the player album id, while
    /// challenge mode sends the challenge id instead. Both reach HandleAddScore on success, so the
    /// rest of the chain is shared, and a mode other than these two sends nothing and the chain
    /// stops here.
    /// </summary>
    private void CallAPIAddScore()
    {
        if (mode == "dance")
        {
            DataActionAddScorePlay data = new DataActionAddScorePlay();
            data.idPlayerAlbumPlay = idPlayerAlbum;
            data.idSongLevel = dataSongLevel.idSongLevel;
            data.idSongPlay = dataSongPlay.idSongPlay;
            data.combo = dataScorePlay.combo;
            data.score = dataScorePlay.TotalScore;
            Bank.ConnectAPI.RequestAPIAction("test_player_song_plays/API_Action_Add_ScorePlay", "p1", data,
                HandleAddScore, HandleFail);
        }
        else if (mode == "challenge")
        {
            idChallenge = Bank.ClientData.GetData("challengeId", "", true);
            DataActionAddScoreChallenge data = new DataActionAddScoreChallenge();
            data.idSongLevel = dataSongLevel.idSongLevel;
            data.idSongPlay = dataSongPlay.idSongPlay;
            data.idChallenge = idChallenge;
            data.combo = dataScorePlay.combo;
            data.score = dataScorePlay.TotalScore;
            Bank.ConnectAPI.RequestAPIAction("test_player_challenges/API_Action_Add_ScoreChallenge", "p1", data,
                HandleAddScore, HandleFail);
        }
    }

    /// <summary>
    /// The completion flag is not inspected, so any success response moves on to the daily quest
    /// check.
    /// </summary>
    private void HandleAddScore(bool _isComplete)
    {
        CheckDailyQuest();
    }

    private void CheckDailyQuest()
    {
        AssetLoading.LoadingDefault("Check daily quest...");
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataDailyQuest>("test_player_daily_quests/API_Player_Data_DailyQuest", "p1",
            HandleLoadDataDaily, HandleFail);
    }

    /// <summary>
    /// Collects points only while the main quest reward is unclaimed, and then only for quests
    /// whose item is unclaimed and whose points are still below target. All points go out in one
    /// request; with nothing to send, it calls the next step directly with true, so both paths
    /// reach the ranking lookup.
    /// </summary>
    private void HandleLoadDataDaily(PlayerDataDailyQuest _data)
    {
        listDataPointDailyQuest = new List<DataPointDailyQuest>();
        if (!_data.data.isGetItemMainQuest)
        {
            // The three lists are read by the same index, so listIsGetItemQuest and listPointQuest
            // need at least as many entries as listQuest.
            for (int i = 0; i < _data.data.listQuest.Count; i++)
            {
                // For example, a quest with target 10 and 10 points already is skipped. One at 7
                // is still checked even if this play would add more than the 3 remaining, and the
                // full count is sent.
                if (!_data.data.listIsGetItemQuest[i] && _data.data.listPointQuest[i] < _data.data.listQuest[i].pointQuest)
                {
                    CheckPointQuest(_data.data.listQuest[i]);
                }
            }
        }
        if (listDataPointDailyQuest.Count > 0)
        {
            AssetLoading.LoadingDefault("Add score quest...");
            DataActionAddPointDailyQuest data = new DataActionAddPointDailyQuest();
            data.listData = listDataPointDailyQuest;
            Bank.ConnectAPI.RequestAPIAction("test_player_daily_quests/API_Action_Add_Point_DailyQuest", "p1", data,
                HandleActionAddPointDailyQuest, HandleFail);
        }
        else
        {
            HandleActionAddPointDailyQuest(true);
        }
    }

    /// <summary>
    /// Resets the ranking before loading it for the current mode; only dance and challenge load a
    /// ranking, so any other mode never reaches ResultScore.
    /// </summary>
    private void HandleActionAddPointDailyQuest(bool _isSuccess)
    {
        AssetLoading.LoadingDefault("Check ranking...");
        rankingResult = 0;
        if (mode == "dance")
        {
            LoadRankingDance(dataSongLevel.idSongLevel);
        }
        else if (mode == "challenge")
        {
            LoadRankingChallenge(idChallenge);
        }
    }

    private void LoadRankingDance(string _id)
    {
        DR_DataListRankingPlayerSongLevel data = new DR_DataListRankingPlayerSongLevel();
        data.idSongLevel = _id;

        Bank.ConnectAPI.RequestAPIParam<DataListRankingPlayerSongLevel, DR_DataListRankingPlayerSongLevel>("test_player_song_levels/API_DataList_RankingPlayerSongLevel", data,
            HandleLoadRankingDance, HandleFail);
    }

    private void LoadRankingChallenge(string _id)
    {
        DR_PlayerGetRankingChallenge data = new DR_PlayerGetRankingChallenge();
        data.idChallenge = _id;

        Bank.ConnectAPI.RequestAPIParamPlayer<PlayerGetRankingChallenge, DR_PlayerGetRankingChallenge>("test_player_challenges/API_Player_Get_Ranking_Challenge", "p1", data,
            HandleLoadRankingChallenge, HandleFail);
    }

    private void HandleLoadRankingDance(DataListRankingPlayerSongLevel _dataList)
    {
        rankingResult = _dataList.rankingPlayer;
        ResultScore();
    }

    private void HandleLoadRankingChallenge(PlayerGetRankingChallenge _data)
    {
        // When the player has no challenge rank the value stays 0, and that 0 is still stored for
        // later pages.
        if (_data.data.isRanking)
        {
            rankingResult = _data.data.ranking;
        }
        Bank.ClientData.SetData("rankingChallenge", rankingResult, true);
        ResultScore();
    }

    /// <summary>
    /// Turns one quest into points by its type number. Types that compare an id or level add one
    /// point, and the note-count types add this play's count for that note kind. Type 8 adds one
    /// point with no condition, and type numbers outside 2 to 14 add nothing.
    /// </summary>
    private void CheckPointQuest(DataQuest _dataQuest)
    {
        string idQuest = _dataQuest.idQuest;
        string idLink = _dataQuest.idLink;
        switch (_dataQuest.indexTypeQuest)
        {
            case 2: // Complete Song Play in album
                // Compares the song id, not the song level id used by type 3.
                if(dataSongPlay.dataSong.idSong == idLink)
                {
                    AddDataPointDailyQuest(idQuest, 1);
                }
                break;
            case 3: // Complete Song and Level
                if (dataSongLevel.idSongLevel == idLink)
                {
                    AddDataPointDailyQuest(idQuest, 1);
                }
                break;
            case 4: // Any Character
            case 5: // Any Costume
            case 6: // Any Card
                CheckQuestConditionTeam(idQuest, _dataQuest.indexTypeQuest, idLink);
                break;
            case 7: // Any Difficult
                if (dataSongLevel.indexLevel == _dataQuest.indexLink)
                {
                    AddDataPointDailyQuest(idQuest, 1);
                }
                break;
            case 8: // Skill Use Count
                AddDataPointDailyQuest(idQuest, 1);
                break;
            case 9: // Red Note Count
                AddDataPointDailyQuest(idQuest, dataScorePlay.redTapScore);
                break;
            case 10: // Green Note Count
                AddDataPointDailyQuest(idQuest, dataScorePlay.greenHoldScore);
                break;
            case 11: // Blue Note Count
                AddDataPointDailyQuest(idQuest, dataScorePlay.blueSwipeScore);
                break;
            case 12: // Total Fantastic Note
                AddDataPointDailyQuest(idQuest, dataScorePlay.fantastic);
                break;
            case 13: // Total Dual Note
                AddDataPointDailyQuest(idQuest, dataScorePlay.dualScore);
                break;
            case 14: // Full Combo Play
                // A play counts as full combo only when the combo equals the level's max note
                // count exactly.
                if(dataScorePlay.combo == dataSongLevel.maxNotes)
                {
                    AddDataPointDailyQuest(idQuest, 1);
                }
                break;
        }
    }

    /// <summary>
    /// Scans the team for the first card whose character id (type 4), costume id (type 5) or member
    /// card id (type 6) equals the quest link. The break stops after one match, so a team holding
    /// two matching cards still earns a single point.
    /// </summary>
    private void CheckQuestConditionTeam(string _idQuest, int _index, string _idLink)
    {
        for (int i = 0; i < dataPlayerTeam.listPlayerMemberCard.Count; i++)
        {
            if (_index == 4)
            {
                if (dataPlayerTeam.listPlayerMemberCard[i].GetDataCharacter.idCharacter == _idLink)
                {
                    AddDataPointDailyQuest(_idQuest, 1);
                    break;
                }
            } else if (_index == 5)
            {
                if (dataPlayerTeam.listPlayerMemberCard[i].dataMemberCard.dataCardCostume.idCardCostume == _idLink)
                {
                    AddDataPointDailyQuest(_idQuest, 1);
                    break;
                }
            } else if (_index == 6)
            {
                if (dataPlayerTeam.listPlayerMemberCard[i].dataMemberCard.idMemberCard == _idLink)
                {
                    AddDataPointDailyQuest(_idQuest, 1);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Appends without merging; the list holds one entry per quest only because each quest is
    /// checked once per response.
    /// </summary>
    private void AddDataPointDailyQuest(string _idQuest, int _point)
    {
        DataPointDailyQuest data = new DataPointDailyQuest();
        data.idQuest = _idQuest;
        data.pointQuest = _point;
        listDataPointDailyQuest.Add(data);
    }

    #region Process
    /// <summary>
    /// Runs once the ranking is known: plays the result sounds, picks the lead card, starts the
    /// victory pose lookup and fills the UI. SetUI is called right after the pose or model request
    /// is started, not after the model has loaded.
    /// </summary>
    private void ResultScore()
    {
        SoundControlScript.PlaySoundMusic("endbgresult");
        SoundControlScript.PlaySound("resultscore");

        if(string.IsNullOrEmpty(dataSongLevel.idSongLevel))
        {
            dataSongLevel.idSongLevel = "atk_e";
        }

        // The first team card is the lead character. With an empty team a placeholder card is
        // built, and dataPLayerMemberCard stays unset, so no star is applied to the model.
        if (dataPlayerTeam.listPlayerMemberCard.Count > 0)
        {
            dataMemberCard = dataPlayerTeam.listPlayerMemberCard[0].dataMemberCard;
            dataPLayerMemberCard = dataPlayerTeam.listPlayerMemberCard[0];
        }
        else
        {
            dataMemberCard = new DataMemberCard()
            {
                dataCharacter = new DataCharacter()
                {
                    codeName = "chp"
                 },
                dataCardCostume = new DataCardCostume()
                {
                    codeName = "atk"
                }
            };
        }

        // The saved pose is keyed by the character's code name plus _victory, so a code name chp
        // reads the key chp_victory; the empty default means no pose.
        idCenterVictoryPose = MemoryData.LoadDataString(dataMemberCard.dataCharacter.codeName+"_victory", "");
        // Both pose fields are reset before the lookup so a repeated result never reuses an
        // earlier pose.
        nameAnim = "";
        isVictoryPose = false;
        if (!string.IsNullOrEmpty(idCenterVictoryPose))
        {
            DR_DataListItemVictoryPoseMember param = new DR_DataListItemVictoryPoseMember();
            param.idCharacter = dataMemberCard.dataCharacter.idCharacter;
            Bank.ConnectAPI.RequestAPIParam<DataListItemVictoryPoseMember, DR_DataListItemVictoryPoseMember>("test_items/API_DataList_Item_VictoryPose_Member", param,
                HandleParamVictoryPose, HandleFail);
        }
        else
        {
            CheckAnimVictoryPose();
        }

        SetUI();
        SoundControlScript.PlaySound("clapresult");
    }

    private void SetUI()
    {
        // Most fields copy this play's score, and the rest come from the level's conditions and
        // the player's stored record.
        dataUI = new UIPageResultScene.Data();

        dataUI.NameAlbum = dataSongPlay.dataSong.nameSong.Get;

        dataUI.ranking = 0;
        dataUI.LevelSelectMode = dataSongLevel.indexLevel;

        dataUI.Fantastic = dataScorePlay.fantastic;
        dataUI.Perfect = dataScorePlay.perfect;
        dataUI.Great = dataScorePlay.great;
        dataUI.Good = dataScorePlay.good;
        dataUI.Miss = dataScorePlay.miss;
        dataUI.Combo = dataScorePlay.combo;
        dataUI.Red = dataScorePlay.redScore;
        dataUI.Blue = dataScorePlay.blueScore;
        dataUI.Green = dataScorePlay.greenScore;
        dataUI.festivalNote = dataScorePlay.festivalNote;
        dataUI.FestivalActive = dataScorePlay.festivalActive;
        dataUI.Score = dataScorePlay.TotalScore;
        // Shows one more than the stored clear count for this level.
        dataUI.Clear = dataPlayerSongLevel.heightClear + 1;
        dataUI.HighScore = dataPlayerSongLevel.heightScore;
        dataUI.ConditionScore = dataSongLevel.conditionScore;
        dataUI.ConditionCombo = dataSongLevel.conditionCombo;
        dataUI.ConditionClear = dataSongLevel.conditionClear;

        dataUI.RatingScore = dataScorePlay.rankScore;

        // Replaces the 0 set above with the ranking from the server chain, which is already final
        // because SetUI runs only from ResultScore.
        dataUI.ranking = rankingResult;

        uiPageResult.Init(dataUI);
    }

    #region Victory Pose

    /// <summary>
    /// Runs 3 seconds after the pose cross-fade starts; it removes the start particle and plays the
    /// closing victory animations, and only then opens the page.
    /// </summary>
    private void FinishVictoryPose()
    {
        ManagerParticleScript.DestroyPar("ParStart");
        animShowVictory.Play("ShowVictory");
        animShowVictoryText.Play("IdleVictory");
        OpenPage();
    }

    /// <summary>
    /// Finds the pose whose id equals the saved id and takes its animation name; if none matches,
    /// isVictoryPose stays false and the normal idle path is used.
    /// </summary>
    private void HandleParamVictoryPose(DataListItemVictoryPoseMember _dataList)
    {
        listVictoryPose = _dataList.listData;
        for (int i = 0; i < listVictoryPose.Count; i++)
        {
            if (listVictoryPose[i].dataVictoryPose.idVictoryPose == idCenterVictoryPose)
            {
                nameAnim = listVictoryPose[i].dataVictoryPose.nameAnimate;
                isVictoryPose = true;
                break;
            }
        }
        CheckAnimVictoryPose();
    }

    /// <summary>
    /// Both pose paths meet here before the model load, and the particle and text animation start
    /// before the model request is sent.
    /// </summary>
    private void CheckAnimVictoryPose()
    {
        if (isVictoryPose)
        {
            ManagerParticleScript.PlayParticle("ParStart", posParStartVictory, 1, 0, false, false);
            animShowVictoryText.Play("PlayVictory");
        }
        LoadModel();
    }

    #endregion

    #region Model

    /// <summary>
    /// Asks the server where character models are packaged; HandleDataCardModel then loads the lead
    /// card's model asset from it.
    /// </summary>
    private void LoadModel()
    {
        DR_DataCardModel param = new DR_DataCardModel();
        param.nameAssetBundle = "asset_mc";
        Bank.ConnectAPI.RequestAPIParam<DataCardModel, DR_DataCardModel>("test_card_models/API_Data_CardModel", param,
            HandleDataCardModel, HandleFail);
    }

    private void HandleDataCardModel(DataCardModel _data)
    {
        // The bundle name and version come from the server response, while the asset name comes
        // from the lead card.
        Bank.ConnectAssetBundles.LoadAssetBundle<GameObject>("assetModelCharacter", _data.data.loadNameAssetModel,
            dataMemberCard.nameAssetModel, _data.data.versionAsset, AssetLoading.HandleLoading,
            HandleLoadModelComplete, HandleAssetFail);
    }

    /// <summary>
    /// Replaces any model from an earlier load, then places and dresses the new one. The object
    /// stays inactive while position, size, rarity and star are set, and is shown only afterwards.
    /// </summary>
    private void HandleLoadModelComplete(GameObject _model)
    {
        AssetLoading.CloseLoading();
        if (emoteCharacter != null)
        {
            Destroy(emoteCharacter.gameObject);
        }
        // Range with int bounds excludes the upper bound, so rand is 0 or 1, choosing Smile or
        // No_Talk about half the time each; it is used only with a victory pose.
        int rand = UnityEngine.Random.Range(0, 2);
        emoteCharacter = Instantiate(_model).GetComponent<EmoteCharacter>();
        emoteCharacter.gameObject.SetActive(false);
        if (isVictoryPose)
        {
            // A posing model is centred and parented under posModelInstantiate; otherwise it
            // stands to the left at x -27 with no parent.
            emoteCharacter.gameObject.transform.position = new Vector3(0, 28, 20);
            emoteCharacter.transform.SetParent(posModelInstantiate.transform);
        }
        else
        {
            emoteCharacter.gameObject.transform.position = new Vector3(-27, 28, 20);
        }

        // Turned 180 degrees about the vertical axis.
        emoteCharacter.gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
        emoteCharacter.CharacterSize = 0.7f;
        emoteCharacter.SetRarityModel(dataMemberCard.GetIndexRarity, -1);
        // Only a real team card carries a star.
        if (dataPLayerMemberCard != null) emoteCharacter.SetStarModel(dataPLayerMemberCard.star, -1);
        emoteCharacter.gameObject.SetActive(true);

        if (isVictoryPose)
        {
            if (rand == 1)
            {
                emoteCharacter.PlayMouth(Character.Animate.MouthAnimateKey.Smile);
            }
            else
            {
                emoteCharacter.PlayMouth(Character.Animate.MouthAnimateKey.No_Talk);
            }
            PlayAnim();
        }
        else
        {
            // Without a pose the page opens as soon as the model is shown.
            emoteCharacter.PlayAnim("Idle02");
            animShowVictoryText.Play("IdleVictory");
            OpenPage();
        }
    }

    /// <summary>
    /// Starts the pose sequence: Idle now, the cross-fade 0.5 s later and FinishVictoryPose 3 s
    /// after that, so the page opens about 3.5 s after the model appears. Invoke finds these
    /// methods by their string names, so renaming them stops the sequence.
    /// </summary>
    private void PlayAnim()
    {
        if (emoteCharacter != null)
        {
            emoteCharacter.PlayAnim("Idle");
            Invoke("PlayAnimCrossFade", 0.5f);
        }
    }

    private void PlayAnimCrossFade()
    {
        string animPlay = nameAnim;
        // Idle02 is used if the matched pose had no animation name.
        if (string.IsNullOrEmpty(animPlay)) animPlay = "Idle02";
        if (emoteCharacter != null)
        {
            emoteCharacter.PlayCrossFade(animPlay, 0.5f);
            Invoke("FinishVictoryPose", 3f);
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// Plays the UI gate animation once the page has finished opening.
    /// </summary>
    protected override void OpenFinish()
    {
        base.OpenFinish();
        uiPageResult.AnimGate();
    }

    #region OnClick

    /// <summary>
    /// Moves on to the user result page in the same scene.
    /// </summary>
    public void OnclickOk()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(OrderPages.EPage.PageResultUser, OrderPages.EScene.ResultScore);
    }

    #region Popup

    public void HandleOnClickRanking()
    {
        SoundControlScript.PlaySound("pressbtn");
        Bank.ClientData.SetData("rankingMode", mode, true);

        CallPopupPage(OrderPages.EPage.PopupRankingSongLevel);
    }

    #endregion

    #endregion
}
