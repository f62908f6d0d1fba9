/*
 * Builds and runs one gameplay session. Init reads the chosen song, level, note pattern, speed,
 * mode and team from Bank.ClientData and resolves music and note speed into dataGamePlay. It then
 * fills the UI data (HP, rank thresholds, one button per team card) and hands it all to
 * gamePlayScore and testScript. After the tutorial, DelaySong waits one second, Dance plays the
 * camera and stage animations and StartSong runs six seconds later. testScript reports the song's
 * end through HandleActionComplete and gamePlayScore reports a full combo through
 * HandleActionFullCombo. Success shows the clear or full-combo UI and stores the score for the
 * result scene, while failure leaves through HandleExitGameplay to a page chosen by mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainGameplay : PageBase
{
    public BtnStartGame btnStartGame;
    public TestScript testScript;
    public GamePlayScore gamePlayScore;
    public RandomNotes randomNoteSript;
    private UIPageGamePlay uiPageGamePlay;
    public Animator animCamera;
    public Animator animStage;
    public GameObject stageAll;
    public GameObject mainCameraGamePlay;

    // UI Data
    public UIPageGamePlay.Data uiData;
    public DataGamePlay dataGamePlay;

    public AudioClip musicPlay;
    public AudioClip musicDefault;
    public GamePlayScore.DataScorePlay dataScorePlay;
    public bool isDemo;
    public bool isFullcombo;

    // Data
    public DataStruct.DataPlayerTeam dataPlayerTeam;
    private DataStruct.DataSongPlay dataSongPlay;
    public DataStruct.DataSongLevel dataSongLevel;
    public PatternNote patternNote;
    /// <summary>
    /// Stored speed choice; Init maps 0, 1 and 2 to note speeds 30, 40 and 50, and any other value
    /// keeps whatever speedNote already holds.
    /// </summary>
    private int speed;
    private DataStruct.DataSong dataSong;
    private List<int> listBtnImage;
    private bool isMvMode;
    private bool is3DMode;
    /// <summary>
    /// Read by HandleExitGameplay to choose which page to return to.
    /// </summary>
    private string mode; 
    /// <summary>
    /// Serializable so the values can be set in the inspector; Init overwrites music, speedNote and
    /// damageMissl, and dotDat when the level has a text asset.
    /// </summary>
    [System.Serializable]
    public class DataGamePlay
    {
        public int speedNote;
        public int damageMissl;
        public AudioClip music;
        public TextAsset dotDat;
        public DataGamePlay()
        {
            speedNote = 60;
            damageMissl = 10;
            music = null;
            dotDat = null;
        }
    }

    public override void Init()
    {
        base.Init();
        uiPageGamePlay = uiBase.GetComponent<UIPageGamePlay>();
        // Data
        dataSongPlay = Bank.ClientData.GetData<DataStruct.DataSongPlay>("songPlay", new DataStruct.DataSongPlay(), true);
        dataSong = dataSongPlay.dataSong;
        dataSongLevel = Bank.ClientData.GetData<DataStruct.DataSongLevel>("songLevel", new DataStruct.DataSongLevel(), true);
        isMvMode = false;
        // The current field value is the fallback, so the first read defaults to false.
        is3DMode = Bank.ClientData.GetData<bool>("is3D", is3DMode, true);
        patternNote = Bank.ClientData.GetData<PatternNote>("patternNote", new PatternNote(), true);
        mode = Bank.ClientData.GetData<string>("mode", "", true);
        // Level index 4 turns on MV mode, which later skips enabling stageAll and the start sound.
        if (dataSongLevel.indexLevel == 4)
        {
            isMvMode = true;
        }
        speed = Bank.ClientData.GetData<int>("speed", 0, true);
        SoundControlScript.InstantiateObjSound(20);
        mainCameraGamePlay.SetActive(true);
        musicPlay = SoundControlScript.GetAudioClip(dataSongPlay.dataSong.idSong);
        dataGamePlay.music = musicPlay;
        // Music is picked in order: the clip found by song id, then musicDefault if that is null,
        // and finally the song's own audioClip overrides both when it is set.
        if (dataGamePlay.music == null)
        {
            dataGamePlay.music = musicDefault;
        }
        if (speed == 0)
        {
            dataGamePlay.speedNote = 30;
        }
        else if(speed == 1)
        {
            dataGamePlay.speedNote = 40;
        }
        else if(speed == 2)
        {
            dataGamePlay.speedNote = 50;
        }
        dataGamePlay.damageMissl = dataSongLevel.damageLevel;
        if (dataSong.audioClip != null)
        {
            dataGamePlay.music = dataSong.audioClip;
        }
        if (dataSongLevel.textAsset != null)
        {
            dataGamePlay.dotDat = dataSongLevel.textAsset;
        }
        // Maps team card i to button index listBtnImage[i]; for example, card 0 drives button 3
        // and card 2 drives button 1, so the team must have at most six cards.
        listBtnImage = new List<int>() { 3, 4, 1, 5, 2, 0 };
        dataPlayerTeam = Bank.ClientData.GetData<DataStruct.DataPlayerTeam>(new DataStruct.DataPlayerTeam(), true);
        uiData = new UIPageGamePlay.Data();
        uiData.maxHp = dataPlayerTeam.GetHpPointTeam;
        uiData.fullCombo = dataSongLevel.maxNotes;
        uiData.maxScore = dataSongLevel.dataAchievementSong.scoreS;
        uiData.redPowerTeam = dataPlayerTeam.GetRedPointTeam;
        uiData.bluePowerTeam = dataPlayerTeam.GetBluePointTeam;
        uiData.greenPowerTeam = dataPlayerTeam.GetGreenPointTeam;
        // Only the first card supplies the center skill; an empty team gets zero time and zero
        // points.
        if (dataPlayerTeam.listPlayerMemberCard.Count > 0)
        {
            uiData.timeCenterActive = dataPlayerTeam.listPlayerMemberCard[0].GetStatCenterSkill.timeSkill;
            uiData.pointSkillCenter = dataPlayerTeam.listPlayerMemberCard[0].GetStatCenterSkill.pointSkill;
        }
        else
        {
            uiData.timeCenterActive = 0;
            uiData.pointSkillCenter = 0;
        }
        uiData.listBtnHaveModel = new List<int>();
        uiData.listBtnHaveModel = listBtnImage;
        for (int i = 0; i < dataPlayerTeam.listPlayerMemberCard.Count; i++)
        {
            DataStruct.DataPlayerMemberCard _dataMemberCard = dataPlayerTeam.listPlayerMemberCard[i];
            ControllerbtnCanvas.DataButton _dataBtn = new ControllerbtnCanvas.DataButton();
            _dataBtn.enhance = _dataMemberCard.enhance;
            _dataBtn.eTypeSkillCenter = (ControllerbtnCanvas.DataButton.ETypeSkillCenter)_dataMemberCard.dataMemberCard.dataCenterSkill.indexCenterSkill;
            _dataBtn.eTypeSkill = (ControllerbtnCanvas.DataButton.ETypeSkill)_dataMemberCard.dataMemberCard.dataPassiveSkill.indexPassive;
            _dataBtn.pointSkill = _dataMemberCard.GetStatPassiveSkill.pointSkill;
            _dataBtn.eTypeColor = (ControllerbtnCanvas.DataButton.ETypeColor)_dataMemberCard.dataMemberCard.indexTypeColor;
            // The icon loads asynchronously, and the mapped button's HandleSetTexture receives the
            // texture when it arrives.
            Bank.ConnectTexture2D.LoadTexture2D("iconCardMember", _dataMemberCard.dataMemberCard.loadNameIcon, new System.Action<Texture2D>(uiPageGamePlay.controllerBtn.listBtnNote[listBtnImage[i]].HandleSetTexture), new System.Action<string>(HandleLoadImageFail));
            uiData.listDataBtn.Add(_dataBtn);
        }
        // Appends four entries so indexes 0 to 3 are present before they are replaced by the C, B,
        // A and S thresholds.
        for (int i = 1; i < 5; i++)
        {
            uiData.listRankScore.Add(33.3f * i);
        }
        uiData.listRankScore[0] = dataSongLevel.dataAchievementSong.scoreC;
        uiData.listRankScore[1] = dataSongLevel.dataAchievementSong.scoreB;
        uiData.listRankScore[2] = dataSongLevel.dataAchievementSong.scoreA;
        uiData.listRankScore[3] = dataSongLevel.dataAchievementSong.scoreS;
        // An S threshold of 0 is replaced by 1000000 so the top rank is not reached at a score of
        // zero.
        if(uiData.listRankScore[3] == 0)
        {
            uiData.listRankScore[3] = 1000000;
        }
        uiPageGamePlay.Init(uiData);
        // Demo mode shows the mode selector and returns before scoring, testScript setup,
        // callbacks and OpenPage.
        if (isDemo)
        {
            btnStartGame.testSelectMode.SetActive(true);
            return;
        }
        gamePlayScore.Init(dataPlayerTeam.GetHpPointTeam, dataSongLevel.dataAchievementSong.scoreS, uiData.centerSkillActive, patternNote.GetAmountNote.total, dataSongLevel.dataAchievementSong.scoreC, dataSongLevel.dataAchievementSong.scoreB, dataSongLevel.dataAchievementSong.scoreA, dataSongLevel.dataAchievementSong.scoreS, dataPlayerTeam.GetRedRealPointTeam, dataPlayerTeam.GetGreenRealPointTeam, dataPlayerTeam.GetBlueRealPointTeam);
        int totalPower = dataPlayerTeam.GetPowerRealPointTeam(dataSongLevel.redBonus,dataSongLevel.blueBonus,dataSongLevel.greenBonus);
        // The constant values may not have arrived yet; HandleConstantValue then sets the base
        // score when they do.
        testScript.Init(speed,dataGamePlay.speedNote, dataGamePlay.music,patternNote, dataGamePlay.damageMissl, isMvMode, is3DMode,totalPower ,constantValue != null ? constantValue.baseScorePlay : 0);
        testScript.CheckDelaySong();
        // The callbacks are attached after testScript and gamePlayScore are initialized and before
        // the page opens.
        testScript.actionCompleteSong = HandleActionComplete;
        gamePlayScore.actionFullCombo = HandleActionFullCombo;
        OpenPage();
    }

    /// <summary>
    /// Constant values can arrive after Init, so the base score in testScript is refreshed when
    /// they come in.
    /// </summary>
    protected override void HandleConstantValue(DataAPI.DataConstantValue _data)
    {
        base.HandleConstantValue(_data);
        testScript.checkScore.baseScoreGame = constantValue.baseScorePlay;
    }

    protected override void FinishTutorial()
    {
        base.FinishTutorial();
        // Started by name, so it can also be stopped by that name.
        StartCoroutine("DelaySong");
        if (is3DMode)
        {
            SoundControlScript.PlaySound("cheering");
        }
    }

    IEnumerator DelaySong()
    {
        yield return new WaitForSeconds(1f);
        Dance();
    }

    public void Dance()
    {
        OpenPageDance();
        // Six seconds gives the camera and stage animations time to play before the music starts.
        Invoke("StartSong", 6);
    }

    public void OpenPageDance()
    {
        animCamera.Play("Camera");
        animStage.Play("AnimStageShow");
        // MV mode plays both animations but leaves stageAll as it is.
        if (isMvMode) { return; }
        stageAll.SetActive(true);
    }

    public void StartSong()
    {
        testScript.StartSong();
        if (isMvMode) { return; }
        SoundControlScript.PlaySound("start");
    }

    private void HandleLoadImageFail(string _fail)
    {
    }

    private void HandleLoadImageComplete(Texture2D _texture)
    {
    }

    /// <summary>
    /// Success keeps the score, plays the clear sound and checks for a full combo 1.5 s later; any
    /// other result leaves the gameplay at once.
    /// </summary>
    public void HandleActionComplete(bool _isComplete, GamePlayScore.DataScorePlay _dataScorePlay)
    {
        if (_isComplete)
        {
            dataScorePlay = _dataScorePlay;
            SoundControlScript.PlaySound("clear");
            Invoke("CheckFullCombo", 1.5f);
        }
        else
        {
            HandleExitGameplay();
        }
    }

    /// <summary>
    /// With a full combo the result scene comes 1.5 + 3 + 3 = 7.5 s after the song ends, because
    /// SendCompleteUI waits 3 s before ClearSong; without one it comes 1.5 + 3 = 4.5 s after.
    /// </summary>
    public void CheckFullCombo()
    {
        if (isFullcombo)
        {
            uiPageGamePlay.ShowFullCombo();
            SoundControlScript.PlaySound("fullcombo");
            StartCoroutine("SendCompleteUI");
        }
        else
        {
            ClearSong();
        }
    }

    /// <summary>
    /// Only true is recorded, so once set the flag stays set for this page instance.
    /// </summary>
    public void HandleActionFullCombo(bool _isFullComboHandle)
    {
        if(_isFullComboHandle)
        {
            isFullcombo = _isFullComboHandle;
        }
    }

    private void ClearSong()
    {
        uiPageGamePlay.ShowCompleteUI();
        Invoke("MovetoResult", 3f);
    }

    private void MovetoResult()
    {
        // The score and skill coins are stored before the scene changes so the result scene can
        // read them.
        Bank.ClientData.SetData<GamePlayScore.DataScorePlay>(dataScorePlay);
        Bank.ClientData.SetData<int>("coinBonusSkill", gamePlayScore.Coins);
        ClosePage(OrderPages.EPage.PageResultScene, OrderPages.EScene.ResultScore);
    }

    IEnumerator SendCompleteUI()
    {
        yield return new WaitForSeconds(3f);
        ClearSong();
        yield return new WaitForSeconds(1f);
        SoundControlScript.PlaySound("cleargame");
    }

    /// <summary>
    /// Hides pooled notes and lines only when the note list is not empty, then closes the page
    /// based on mode.
    /// </summary>
    public void HandleExitGameplay()
    {
        if(randomNoteSript.listMovetoPointA.Count > 0)
        {
            randomNoteSript.SetFalseNoteExit();
        }
        // Restores normal time in case gameplay was paused or slowed.
        Time.timeScale = 1f;
        testScript.pagePreviewStage.StopTimeline();
        // Any mode other than dance, mv or challenge leaves the page open.
        if(mode == "dance" || mode == "mv")
        {
            ClosePage(OrderPages.EPage.PageDance,OrderPages.EScene.SelectDance);
        }
        else if(mode == "challenge")
        {
            ClosePage(OrderPages.EPage.PageSelectChallenge, OrderPages.EScene.SelectDance);
        }
    }
}
