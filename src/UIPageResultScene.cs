/*
 * Shows the song result screen. Init writes the hit counts, score texts, difficulty label, rating
 * image and new-record badge, and turns the three condition stars black. Start arms the gate
 * animation. Update then raises a shared progress value toward 1 on each frame and stops each bar
 * for score, combo and clear at the player's ratio to its condition. A star turns white only when
 * its ratio reaches 1. When all three bars have settled, the rating image appears, particles
 * follow after a short delay, and the callback given to AnimGate runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPageResultScene : UIBase
{
    [System.Serializable]
    public class Data
    {
        public string NameAlbum;
        public int ranking;
        public int LevelSelectMode;
        public int Fantastic;
        public int Perfect;
        public int Great;
        public int Good;
        public int Miss;
        public int Red;
        public int Green;
        public int Blue;
        public int festivalNote;
        public int FestivalActive;
        public int Clear;
        public int Combo;
        public int ConditionScore;
        public int ConditionCombo;
        public int ConditionClear;
        public int Score;
        public int HighScore;
        public int RatingScore;
        public Data()
        {
            NameAlbum = "";
            LevelSelectMode = 0;
            Fantastic = 0;
            Perfect = 0;
            Great = 0;
            Good = 0;
            Miss = 0;
            Red = 0;
            Green = 0;
            Blue = 0;
            festivalNote = 0;
            FestivalActive = 0;
            Clear = 0;
            Combo = 0;
            ConditionScore = 0;
            ConditionCombo = 0;
            ConditionClear = 0;
            Score = 0;
            HighScore = 0;
            RatingScore = 0;
        }
    }
    public UnityEvent OnClickOk;
    public UnityEvent OnClickRanking;
    /// <summary>
    /// Set by AnimGate and run by FinishAnim when all three gates have settled.
    /// </summary>
    System.Action actionAnimRatingScore;
    [SerializeField] public Data data;
    public Text txtNameAlbum;
    public Image imgLevelMode;
    public Text txtLevelMode;
    public Text txtRanking;
    public Text txtFantastic;
    public Text txtPerfect;
    public Text txtGreat;
    public Text txtGood;
    public Text txtMiss;
    public Text txtRed;
    public Text txtGreen;
    public Text txtBlue;
    public Text txtFestivalNote;
    public Text txtFestivalActive;
    public Text txtCombo;
    public Text txtClear;
    public Text txtScore;
    public Text txtHighScore;
    public RawImage imgRatingScore;
    /// <summary>
    /// Indexed directly by data.RatingScore, so it needs an entry for every rating value that can
    /// arrive.
    /// </summary>
    public List<Sprite> SpRatingScore;
    public Text txtConditionScore;
    public Text txtConditionCombo;
    public Text txtConditionClear;
    public Image imgGateScore;
    public Image imgGateCombo;
    public Image imgGateClear;
    public Image imgConScoreStar; // check star Score
    public Image imgConComboStar;// check star Combo
    public Image imgConClearStar;// check star Clear

    public Image imgNewRecord;
    /// <summary>
    /// Indexed by LevelSelectMode values 0 to 3, so it needs at least four sprites.
    /// </summary>
    public List<Sprite> SpLevelMode;
    /// <summary>
    /// Index 0 anchors the grade particles and index 1 anchors the rank particle.
    /// </summary>
    public List<Transform> pos; // position particle
    /// <summary>
    /// Shared fill progress, from 0 to 1, used by all three gates.
    /// </summary>
    private float count = 0;
    /// <summary>
    /// isPlayGate switches the whole Update animation on or off. The three flags below mark which
    /// bars have settled.
    /// </summary>
    private bool isPlayGate = false;
    private bool isPlayGateScore = false;
    private bool isPlayGateCombo = false;
    private bool isPlayGateClear = false;

    /// <summary>
    /// Arms the gate animation with no callback, so the bars animate from whatever data holds when
    /// Update first runs.
    /// </summary>
    void Start()
    {
        AnimGate();
    }
    
    void Update()
    {
        if (isPlayGate)
        {
            if (count < 1)
            {
                // The shared value grows by 0.7 per second, so a full bar takes about 1.43 s.
                count = count + 0.7f * Time.deltaTime;
            }
            else if (count >= 1)
            {
                count = 1;
            }

            imgGateScore.fillAmount = count;
            imgGateCombo.fillAmount = count;
            imgGateClear.fillAmount = count;
            
            //Check gate Score
            float valScore = (float)(data.Score) / (float)(data.ConditionScore);
            // Score 45,000 against ConditionScore 60,000 gives 0.75. The bar follows count until
            // count passes 0.75, then holds at 0.75 with a black star. A ratio of 1 or more waits
            // until count reaches 1 and then turns the star white.
            if (valScore < 1)
            {
                // After count passes the ratio, this branch runs on every later frame and sets the
                // fill back to the ratio after the shared assignment above.
                if (count > valScore)
                {
                    imgGateScore.fillAmount = valScore;
                    imgConScoreStar.color = Color.black;
                    isPlayGateScore = true;
                }
            }
            else if (count >= 1)
            {
                imgGateScore.fillAmount = 1;
                imgConScoreStar.color = Color.white;
                isPlayGateScore = true;
            }


            //Check gate Combo
            float valCombo = (float)(data.Combo) / (float)(data.ConditionCombo);
            // Combo follows the same rule against ConditionCombo, and Clear does the same below
            // against ConditionClear.
            if (valCombo < 1)
            {
                if (count > valCombo)
                {
                    imgGateCombo.fillAmount = valCombo;
                    imgConComboStar.color = Color.black;
                    isPlayGateCombo = true;
                }
            }
            else if (count >= 1)
            {
                imgGateCombo.fillAmount = 1;
                imgConComboStar.color = Color.white;
                isPlayGateCombo = true;
            }

            //Check gate Clear
            float valClear = (float)(data.Clear) / (float)(data.ConditionClear);
            if (valClear < 1)
            {
                if (count > valClear)
                {
                    imgGateClear.fillAmount = valClear;
                    imgConClearStar.color = Color.black;
                    isPlayGateClear = true;
                }
            }
            else if (count >= 1)
            {
                imgGateClear.fillAmount = 1;
                imgConClearStar.color = Color.white;
                isPlayGateClear = true;
            }

            // check for finish all case and finish all of gate
            if (isPlayGateScore && isPlayGateCombo && isPlayGateClear)
            {
                // Clearing isPlayGate first stops further Update passes, so the rating reveal and
                // the callback fire once per AnimGate. The flags are then reset for the next run.
                isPlayGate = false;
                 AnimRateScore();
                FinishAnim();
                isPlayGateScore = false;
                isPlayGateCombo = false;
                isPlayGateClear = false;
            }
        }
    }

    public void Init(Data _data)
    {
        data = _data;
        txtNameAlbum.text = data.NameAlbum;
        // A ranking of 0 or below is shown as a dash.
        if (data.ranking > 0)
            txtRanking.text = "Ranking : " + data.ranking.ToString("n0");
        else
            txtRanking.text = "Ranking : -";
        imgGateScore.fillAmount = 0;
        imgGateCombo.fillAmount = 0;
        imgGateClear.fillAmount = 0;
        txtFantastic.text = data.Fantastic.ToString("n0");
        txtPerfect.text = data.Perfect.ToString("n0");
        txtGreat.text = data.Great.ToString("n0");
        txtGood.text = data.Good.ToString("n0");
        txtMiss.text = data.Miss.ToString("n0");
        txtFestivalNote.text = data.festivalNote.ToString("n0");
        txtFestivalActive.text = data.FestivalActive.ToString("n0");
        txtCombo.text = data.Combo.ToString("n0");
        txtClear.text = data.Clear.ToString("n0");
        txtConditionScore.text = data.ConditionScore.ToString("n0");
        txtConditionCombo.text = data.ConditionCombo.ToString("n0");
        txtConditionClear.text = data.ConditionClear.ToString("n0");
        txtScore.text = data.Score.ToString("n0");
        txtHighScore.text = data.HighScore.ToString("n0"); 
        // The badge is hidden before CheckNewRecord runs, so a reused page shows it only when the
        // new score beats the stored high score.
        imgNewRecord.gameObject.SetActive(false);
        CheckLevelSelect();
        CheckGateStar();
        CheckRatingScore();
        CheckNewRecord();
       
    }
    //check gate star for black out 
    public void CheckGateStar()
    {
        imgConScoreStar.color = Color.black;
        imgConComboStar.color = Color.black;
        imgConClearStar.color = Color.black;
    }
    /// <summary>
    /// Values outside 0 to 3 leave the previous sprite and label in place.
    /// </summary>
    public void CheckLevelSelect()
    {
        if (data.LevelSelectMode == 0)
        {
            imgLevelMode.sprite = SpLevelMode[0]; 
            txtLevelMode.text = "Easy";

        }else if(data.LevelSelectMode == 1)
        {
            imgLevelMode.sprite = SpLevelMode[1];
            txtLevelMode.text = "Normal";

        }else if(data.LevelSelectMode == 2)
        {
            imgLevelMode.sprite = SpLevelMode[2];
              txtLevelMode.text = "Hard";

        }else if(data.LevelSelectMode == 3)
        {
            imgLevelMode.sprite = SpLevelMode[3];
            txtLevelMode.text = "Expert";
        }
    }
    public void ParticleRank()
    {
        ManagerParticleScript.PlayParticle("PostItDown", pos[1], 1, 0, false);
    }
    private void AnimRateScore()
    {
        imgRatingScore.gameObject.SetActive(true);
        StartCoroutine(DelayPar());
    }
    /// <summary>
    /// The particles start 0.35 s after the rating image is shown: the grade particles at pos[0],
    /// then the rank particle at pos[1].
    /// </summary>
    IEnumerator DelayPar()
    {
        yield return new WaitForSeconds(0.35f);
         ManagerParticleScript.PlayParticle("ParGrade1", pos[0], 1, 0, false);
                ManagerParticleScript.PlayParticle("ParGrade2", pos[0], 1, 0, false);
                ParticleRank();
    }
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        GetComponent<Animator>().Play("PageCompleteAnimOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        GetComponent<Animator>().Play("PageCompleteAnimClose");
        // The new-record particle is destroyed by name on close, because PlayNewRecPar may have
        // started it.
        ManagerParticleScript.DestroyPar("ParNewRecord");
        FinishCloseUI();
    }
    public void CheckRatingScore()
    {
        // RatingScore is used directly as a list index, so a value of 2 shows the texture of the
        // third sprite.
        imgRatingScore.texture = SpRatingScore[data.RatingScore].texture;
    }
    public void CheckNewRecord()
    {
        // Only a strictly higher score counts, so a score equal to HighScore shows no badge. The
        // particle starts one second later through Invoke by method name.
        if(data.Score > data.HighScore)
        {
            Debug.Log("CheckRating ");
            imgNewRecord.gameObject.SetActive(true);
            Invoke("PlayNewRecPar",1);
            
        }
    }
    void PlayNewRecPar()
    {
        ManagerParticleScript.PlayParticle("ParNewRecord", gameObject.transform , 1, 16, false);
    }

    public void OnClickOkDown()
    {
        OnClickOk.Invoke();
    }
    public void HandleClickRanking()
    {
        OnClickRanking.Invoke();
    }

    /// <summary>
    /// Progress and all three flags are reset before isPlayGate is set, so the bars fill again from
    /// 0 on the next Update. The new callback replaces any earlier one.
    /// </summary>
    public void AnimGate(System.Action _actionAnimExpUp = null)
    {
        actionAnimRatingScore = _actionAnimExpUp;
        count = 0;
        isPlayGateScore = false;
        isPlayGateCombo = false;
        isPlayGateClear = false;
        isPlayGate = true;
    }
    public void FinishAnim()
    {
        if(actionAnimRatingScore != null)
        {
            actionAnimRatingScore();
        }
        
    }
}
