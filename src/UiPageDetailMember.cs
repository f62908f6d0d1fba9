/*
 * Shows one member's detail and status pages from a Data object. Init copies the values into the
 * full card, texts, skill icons, progress bars, enhancement badge and star images, then shows the
 * detail or status panel for the given TypeDisplay. The emotion and voice button states live in
 * two flags: the SetBtnEmotion and SetBtnVoice setters write and apply them, Init reapplies them,
 * and CloseUI clears them. SetLock, SetFullCard and SetRelationBarClose toggle pairs of widgets
 * afterwards. The click handlers only raise UnityEvents.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.Events;

public class UiPageDetailMember: UIBase
{
    public enum TypeDisplay
    {
        UiPageDetailMember,
        UiPageStatusMember,
    }

    [Serializable]
    public class Data
    {
        #region Unity UI
        public UI_CardFull.Data dataUiCardFull;
        public string _nameDetail;
        public int _power;
        public int _mental;
        public int _lvCenterSkill;
        public int _lvPassiveSkill;
        public string _detailCenterSkill;
        public string _detailPassiveSkill;
        public int _currentLevel;
        public int _maxLevel;
        public float _maxExpCard;
        public float _currentExp;
        public float _maxCloseness;
        public float _currentCloseness;
        public string _nameEng;
        public string _nameTh;
        public string _cognomen;
        public string _nickname;
        public string _height;
        public string _blood;
        public string _birthday;
        public int _Enhance;
        public int _Star;
        public int _typePower;
        public int _passiveSkill;
        public int _centerSkill;
        #endregion
        public Data()
        {
            _passiveSkill = 0;
            _centerSkill = 0;
            _nameDetail = "";
            _power = 0;
            _mental = 0;
            _lvCenterSkill = 0;
            _lvPassiveSkill = 0;
            _detailCenterSkill = "";
            _detailPassiveSkill = "";
            _maxLevel = 0;
            _currentLevel = 0;
            _currentExp = 0;
            _maxExpCard = 0;
            _nameEng = "";
            _nameTh = "";
            _cognomen = "";
            _nickname = "";
            _height = "";
            _blood = "";
            _birthday = "";
            _Enhance = 0;
            _Star = 0;
            _typePower = 0;
            _maxCloseness = 0;
            _currentCloseness = 0;
            dataUiCardFull = new UI_CardFull.Data();
        }
    }
    #region Unity UI
    public UnityEvent OnclickbSound;
    public UnityEvent OnclickEmotion;
    public UnityEvent OnclickLockMember; 
    public UnityEvent OnclickStatus;
    public UnityEvent OnclickDetail;
    public UnityEvent Onclick3DMode;
    public UnityEvent OnclickARMode;
    public UnityEvent OnclickExtraVoice;


    public GameObject typeDetail;
    public GameObject typeStatus;

    public Button btn3DMode;
    public Button btnCardMode;

    public UI_CardFull cardFull;
    public List<Sprite> centerSkill;
    public Image imgCenterSkill;
    public List<Sprite> passiveSkill;
    public Image imgPassiveSkill;

    public Text nameDetail;
    public Text powerRed;
    public Text mental;
    public Text lvCenterSkill;
    public Text lvPassiveSkill;
    public Text detailCenterSkill;
    public Text detailPassiveSkill;
    public List<Sprite> Enchance;
    public Image imgEnchance;
    public Image Star1;
    public Image Star2;
    public Image Star3;
    public Image Star4;
    public Image Star5;

    public Button headTabDetailSelect;
    public Button headTabDetailUnSelect;
    public Button headTabStatusSelect;
    public Button headTabStatusUnSelect;

    public Text maxLevel;
    public Text currentLevel;
    public Image imgGateLevel;
    public Image imgGateCloseness;
    public Button unlockMember;
    public Button lockMember;

    public UI_CardFull uI_CardFullInit;
    public Text nameEng;
    public Text nameTh;
    public Text cognomen;
    public Text nickname;
    public Text height;
    public Text blood;
    public Text birthday;

    public Button btnVoice;
    public Button btnEmotion;

    public Animator AnimUiPageDetailMember;
    public GameObject relationBar;

    #endregion
    TypeDisplay typeDisplay;
    /// <summary>
    /// Kept across Init calls, so a setter used before Init still takes effect when Init reapplies
    /// it.
    /// </summary>
    bool isBtnEmotion;
    bool isBtnVoice;

    public Data data;

    /// <summary>
    /// Write-only: it sets the flag and the button's interactable state at once, so it may be
    /// called before or after Init.
    /// </summary>
    public bool SetBtnEmotion
    {
        set
        {
            isBtnEmotion = value;
            btnEmotion.interactable = isBtnEmotion;
        }
    }

    public bool SetBtnVoice
    {
        set
        {
            isBtnVoice = value;
            btnVoice.interactable = isBtnVoice;
        }
    }
    public void Init(Data _data, TypeDisplay _typeDisplay)
    {
        data = _data;
        typeDisplay = _typeDisplay;
        #region Init UI
        uI_CardFullInit.Init(data.dataUiCardFull, UI_CardFull.TypeDisplay.Default);
        //Card Prifile Page 1
        nameDetail.text = data._nameDetail;
        // "n0" adds the current culture's group separators and drops decimals, so 15000 becomes
        // "15,000" under an English culture.
        powerRed.text = data._power.ToString("n0");
        mental.text = data._mental.ToString("n0");
        lvCenterSkill.text = data._lvCenterSkill.ToString();
        lvPassiveSkill.text = data._lvPassiveSkill.ToString();
        detailCenterSkill.text = data._detailCenterSkill;
        detailPassiveSkill.text = data._detailPassiveSkill;
        // The level is shown as two texts that read together as, for example, "12 /40".
        maxLevel.text = " /" + data._maxLevel.ToString();
        currentLevel.text = data._currentLevel.ToString();
        //Card Prifile Page 2
        nameEng.text = data._nameEng;
        nameTh.text = data._nameTh;
        // Init always hides the relation bar; SetRelationBarClose(true) shows it again afterwards.
        relationBar.SetActive(false);
        cognomen.text = data._cognomen;
        nickname.text = data._nickname;
        height.text = data._height;
        blood.text = data._blood;
        // A date is printed in the current culture's default format; text that is not a date,
        // such as the "" default, is shown as it is.
        birthday.text = DateTime.TryParse(data._birthday, null, DateTimeStyles.RoundtripKind, out DateTime _date) ? _date.ToString() : data._birthday;

        // Reapplies the stored flags. CloseUI resets them to false, so after a close the buttons
        // stay disabled until the setters run again.
        btnEmotion.interactable = isBtnEmotion;
        btnVoice.interactable = isBtnVoice;

        //Card Display
        int _centerSkill = data._centerSkill;
        // The center skill value is used as a 0-based index, so 2 selects centerSkill[2]. Outside
        // the list range the image is neither shown nor hidden here.
        if (_centerSkill < centerSkill.Count && _centerSkill >= 0)
        {
            imgCenterSkill.gameObject.SetActive(true);
            imgCenterSkill.sprite = centerSkill[_centerSkill];
        }
        // The passive skill value is 1-based: 1 selects passiveSkill[0], while 0 gives -1, which
        // fails the range check and leaves the image as it was.
        int _passiveSkill = data._passiveSkill - 1;
        if (_passiveSkill < passiveSkill.Count&& _passiveSkill >=0)
        {
            imgPassiveSkill.gameObject.SetActive(true);
            imgPassiveSkill.sprite = passiveSkill[_passiveSkill];
        }

        // Both fills are float ratios, so 30 of 120 exp gives 0.25. A zero maximum, as in the Data
        // defaults, gives NaN or infinity instead of throwing.
        imgGateLevel.fillAmount = data._currentExp / data._maxExpCard;
        imgGateCloseness.fillAmount = data._currentCloseness / data._maxCloseness;

        // Enhance is also 1-based: 0 becomes -1 and hides the badge, 3 shows Enchance[2], and a
        // value past the end of the list leaves the badge as it was.
        int _Enhance = data._Enhance - 1;
        if (_Enhance < Enchance.Count)
        {
            imgEnchance.gameObject.SetActive(true);
            if (_Enhance < 0)
            {
                imgEnchance.gameObject.SetActive(false);
            }
            else
            {
                imgEnchance.sprite = Enchance[_Enhance];
            }
        }
        // All five stars are hidden first and at most one is shown, the one whose number equals
        // _Star. Values outside 1 to 5 leave none visible.
        Star1.gameObject.SetActive(false);
        Star2.gameObject.SetActive(false);
        Star3.gameObject.SetActive(false);
        Star4.gameObject.SetActive(false);
        Star5.gameObject.SetActive(false);
        if (data._Star == 1)
        {
            Star1.gameObject.SetActive(true);
        }
        if (data._Star == 2)
        {
            Star2.gameObject.SetActive(true);
        }
        if (data._Star == 3)
        {
            Star3.gameObject.SetActive(true);
        }
        if (data._Star == 4)
        {
            Star4.gameObject.SetActive(true);
        }
        if (data._Star == 5)
        {
            Star5.gameObject.SetActive(true);
        }
        // Each mode shows its own panel and swaps which tab buttons are visible; for example,
        // detail mode shows headTabDetailUnSelect and headTabStatusSelect.
        switch (typeDisplay)
        {
            case TypeDisplay.UiPageDetailMember:
                {
                    typeDetail.gameObject.SetActive(true);
                    typeStatus.gameObject.SetActive(false);
                    headTabDetailSelect.gameObject.SetActive(false);
                    headTabDetailUnSelect.gameObject.SetActive(true);
                    headTabStatusSelect.gameObject.SetActive(true);
                    headTabStatusUnSelect.gameObject.SetActive(false);
                    break;
                }
            case TypeDisplay.UiPageStatusMember:
                {
                    typeDetail.gameObject.SetActive(false);
                    typeStatus.gameObject.SetActive(true);
                    headTabDetailSelect.gameObject.SetActive(true);
                    headTabDetailUnSelect.gameObject.SetActive(false);
                    headTabStatusSelect.gameObject.SetActive(false);
                    headTabStatusUnSelect.gameObject.SetActive(true);
                    break;
                }
        }
        #endregion
    }

    public void SetRelationBarClose(bool _isShow)
    {
        this.relationBar.SetActive(_isShow);
    }
    public void SetLock(bool _lockMember)
    {
        // Exactly one of the two lock buttons is visible after each call.
        if (_lockMember)
        {
            unlockMember.gameObject.SetActive(false);
            lockMember.gameObject.SetActive(true);
        }
        else
        {
            unlockMember.gameObject.SetActive(true);
            lockMember.gameObject.SetActive(false);
        }
    }
    public void SetFullCard(bool _isShowCard)
    {
        // btn3DMode is shown while the card is hidden, and btnCardMode while it is shown.
        uI_CardFullInit.gameObject.SetActive(_isShowCard);
        if (!_isShowCard)
        {
            btnCardMode.gameObject.SetActive(false);
            btn3DMode.gameObject.SetActive(true);
        }
        else
        {
            btnCardMode.gameObject.SetActive(true);
            btn3DMode.gameObject.SetActive(false);
        }
    }



    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimUiPageDetailMember.Play("AnimOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        // The flags are cleared here, but the buttons keep their current interactable state until
        // the next Init or setter call.
        isBtnEmotion = false;
        isBtnVoice = false;
        AnimUiPageDetailMember.Play("AnimClose");
        FinishCloseUI();
    }

    public void HandleOnclickbSound()
    {
        OnclickbSound.Invoke();
    }
    /// <summary>
    /// Raises OnclickEmotion whatever the stored emotion flag says; the flag only sets the button's
    /// interactable state.
    /// </summary>
    public void HandleOnclickEmotiond()
    {
        OnclickEmotion.Invoke();
    }
    public void HandleOnclickLockMember()
    {
        OnclickLockMember.Invoke();
    }
    public void HandleOnclickStatus()
    {
        OnclickStatus.Invoke();
    }
    public void HandleOnclickDetail()
    {
        OnclickDetail.Invoke();
    }
    public void HandleOnclick3DMode()
    {
        Onclick3DMode.Invoke();
    }
    public void HandleOnclickARMode()
    {
        OnclickARMode.Invoke();
    }
    public void HandleOnclickExtraVoice()
    {
       OnclickExtraVoice.Invoke();
    }
}
