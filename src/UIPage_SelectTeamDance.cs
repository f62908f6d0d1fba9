/*
 * Team selection page showing the album name, either a detail text or three clear conditions, team
 * colour markers, a bonus score and a difficulty. Init fills all of these from one Data record.
 * Setter methods toggle the 3D and greeting buttons, the item button and the coin and exp coupon
 * images. OpenUI and CloseUI play the page animation and show or hide the live button group. Each
 * HandleOnclick method raises its UnityEvent and leaves the decisions to listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIPage_SelectTeamDance : UIBase
{
    [System.Serializable]
    public class EventMouseDown : UnityEngine.Events.UnityEvent<string> { }

    [System.Serializable]
    public class Data
    {
        public int _bonusScore;

        public string _strNameAlbum;

        public string _StrDetail;

        public float _RPoint;

        public float _BPoint;

        public float _GPoint;

        public int _DifficultyLv;

        public int _maxNote;

        public int conditionClear;

        public int conditionCombo;

        public int conditionScore;

        public int pointClear;

        public int pointCombo;

        public int pointScore;

        public bool isActiveCondition;

        public UIBoxTeam.Data dataUiBoxTeamInit;
        public string strBonus;
        public List<bool> listIsBonus;

        public Data()
        {
            _bonusScore = 0;
            _strNameAlbum = "";
            _StrDetail = "";
            _RPoint = 0;
            _BPoint = 0;
           _GPoint = 0;
            dataUiBoxTeamInit = new UIBoxTeam.Data();
            strBonus = "";
            listIsBonus = new List<bool>();
        }
    }
    public EventMouseDown OnclickCard;
    public UnityEngine.Events.UnityEvent OnclickBtnGreeting;
    public UnityEngine.Events.UnityEvent OnclickBtn3D;
    public UnityEngine.Events.UnityEvent OnclickTeatherBtn;
    public UnityEngine.Events.UnityEvent OnclickItemBtn;
    public UnityEngine.Events.UnityEvent OnclickLiveBtn;

    public UnityEngine.Events.UnityEvent OnclickAutoEditBtn;
    public UnityEngine.Events.UnityEvent OnclickClear;
    public UnityEngine.Events.UnityEvent OnclickEdit;

    public UnityEngine.Events.UnityEvent OnclickLeftTeam;
    public UnityEngine.Events.UnityEvent OnclickRightTeam;

    public Button btn3D;
    public List<Sprite> listSpBtn3D;

    public Button btnGreeting;
    public List<Sprite> listSpBtnGreeting;

    public Button teather;
    public Button item;

    public Text textDifficultyLv;
    public List<Sprite> listSpLevel;
    public Image imgLevel;


    public Text txtNameAlbum;
    public Text txtDetail;
    public Text bonusScore;

    public Image RedTeam;
    public Image BlueTeam;
    public Image GreenTeam;

    public RawImage rawImageCoin;
    public RawImage rawImageExp;

    private float perRed;
    private float perGreen;
    private float perBlue;

    public GameObject parBtnLive;

    public Animator AnimSelectTeamDance;

    public GameObject groupCondition;

    public Text txtConditionClear;

    public Text txtConditionCombo;

    public Text txtConditionScore;

    public Image imgStarClear;

    public Image imgStarCombo;

    public Image imgStarScore;

    public UIBonusPower uiBonusPower;

    public UIBoxTeam uiBoxTeamInit;

    public Data data;
    public void Init(Data _data)
    {
        data = _data;

        // Hands the team record to UIBoxTeam in its team-selection display, and the bonus flags to
        // UIBonusPower.
        uiBoxTeamInit.Init(data.dataUiBoxTeamInit, UIBoxTeam.TypeDisplay.BoxSelectTeam);
    
        uiBonusPower.CheckOpenBonus(data.listIsBonus);

        txtNameAlbum.text = data._strNameAlbum;

        // The condition group and the detail text are exclusive: exactly one of them is visible.
        groupCondition.SetActive(data.isActiveCondition);
        txtDetail.gameObject.SetActive(!data.isActiveCondition);


        if (data.isActiveCondition)
        {
            // Each line reads progress over target, so pointCombo 120 with conditionCombo 150
            // shows "120 / 150".
            txtConditionClear.text = (data.pointClear).ToString("n0") + " / " + data.conditionClear.ToString("n0");
            txtConditionCombo.text = (data.pointCombo).ToString("n0") + " / " + data.conditionCombo.ToString("n0");
            txtConditionScore.text = (data.pointScore).ToString("n0") + " / " + data.conditionScore.ToString("n0");

            // Color takes channels from 0 to 1, so the 0 to 255 values are divided by 255.
            Color grey = new Color(91 / 255f, 91 / 255f, 91 / 255f, 1);

            Color green = new Color(66 / 255f, 220 / 255f, 176 / 255f, 1);

            // All three texts start grey. A condition whose point reaches or exceeds its target
            // turns green and shows its star, so 150 / 150 counts as met but 120 / 150 does not.
            txtConditionClear.color = grey;
            txtConditionCombo.color = grey;
            txtConditionScore.color = grey;

            imgStarClear.gameObject.SetActive(data.pointClear >= data.conditionClear);
            imgStarCombo.gameObject.SetActive(data.pointCombo >= data.conditionCombo);
            imgStarScore.gameObject.SetActive(data.pointScore >= data.conditionScore);

            if (data.pointClear >= data.conditionClear) {
                txtConditionClear.color = green;
            }
            if (data.pointCombo >= data.conditionCombo)
            {
                txtConditionCombo.color = green;
            }
            if (data.pointScore >= data.conditionScore)
            {
                txtConditionScore.color = green;
            }
        }
        else
        {
            txtDetail.text = data._StrDetail;
        }

        // A team marker shows only for a strictly positive point value; zero or a negative value
        // hides it.
        RedTeam.gameObject.SetActive(data._RPoint > 0);
        BlueTeam.gameObject.SetActive(data._BPoint > 0);
        GreenTeam.gameObject.SetActive(data._GPoint > 0);

        bonusScore.text = data._bonusScore.ToString ("N0");

        // _DifficultyLv must be a valid index into listSpLevel, or this throws before any label is
        // set. Values 0 to 4 get a label; any other value keeps the previous text.
        imgLevel.sprite = listSpLevel[data._DifficultyLv];
        if (data._DifficultyLv == 0)
        {
            textDifficultyLv.text = "Easy";
        }
        if (data._DifficultyLv == 1)
        {
            textDifficultyLv.text = "Normal";
        }
        if (data._DifficultyLv == 2)
        {
            textDifficultyLv.text = "Hard";
        }
        if (data._DifficultyLv == 3)
        {
            textDifficultyLv.text = "Expert";
        }
        if (data._DifficultyLv == 4)
        {
            textDifficultyLv.text = "MV";
        }
    }



    /// <summary>
    /// _isEnable sets clickability and _isOn picks the sprite, independently of each other. Index 1
    /// of listSpBtn3D is used for on and index 0 for off, so the list needs two sprites.
    /// </summary>
    public void SetBtn3D(bool _isEnable, bool _isOn)
    {
        btn3D.interactable = _isEnable;
        if (_isOn)
        {
            btn3D.GetComponent<Image>().sprite = listSpBtn3D[1];
        }
        else
        {
            btn3D.GetComponent<Image>().sprite = listSpBtn3D[0];
        }
    }

    /// <summary>
    /// Same scheme as SetBtn3D, using listSpBtnGreeting.
    /// </summary>
    public void SetBtnGreeting(bool _isEnable, bool _isOn)
    {
        btnGreeting.interactable = _isEnable;
        if (_isOn)
        {
            btnGreeting.GetComponent<Image>().sprite = listSpBtnGreeting[1];
        }
        else
        {
            btnGreeting.GetComponent<Image>().sprite = listSpBtnGreeting[0];
        }
    }

    public void SetEnableBtnItem(bool _isEnable)
    {
        item.interactable = _isEnable;
    }

    /// <summary>
    /// The coupon images are hidden by the SetUnUse methods and shown again only when a
    /// SetImageCupon method gives them a texture.
    /// </summary>
    public void SetUnUseCuponCoin()
    {
        rawImageCoin.gameObject.SetActive(false);
    }
    public void SetUnUseCuponExp()
    {
        rawImageExp.gameObject.SetActive(false);
    }


    public void SetImageCuponCoin(Texture2D _texture)
    {
        rawImageCoin.texture = _texture;
        rawImageCoin.gameObject.SetActive(true);
    }

    public void SetImageCuponExp(Texture2D _texture)
    {
        rawImageExp.texture = _texture;
        rawImageExp.gameObject.SetActive(true);
    }


    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);

        AnimSelectTeamDance.Play("AnimOpen");
        // The live button group is visible only while the page is open; FinishOpenUI runs right
        // after the clip starts rather than when it ends.
        parBtnLive.SetActive(true);

        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);

        // Hidden before the close clip plays, so the live buttons are gone for the whole close
        // animation.
        parBtnLive.SetActive(false);

        AnimSelectTeamDance.Play("AnimClose");
        FinishCloseUI();
    }



    /// <summary>
    /// Forwards an empty id through the card event, so listeners tell a press outside the cards
    /// from a card press by the id.
    /// </summary>
    public void HandleOnclickNonCard()
    {
        HandleOnclickCard("");
    }

    public void HandleOnclickAutoEditBtn()
    {
        OnclickAutoEditBtn.Invoke();
    }

    public void HandleOnclickCard(string _id)
    {
        OnclickCard.Invoke(_id);
    }
    public void HandleOnclickLiveBtn()
    {
        OnclickLiveBtn.Invoke();
    }

    public void HandleOnclickTeather()
    {
        OnclickTeatherBtn.Invoke();
    }

    public void HandleOnclickItem()
    {
        OnclickItemBtn.Invoke();
    }

    public void HandleOnclickClear()
    {
        OnclickClear.Invoke();
    }
    public void HandleOnclickEdit()
    {
        OnclickEdit.Invoke();
    }

    public void HandleOnclickLeftTeam()
    {
        OnclickLeftTeam.Invoke();
    }

    public void HandleOnclickRightTeam()
    {
        OnclickRightTeam.Invoke();
    }
    public void HandleOnclickBtn3D()
    {
        OnclickBtn3D.Invoke();
    }

    public void HandleOnclickBtnGreeting()
    {
        OnclickBtnGreeting.Invoke();
    }
}
