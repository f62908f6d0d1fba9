/*
 * Draws the player's top bar and runs a local energy regeneration countdown. Init copies the
 * starting energy and the seconds left to the next regeneration into working fields, draws rank,
 * stars, text, experience bar, energy and timer, and arms the countdown only when energy is below
 * maximum. Each frame, Update lets CheckTimeEnergy subtract frame time, refresh the timer, add
 * EnRegenAmount when the timer reaches zero, and restart from RegenTimeDefault until energy
 * reaches maxEnergy. The profile picture stays hidden until HelperTexture2D hands a texture to
 * _HandleTexture2D.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UITopBarMenu : UIBase
{
    [System.Serializable]
    public class DataTop
    {
        public HelperTexture2D TextureRank;
        public string Name;
        public int Level;
        public int Diamond;
        public int Money;
        public int CurrentEnergy;
        public int MaxEnergy;
        public int EnRegenAmount;
        public int currentExp;
        public int RegenTimeDefault;
        public int maxExp;
        /// <summary>
        /// Seconds left until the next regeneration when Init runs; it becomes the starting
        /// RegenTime.
        /// </summary>
        public int secTimeEnergy;

        public DataTop()
        {
            TextureRank = new HelperTexture2D();
            Name = "Default Name";
            Level = 1;
            Diamond = 0;
            Money = 0;
            CurrentEnergy = 0;
            MaxEnergy = 0;
            EnRegenAmount = 0;
            maxExp = 0;
            currentExp = 0;
            secTimeEnergy = 0;
            RegenTimeDefault = 0;
        }
    }
    public UnityEvent OnClickBtnDiamond;
    public UnityEvent OnClickBtnMoney;
    public UnityEvent OnClickBtnEnergy;
    public List<Sprite> rankList;
    public List<GameObject> starList;
    public Image RankImage;
    public RawImage ProfileImg;
    public Animator animtop;
    public DataTop data;
    public Transform exp;
    public float RegenTime;
    /// <summary>
    /// Working copies advanced by the countdown; data.CurrentEnergy itself is not updated here.
    /// </summary>
    private int currentEnergy;
    private int maxEnergy;
    private bool isCheckTime;

    public Text tLevel;
    public Text tName;
    public Text tDiamond;
    public Text tMoney;
    public Text tCurrentEnergy;
    public Text tRegenTimeMin;
    public Text tRegenTimeSec;
    public Text tCurrentExp;

    public int rankLevelIndex;

    public void Init(DataTop _data)
    {
        data = _data;

        ProfileImg.gameObject.SetActive(false);
        data.TextureRank.SetActionTexture2D = _HandleTexture2D;

        RegenTime = data.secTimeEnergy;
        currentEnergy = data.CurrentEnergy;
        maxEnergy = data.MaxEnergy;

        _SetRank();
        _SetText();
        _SetStar();
        SetExp(data.currentExp, data.maxExp);
        SetEnergy(currentEnergy, maxEnergy);
        SetTime();
        if (currentEnergy < maxEnergy)
        {
            isCheckTime = true;
        }
        else
        {
            isCheckTime = false;
        }
    }

    private void _SetRank()
    {
        // Each band of ten levels maps to one rankList entry. For example, level 23 falls in 21 to
        // 30 and uses rankList[2], levels of 51 and above use rankList[5], and a level below 1
        // leaves the sprite unchanged. The non-short-circuit & evaluates both comparisons.
        if(data.Level >= 1 & data.Level < 11)
        {
            RankImage.sprite = rankList[0];
        }
        if (data.Level >= 11 & data.Level < 21)
        {
            RankImage.sprite = rankList[1];
        }
        if (data.Level >= 21 & data.Level < 31)
        {
            RankImage.sprite = rankList[2];
        }
        if (data.Level >= 31 & data.Level < 41)
        {
            RankImage.sprite = rankList[3];
        }
        if (data.Level >= 41 & data.Level < 51)
        {
            RankImage.sprite = rankList[4];
        }
        if (data.Level >= 51)
        {
            RankImage.sprite = rankList[5];
        }


    }

    private void _SetStar()
    {
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].SetActive(false);
        }

        // The last digit of the level picks one star slot. For example, level 27 gives 7 and turns
        // on starList[2]. A last digit of 0, or any level of 60 or more, turns on starList[4], and
        // a last digit of 1 turns on none. starList therefore needs at least five entries.
        int star = data.Level % 10;


        if (data.Level >= 60)
        {
            starList[4].SetActive(true);
        }
        else if (star == 0)
        {
            starList[4].SetActive(true);
        }
        else if ( star >= 2)
        {
            if (star >= 2 & star < 4)
            {
                starList[0].SetActive(true);
            }
            else if (star >= 4 & star < 6)
            {
                starList[1].SetActive(true);
            }
            else if (star >= 6 & star < 8)
            {
                starList[2].SetActive(true);
            }
            else if (star >= 8 & star < 10)
            {
                starList[3].SetActive(true);
            }
        }
    }

    public void _SetText()
    {
        tLevel.text = "" + data.Level;
        tName.text = data.Name ?? "";
        // N0 adds group separators for the current culture, so 12345 can show as 12,345.
        tDiamond.text = data.Diamond.ToString("N0");
        tMoney.text = data.Money.ToString("N0");
        tCurrentExp.text = data.currentExp.ToString("N0") +"/"+ data.maxExp.ToString("N0");

    }

    void SetEnergy(int _cur, int _max)
    {
        tCurrentEnergy.text = _cur.ToString("N0") + "/" + _max.ToString("N0");
    }

    void SetExp(int _cur, int _max)
    {
        float expFill=0;
        // Checking _max first avoids dividing by zero, and with _max 0 the bar stays empty.
        // Example: 30 of 120 gives 0.25.
        if(_max>0)
        {
            expFill =((float)_cur / (float)_max);
        }
        exp.GetComponent<Image>().fillAmount = ( expFill);
    }

    void SetTime()
    {

        if (RegenTime > 0)
        {
            // Splits the seconds into minutes and seconds: 125.4 gives " 2:" and "05".
            string min = Mathf.Floor(RegenTime / 60).ToString(" 0:");
            string sec = (RegenTime % 60).ToString("00");

            tRegenTimeMin.text = min;
            tRegenTimeSec.text = sec;
            tRegenTimeMin.gameObject.SetActive(true);
            tRegenTimeSec.gameObject.SetActive(true);
        }
        else
        {
            tRegenTimeMin.gameObject.SetActive(false);
            tRegenTimeSec.gameObject.SetActive(false);
        }
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animtop.Play("topMoveIn");
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animtop.Play("topMoveOut");
        FinishCloseUI();
    }

    public void _HandleTexture2D(Texture2D _texture)
    {
        ProfileImg.texture = _texture;
        ProfileImg.gameObject.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        if (isCheckTime == true)
        {
            CheckTimeEnergy();
        }

    }

    public void CheckTimeEnergy()
    {
        // On the frame after the countdown reaches zero, checking stops if energy is full;
        // otherwise the timer restarts from RegenTimeDefault.
        if (RegenTime <= 0)
        {
            RegenTime = 0;
            if (currentEnergy >= maxEnergy)
            {
                isCheckTime = false;
            }
            else
            {
                RegenTime = data.RegenTimeDefault;
            }

        }
        else
        {
            RegenTime -= Time.deltaTime;
            SetTime();

            // Energy is added only on the frame the timer crosses zero, so each countdown gives
            // one regeneration.
            if (RegenTime <= 0f)
            {
                currentEnergy = currentEnergy + data.EnRegenAmount;
                SetEnergy(currentEnergy, maxEnergy);
            }

        }
    }


    public void _OnClickDiamond()
    {
        OnClickBtnDiamond.Invoke();
    }
    public void _OnClickMoney()
    {
        OnClickBtnMoney.Invoke();
    }
    public void _OnClickEnergy()
    {
        OnClickBtnEnergy.Invoke();
    }

}
