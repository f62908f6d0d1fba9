/*
 * Drives the play screen. Init stores a Data record, sets up lane buttons and rank markers, and
 * takes the center skill type from the first button entry. Game code then reports HP, score, gauge
 * points and festival triggers through the public methods, which update bars and texts. LateUpdate
 * counts down the active center skill and festival each frame and ends them at zero. Init must run
 * before the other calls, since they read dataUI and laneHaveModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPageGamePlay : UIBase
{
    [Serializable]
    public class Data
    {
        public int maxHp;
        public int maxScore;
        public int fullCombo;
        public int centerSkillActive;
        public float timeCenterActive;
        public float pointSkillCenter;
        public int redPowerTeam;
        public int greenPowerTeam;
        public int bluePowerTeam;
        public List<float> listRankScore;
        public List<ControllerbtnCanvas.DataButton> listDataBtn;
        public List<int> listBtnHaveModel;
        /// <summary>
        /// Defaults: 200 HP, 100000 as the score bar's full value, and 600 gauge points to fire the
        /// center skill, which then lasts 5 seconds.
        /// </summary>
        public Data()
        {
            this.maxHp = 200;
            this.maxScore = 100000;
            this.centerSkillActive = 600;
            this.timeCenterActive = 5f;
            this.pointSkillCenter = 10f;
            this.redPowerTeam = 500;
            this.greenPowerTeam = 500;
            this.bluePowerTeam = 500;
            this.fullCombo = 10000;
            this.listRankScore = new List<float>();
            this.listDataBtn = new List<ControllerbtnCanvas.DataButton>();
            this.listBtnHaveModel = new List<int>();
        }
    }

    public ControllerbtnCanvas controllerBtn;
    public GamePlayScore gamePlayScore;
    public TestScript testScript;
    public ShowImageScore showImageScore;
    public PlayParGamePlay testPlayParticle;
    public Image healtBar;
    public GameObject failShowUI;
    public GameObject ComplateShowUI;
    public Text textHp;
    public Image scoreBar;
    public GameObject fullCombo;
    /// <summary>
    /// Last combo value passed to CurrentScore.
    /// </summary>
    public int combo;
    private int maxCombo;
    public Text textScore;
    public Text textMaxCombo;
    public List<GameObject> listRankScore;
    public List<float> listScores;
    [Header("Festival")]
    public List<Image> listFestival;
    public Image festivalBar;
    public GameObject maskFestivalBar;
    public Animator animParticleFes;
    public AudioSource soundTest;
    public bool isFestival;
    public bool isCenterActive;
    private bool isCenterSkillNone;
    public Image centerSkillBar;
    public RawImage centerSkillIcon;
    public float pointCenterSkill;
    public float timeCenterActiveSkill;
    public float TimeSkillCenter;
    /// <summary>
    /// Gauge points collected toward dataUI.centerSkillActive; it is set to -10 after each
    /// activation.
    /// </summary>
    private float currentSkillCenter;
    public Animator animCenterSkillBar;
    public Transform transformCenter;
    public List<Texture2D> listIconCenterSkill;
    public List<GameObject> listsBtn;

    /// <summary>
    /// This is the same list object as dataUI.listBtnHaveModel, not a copy. Its entries are used as
    /// indexes into controllerBtn.listScoreLane.
    /// </summary>
    private List<int> laneHaveModel;
    private float fillAmount;
    /// <summary>
    /// Festival length in seconds. festivalTimeActive is the time left, and it is reset to this
    /// value when a festival ends.
    /// </summary>
    private float festivalTime = 8f;
    private float festivalTimeActive = 8f;

    private Data dataUI;
    public Animator animHpAndScore;

    public DataStruct.DataSongLevel dataSongLevel;
    public void Init(Data _data)
    {
        dataUI = _data;
        // controllerBtn must be initialised first, because SetLane reads its listBtnNote.
        controllerBtn.Init(_data);
        testScript.SetLane(controllerBtn.listBtnNote);
        // Copies rank thresholds by index, so listScores must already have at least as many
        // entries or the indexer throws.
        for (int i = 0; i < _data.listRankScore.Count; i++)
        {
            listScores[i] = _data.listRankScore[i];
        }
        isCenterSkillNone = false;
        // Only the first button entry's skill type counts. A none type or an empty list hides the
        // gauge, and CenterSkill then returns at once.
        if (_data.listDataBtn.Count > 0)
        {
            if (_data.listDataBtn[0].eTypeSkillCenter == ControllerbtnCanvas.DataButton.ETypeSkillCenter.none)
            {
                centerSkillBar.gameObject.SetActive(false);
                isCenterSkillNone = true;
            }
            SetCenterSkillIcon(_data.listDataBtn[0].eTypeSkillCenter);
            UnityEngine.Debug.Log("This Type Skill Center : " + _data.listDataBtn[0].eTypeSkillCenter);
        }
        else
        {
            centerSkillBar.gameObject.SetActive(false);
        }
        isCenterActive = false;
        isFestival = false;
        // Play buttons stay hidden until OpenUI shows them.
        SetActiveBtn(false);
        pointCenterSkill = dataUI.pointSkillCenter;
        timeCenterActiveSkill = dataUI.timeCenterActive;
        TimeSkillCenter = dataUI.timeCenterActive;
        SetScoreRankUI();
        // Both sides show maxHp, so the label starts full, e.g. "200 / 200".
        textHp.text = _data.maxHp.ToString("n0") + " / " + dataUI.maxHp.ToString("n0");
        testPlayParticle.InitParticleLane();
        testPlayParticle.InitParticleFes();
        laneHaveModel = dataUI.listBtnHaveModel;
    }
    public void LateUpdate()
    {
        if (isCenterActive)
        {
            TimeSkillCenter -= Time.deltaTime;
            // The fill drops from 1 to 0 as time runs out; with 5 seconds in total, 2.5 seconds
            // left gives 0.5.
            centerSkillBar.fillAmount = Map(TimeSkillCenter, 0f, timeCenterActiveSkill, 0f, 1f);
            if (TimeSkillCenter <= 0)
            {
                // An allSkill center skill is turned off on the same lanes, walked with the same
                // indexes, that CenterSkill activated.
                if (dataUI.listDataBtn[0].eTypeSkillCenter == ControllerbtnCanvas.DataButton.ETypeSkillCenter.allSkill)
                {
                    for (int i = 0; i < dataUI.listDataBtn.Count; i++)
                    {
                        controllerBtn.listScoreLane[laneHaveModel[i]].CneterSkillDown();
                    }
                }
                isCenterActive = false;
                animCenterSkillBar.Play("CenterSkillIdle");
                ManagerParticleScript.StopParticle("CenterActive");
            }
        }
        if (isFestival)
        {
            festivalTimeActive -= Time.deltaTime;
            // With the 8-second default, 2 seconds left fills a quarter of the bar.
            festivalBar.fillAmount = Map(festivalTimeActive, 0f, festivalTime, 0f, 1f);
            if (festivalTimeActive <= 0f)
            {
                maskFestivalBar.SetActive(false);
                isFestival = false;
                testPlayParticle.StopFestivalParticle();
                // Reset so the next FestivalActive starts a full run.
                festivalTimeActive = festivalTime;
                gamePlayScore.isFestivalActive = false;
            }
        }
    }

    public void CurrentHp(int _currentHp)
    {
        // For example, 50 of 200 HP gives a fill of 0.25.
        fillAmount = Map(_currentHp, 0f, dataUI.maxHp, 0f, 1f);
        if (fillAmount != healtBar.fillAmount)
        {
            healtBar.fillAmount = fillAmount;
        }
        // This block runs on every call with HP at or below zero. The clamp to 0 only affects the
        // text written below.
        if (_currentHp <= 0)
        {
            testScript.PauseSong();
            testScript.isUnPause = true;
            failShowUI.SetActive(true);
            _currentHp = 0;
            SoundControlScript.PlaySound("fail", false, -1);
        }
        textHp.text = _currentHp.ToString("n0") + " / " + dataUI.maxHp.ToString("n0");
    }

    public void CurrentScore(int _score, int _combo, int _maxCombo, string _typeScore, bool _ismaxcombo)
    {
        combo = _combo;
        if (_ismaxcombo)
        {

            // Reads how far layer 0's current state has played and restarts at 0 once past 70
            // percent. That value goes to the TimeStart parameter before MaxCombo plays.
            float time = animHpAndScore.GetCurrentAnimatorStateInfo(0).normalizedTime;
            if (time > 0.7f) time = 0;
            animHpAndScore.SetFloat("TimeStart", time);
            animHpAndScore.Play("MaxCombo");
        }
        scoreBar.fillAmount = Map(_score, 0f, dataUI.maxScore, 0f, 1f);
        textScore.text = _score.ToString("n0");
        textMaxCombo.text = _maxCombo.ToString("n0");
        ShowImageScore(_typeScore);
    }

    public void SetScoreRankUI()
    {
        // Places each marker on a 700-unit span from -350 to 350, scaled against listScores[3] as
        // the full value, so listScores needs at least four entries. The loop stops one short of
        // listRankScore's count. Example: with a top of 1000, a score of 500 gives
        // 500/1000*700-350 = 0, the centre.
        float maxPos = 350f;
        for (int i = 0; i < listRankScore.Count - 1; i++)
        {

            if (listScores[i] == 0)
            {
                // A zero threshold is replaced before positioning, so the marker sits just right
                // of the left end.
                listScores[i] = 22.2f;
            }
            if (listScores[i] <= listScores[3] / 2) //BelowHalf
            {
                listRankScore[i].transform.localPosition = new Vector2((listScores[i] / listScores[3] * 100 / 100 * 700) - maxPos, -3f);
            }
            else //AboveHalf
            {
                listRankScore[i].transform.localPosition = new Vector2((listScores[i] / listScores[3] * 100 / 100 * 700) - maxPos, -3f);

            }
        }
    }

    public void ShowImageScore(string _typeScore)
    {
        showImageScore.ShowScoreImage(_typeScore);
    }

    public void SendSkillLane(int _lane, CheckScore.eTypeScore _typeScore)
    {
        controllerBtn.CurrentSkillLane(_lane, _typeScore);
    }

    public void CenterSkill(int _currentCenter)
    {
        if (dataUI.listDataBtn.Count <= 0 || isCenterSkillNone) { return; }
        if (!isCenterActive)
        {
            // Points only accumulate while the skill is inactive; with 600 needed, a call adding
            // 100 fills a sixth of the bar.
            currentSkillCenter += _currentCenter;
            centerSkillBar.fillAmount = Map(currentSkillCenter, 0f, dataUI.centerSkillActive, 0f, 1f);
            if (currentSkillCenter >= dataUI.centerSkillActive)
            {
                UnityEngine.Debug.Log("This Skill Center List 0 " + dataUI.listDataBtn[0].eTypeSkillCenter);
                if (currentSkillCenter >= dataUI.centerSkillActive && dataUI.listDataBtn[0].eTypeSkillCenter == ControllerbtnCanvas.DataButton.ETypeSkillCenter.allSkill)
                {
                    UnityEngine.Debug.Log("ThisAllSkill");
                    // laneHaveModel must have at least as many entries as listDataBtn, since it is
                    // read with the same index.
                    for (int i = 0; i < dataUI.listDataBtn.Count; i++)
                    {
                        controllerBtn.listScoreLane[laneHaveModel[i]].CenterSkillAllActive();
                    }
                }
                isCenterActive = true;
                // Starting from -10 means the next activation needs 610 more points.
                // TimeSkillCenter is refilled so LateUpdate counts the full duration down.
                currentSkillCenter = -10f;
                TimeSkillCenter = dataUI.timeCenterActive;
                animCenterSkillBar.Play("CenterSkillActive");
                ManagerParticleScript.PlayParticle("CenterActive", transformCenter, 1, 0);

                ManagerParticleScript.PlayParticle("CenterStartPar", transformCenter, 1, 0);
            }
        }
    }
    public void SetCenterSkillIcon(ControllerbtnCanvas.DataButton.ETypeSkillCenter _type)
    {
        // The enum value is used as an index into listIconCenterSkill. An empty or short list
        // leaves the icon unchanged.
        int type = (int)_type;
        if (listIconCenterSkill.Count > 0)
        {
            if (type < listIconCenterSkill.Count)
            {
                centerSkillIcon.texture = listIconCenterSkill[type];
            }
        }
    }
    public void ShowCompleteUI()
    {
        // Also hides the full-combo marker that ShowFullCombo may have shown.
        ComplateShowUI.SetActive(true);
        fullCombo.SetActive(false);
    }
    public void ShowFullCombo()
    {
        fullCombo.SetActive(true);
    }
    /// <summary>
    /// Enables one festival image; FestivalActive later hides the first _index images when the
    /// festival fires.
    /// </summary>
    public void ShowUIFestival(int _index)
    {
        listFestival[_index].enabled = true;
    }
    /// <summary>
    /// The first call starts the festival. Calls made while it runs only add 0.8 seconds to the
    /// time left.
    /// </summary>
    public void FestivalActive(int _index)
    {
        if (!isFestival)
        {
            for (int i = 0; i < _index; i++)
            {
                listFestival[i].enabled = false;
            }
            animParticleFes.Play("ParicleFestival");
            maskFestivalBar.SetActive(true);
            isFestival = true;

            SoundControlScript.PlaySound("photon", false, -1);
            testPlayParticle.PlayFestivalParticle();
        }
        else
            festivalTimeActive += 0.8f;
    }
    /// <summary>
    /// Linear remap with no clamping. If inMin equals inMax, the float division gives infinity or
    /// NaN rather than throwing.
    /// </summary>
    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return ((value - inMin) * (outMax - outMin) / (inMax - inMin)) + outMin;
    }

    public override void OpenUI(Action _actionComplete = null)
    {
       
        base.OpenUI(_actionComplete);


        // Loads "songLevel" from Bank.ClientData, falling back to a new DataSongLevel. An
        // indexLevel of 4 deactivates the whole page object; any other value shows the play
        // buttons and the start-button effect.
        dataSongLevel = Bank.ClientData.GetData<DataStruct.DataSongLevel>("songLevel", new DataStruct.DataSongLevel(), true);
        if (dataSongLevel.indexLevel == 4) { gameObject.SetActive(false); }
        else { SetActiveBtn(true); testPlayParticle.ShowBtnStartGame(); }

     
        FinishOpenUI();
    }
    private void SetActiveBtn(bool _isActive)
    {
        for (int i = 0; i < listsBtn.Count; i++)
        {
            listsBtn[i].SetActive(_isActive);
        }
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        FinishCloseUI();
    }
}
