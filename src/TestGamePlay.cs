/*
 * Sets up and runs a test gameplay page for one song. Init reads the note pattern from a JSON text
 * asset and the player team from client data, fills a UI data object and starts icon loads for
 * each member's button. It then passes HP, rank thresholds and team power to the score tracker and
 * the note player, and opens the page. After the tutorial, a timed sequence plays the stage show
 * and starts the song. The end-of-song report comes back here and leads either to the full combo
 * and clear screens or to leaving gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class TestGamePlay : PageBase 
{
    /// <summary>
    /// Holds test settings set in the inspector; GetSpeed and GetDamage turn the level fields into
    /// actual values.
    /// </summary>
    [System.Serializable]
    public class DataTest
    {
        [Range(0, 2)]
        public int speedLevel;

        [Range(0, 3)]
        public int damageLevel;

        public int hpTest;
        public int baseScore;

        public int redBonus;
        public int blueBonus;
        public int greenBonus;

        public AudioClip music;
        public TextAsset txtAssetNote;

        /// <summary>
        /// Maps speedLevel to a speed, so level 1 gives 40 and any value outside 0–2 gives 0.
        /// </summary>
        public int GetSpeed
        {
            get
            {
                switch (speedLevel)
                {
                    case 0:
                        return 30;

                    case 1:
                        return 40;

                    case 2:
                        return 50;
                }

                return 0;
            }
        }

        /// <summary>
        /// Maps damageLevel 0–3 to 10, 30, 50 or 100, and any other value gives 0.
        /// </summary>
        public int GetDamage
        {
            get
            {
                switch (damageLevel)
                {
                    case 0:
                        return 10;

                    case 1:
                        return 30;

                    case 2:
                        return 50;

                    case 3:
                        return 100;
                }

                return 0;
            }
        }

        public DataTest()
        {
            speedLevel = 0;
            damageLevel = 0;

            hpTest = 0;
            baseScore = 0;


            music = null;
            txtAssetNote = null;
        }
    }

    public DataTest dataTest;
    public DataStruct.DataAchievementSong dataAchievementSong;

    [Space(100)]
    public BtnStartGame btnStartGame;
    public TestScript testScript;
    public GamePlayScore gamePlayScore;
    public RandomNotes randomNoteSript;

    private UIPageGamePlay uiPageGamePlay;

    public Animator animCamera, animStage;

    public GameObject stageAll;
    public GameObject mainCameraGamePlay;

    public UIPageGamePlay.Data uiData;
    public GamePlayScore.DataScorePlay dataScorePlay;

    /// <summary>
    /// Only HandleActionFullCombo sets this, always to true, and it is read when the song ends;
    /// nothing shown here clears it.
    /// </summary>
    public bool isFullcombo;

    public DataStruct.DataPlayerTeam dataPlayerTeam;
    private PatternNote patternNote;

    private List<int> listBtnImage;

    public override void Init()
    {
        base.Init();
        uiPageGamePlay = uiBase.GetComponent<UIPageGamePlay>();

        patternNote = JSON.Load<PatternNote>(dataTest.txtAssetNote.text);

        SoundControlScript.InstantiateObjSound(20);

        mainCameraGamePlay.SetActive(true);

        // Maps each team member index to a button slot, so member 0 uses slot 3 and member 1 uses
        // slot 4. There are only six slots, so the loop below fails if the team has more than six
        // members.
        listBtnImage = new List<int>() { 3, 4, 1, 5, 2, 0};

        dataPlayerTeam = Bank.ClientData.GetData(new DataStruct.DataPlayerTeam(), true);

        // ----- ----- ----- ----- -----
        // DataUI
        // ----- ----- ----- ----- -----
        uiData = new UIPageGamePlay.Data();
        uiData.maxHp = dataTest.hpTest;
        uiData.fullCombo = patternNote.GetAmountNote.total;
        uiData.maxScore = dataAchievementSong.scoreS;

        uiData.redPowerTeam = dataPlayerTeam.GetRedPointTeam;
        uiData.bluePowerTeam = dataPlayerTeam.GetBluePointTeam;
        uiData.greenPowerTeam = dataPlayerTeam.GetGreenPointTeam;

        // The first member card counts as the center, so its center skill sets the center timing
        // and points, and an empty team gets zeros.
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
        // This assigns the same list object, so the UI and this class share listBtnImage.
        uiData.listBtnHaveModel = listBtnImage;

        for (int i = 0; i < dataPlayerTeam.listPlayerMemberCard.Count; i++)
        {
            DataStruct.DataPlayerMemberCard _dataMember = dataPlayerTeam.listPlayerMemberCard[i];
            ControllerbtnCanvas.DataButton _button = new ControllerbtnCanvas.DataButton();
            _button.enhance = _dataMember.enhance;
           
            // These casts rely on the stored indexes matching the order of the enum values.
            _button.eTypeSkillCenter = (ControllerbtnCanvas.DataButton.ETypeSkillCenter)_dataMember.dataMemberCard.dataCenterSkill.indexCenterSkill;
            _button.eTypeSkill = (ControllerbtnCanvas.DataButton.ETypeSkill)_dataMember.dataMemberCard.dataPassiveSkill.indexPassive;
            _button.pointSkill = _dataMember.GetStatPassiveSkill.pointSkill;

            _button.eTypeColor = (ControllerbtnCanvas.DataButton.ETypeColor)_dataMember.dataMemberCard.indexTypeColor;

            // The loaded icon goes straight to the button slot chosen by listBtnImage, and
            // failures are only logged.
            Bank.ConnectTexture2D.LoadTexture2D(
                "iconCardMember",
                _dataMember.dataMemberCard.loadNameIcon,
                uiPageGamePlay.controllerBtn.listBtnNote[listBtnImage[i]].HandleSetTexture,
                HandleLoadImageFail);

            uiData.listDataBtn.Add(_button);
        }

        // Appends four placeholder values that the next lines replace with the C, B, A and S
        // thresholds.
        for (int i = 1; i < 5; i++)
        {
            uiData.listRankScore.Add(33.3f * i);
        }

        uiData.listRankScore[0] = dataAchievementSong.scoreC;
        uiData.listRankScore[1] = dataAchievementSong.scoreB;
        uiData.listRankScore[2] = dataAchievementSong.scoreA;
        uiData.listRankScore[3] = dataAchievementSong.scoreS;

        // A zero S threshold becomes 1000000 for the top rank only, while maxScore and
        // gamePlayScore still get the raw scoreS.
        if (uiData.listRankScore[3] == 0)
            uiData.listRankScore[3] = 1000000;

        uiPageGamePlay.Init(uiData);

        // ----- ----- ----- ----- -----
        // Init
        // ----- ----- ----- ----- -----

        gamePlayScore.Init(
                    dataTest.hpTest,
                    dataAchievementSong.scoreS,
                    uiData.centerSkillActive,
                    patternNote.GetAmountNote.total,
                    dataAchievementSong.scoreC,
                    dataAchievementSong.scoreB,
                    dataAchievementSong.scoreA,
                    dataAchievementSong.scoreS,
                    dataPlayerTeam.GetRedRealPointTeam,
                    dataPlayerTeam.GetGreenRealPointTeam,
                    dataPlayerTeam.GetBlueRealPointTeam
                    );

        int addPwer = dataPlayerTeam.GetPowerRealPointTeam(dataTest.redBonus, dataTest.blueBonus, dataTest.greenBonus);

        testScript.Init(dataTest.speedLevel, dataTest.GetSpeed, dataTest.music,
            patternNote, dataTest.GetDamage, false, false, addPwer,
            dataTest.baseScore);

        testScript.CheckDelaySong();
        // The callbacks are hooked up after Init, so reports of the song ending and of a full
        // combo come back to HandleActionComplete and HandleActionFullCombo.
        testScript.actionCompleteSong = HandleActionComplete;
        gamePlayScore.actionFullCombo = HandleActionFullCombo;

        OpenPage();
    }

    protected override void FinishTutorial()
    {
        base.FinishTutorial();
        // The coroutine is started by name, so renaming DelaySong breaks it without a compile
        // error. The song begins 1 + 6 = 7 seconds after the tutorial ends.
        StartCoroutine("DelaySong");
    }

    IEnumerator DelaySong()
    {
        yield return new WaitForSeconds(1);
        Dance();
    }

    public void Dance()
    {
        OpenPageDance();
        // Invoke finds methods by their name string, so StartSong and PlayScream must keep these
        // exact names.
        Invoke("StartSong", 6f);
    }

    public void OpenPageDance()
    {
        animCamera.Play("Camera");
        animStage.Play("AnimStageShow");
        Invoke("PlayScream", 1);

        stageAll.SetActive(true);
    }

    public void PlayScream()
    {
        SoundControlScript.PlaySound("cheering");
    }

    public void StartSong()
    {
        testScript.StartSong();
        SoundControlScript.PlaySound("start", false, -1);
    }

    private void HandleLoadImageFail(string _fail)
    {
        Debug.Log("Fail : " + _fail);
    }

    private void HandleLoadImageComplete(Texture2D _texture)
    {
        Debug.Log("Image :" + _texture);
    }

    /// <summary>
    /// On success the score is kept, the clear sound plays and the full combo check runs 1.5
    /// seconds later; otherwise gameplay is exited.
    /// </summary>
    public void HandleActionComplete(bool _isComplete, GamePlayScore.DataScorePlay _dataScorePlay)
    {
        if (_isComplete == true)
        {
            dataScorePlay = _dataScorePlay;
            SoundControlScript.PlaySound("clear", false, -1);
            Invoke("CheckFullCombo", 1.5f);
        }

        else
        {
            HandleExitGameplay();
           
        }
    }

    public void CheckFullCombo()
    {
        // With a full combo the banner shows first and the complete screen follows 4 seconds
        // later; without one the complete screen shows at once.
        if (isFullcombo == true)
        {
            uiPageGamePlay.ShowFullCombo();
            StartCoroutine("SendCompleteUI");
        }

        else
        {
            ClearSong();
        }
    }

    public void HandleActionFullCombo(bool _isFullComboHandle)
    {
        if (_isFullComboHandle == true)
        {
            isFullcombo = _isFullComboHandle;
        }
    }

    void ClearSong()
    {
        uiPageGamePlay.ShowCompleteUI();
    }

    IEnumerator SendCompleteUI()
    {
        yield return new WaitForSeconds(4);
        ClearSong();
    }

    public void HandleExitGameplay()
    {
        // Notes still moving are switched off only when the list has any.
        if(randomNoteSript.listMovetoPointA.Count > 0)
            randomNoteSript.SetFalseNoteExit();

        // Time scale goes back to normal speed before the preview timeline is stopped.
        Time.timeScale = 1;
        testScript.pagePreviewStage.StopTimeline();
    }
}
