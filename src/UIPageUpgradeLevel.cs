/*
 * Shows the level-upgrade screen for a selected card. Init fills the selection popup and card
 * view, then writes level, experience, power, price and selection-count texts. In UpGradeLevel
 * mode the price and power widgets are shown. In UpGradeLevelNonCard mode they are hidden and the
 * numbers are overwritten with dashes. Button handlers only forward to UnityEvents, and the
 * non-card button reuses the member-upgrade event with an empty id.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIPageUpgradeLevel : UIBase
{ 
    [System.Serializable]
    public class EventMouseDown : UnityEngine.Events.UnityEvent<string> { }

    [System.Serializable]
    public class EventClick : UnityEngine.Events.UnityEvent<int> { }
    [System.Serializable]
    public class Data
    {
        public int _level;
        public int _maxLevel;
        public float _currentExp;
        public float _maxExp;
        public int _price;
        public int _currentSelect;
        public int _maxSelect;
        public int _power;
        public int _nextPower;
        public int typePower;
        //Mental
        public int _mental;
        public int _nextMental;

        public UICardMember.Data dataCardSelect;
        public UIPopUpSelectMember.Data dataPopUpSelectMember;

        public Data()
        {
            typePower = 0;
            _mental = 0;
            _nextMental = 0;
            _power = 0;
            _nextPower = 0;
            _level = 0;
            _maxLevel   =   0;
            _currentExp =   0;
            _maxExp     =   0;
            _price      =   0;
            _currentSelect  =   0;
            _maxSelect  =   0;
            dataCardSelect      =   new UICardMember.Data();
            dataPopUpSelectMember   =   new UIPopUpSelectMember.Data();
        }
    }

    public enum TypeDisplay
    {
        UpGradeLevel,
        UpGradeLevelNonCard,
    }

    public EventMouseDown OnclickCard;
    public EventMouseDown OnSelectMemberUpgrade;
    public UnityEngine.Events.UnityEvent OnclickUnselect;
    public UnityEngine.Events.UnityEvent   OnclickUpgrad;
    public EventClick      OnclickSort;
    public UnityEngine.Events.UnityEvent   OnclickInfo;
    public Button          Unselect;
    public Button          Upgrad;
    public Button          nonCard;
    public Button          upGradeDefualt;
    public UICardMember    cardSelect;
    public Text            defualtPage;
    public Text            level;
    public Text            currentExp;
    public Image           gateExp;
    public Image           coin;
    public Image           leftIcon;
    public Image           leftIconMental;
    public Image           powerR;
    public Text            power;
    public Text            nextPower;
    public Text            price;
    public Text            currentSelect;
    public Text            maxSelect;
    public Animator        AnimUpgradeLevel;
    private TypeDisplay    typeDisplay;
    public UIPopUpSelectMember PopUpSelectMemberInit;
    public Data data;
    public void Init(Data _data,TypeDisplay _typeDisplay)
    {
        data = _data;
        typeDisplay = _typeDisplay;
        // The popup cards are initialised in Lock display and the selected card in Default
        // display, both with the default frame and no point display.
        PopUpSelectMemberInit.Init(data.dataPopUpSelectMember,UICardMember.TypeDisplay.Lock, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
        cardSelect.Init(data.dataCardSelect,UICardMember.TypeDisplay.Default,UICardMember.TypeFrame.Default,UICardMember.TypePointShow.none);
        // Level shows as current over max. For example, _level 3 and _maxLevel 10 gives "3 / 10".
        level.text          =   data._level.ToString()    + " / " + data._maxLevel;
        currentExp.text     =   data._currentExp.ToString("N0") + " / " + data._maxExp.ToString("N0");
        power.text          =   data._power.ToString("N0");
        nextPower.text      =   data._nextPower.ToString("N0");
        // Both values are floats, so 250 / 1000 fills 0.25 of the bar. A _maxExp of 0 gives NaN or
        // infinity instead of throwing.
        gateExp.fillAmount  =   data._currentExp / data._maxExp;
        price.text          =   data._price.ToString("N0");
        currentSelect.text  =   data._currentSelect.ToString();
        maxSelect.text      =   "/" + data._maxSelect.ToString();
        // Only the two listed display types change visibility. Any other value leaves the widgets
        // as the previous Init left them.
        switch(typeDisplay)
        {
            case TypeDisplay.UpGradeLevel:

                    nonCard.gameObject.SetActive(false);
                    upGradeDefualt.gameObject.SetActive(false);
                    defualtPage.gameObject.SetActive(false);
                    upGradeDefualt.gameObject.SetActive(false);
                    coin.gameObject.SetActive(true);


                    leftIcon.gameObject.SetActive(true);
                    price.gameObject.SetActive(true);

                    power.gameObject.SetActive(true);
                    leftIconMental.gameObject.SetActive(true);
                    powerR.gameObject.SetActive(true);
                    nextPower.gameObject.SetActive(true);
                

                break;
            // The texts were already written from data above, so this branch replaces them with
            // placeholders after the fact.
            case TypeDisplay.UpGradeLevelNonCard:

                    nonCard.gameObject.SetActive(true);
                    coin.gameObject.SetActive(false);
                    defualtPage.gameObject.SetActive(true);
                    upGradeDefualt.gameObject.SetActive(true);
                    leftIcon.gameObject.SetActive(false);
                    price.gameObject.SetActive(false);
                    powerR.gameObject.SetActive(false);
                    level.text = "-";
                    gateExp.fillAmount = 0;
                    currentExp.text = "-";
                    currentSelect.text = "-";
                    maxSelect.text = "/ -";
                    power.gameObject.SetActive(false);
                    leftIconMental.gameObject.SetActive(false);
                    nextPower.gameObject.SetActive(false);
                break;
        }
    }
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimUpgradeLevel.Play("AnimOpen");
        // FinishOpenUI runs right after Play starts "AnimOpen", without waiting for the clip.
        FinishOpenUI();
    }
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimUpgradeLevel.Play("AnimClose");
        FinishCloseUI();
    }

    public void HandleSelectMemberUpgrade(string _id)
    {
        OnSelectMemberUpgrade.Invoke(_id);
    }

    /// <summary>
    /// Sends an empty id through OnSelectMemberUpgrade, the same event used when a member is
    /// chosen.
    /// </summary>
    public void HandleOnclickNonCard()
    {
        HandleSelectMemberUpgrade("");
    }

    public void HandleOnclickCard(string _id)
    {
        OnclickCard.Invoke(_id);
    }
    public void HandleOnclickUnselect()
    {
        OnclickUnselect.Invoke();
    }
    public void HandleOnclickUpgrad()
    {
        OnclickUpgrad.Invoke();
    }
    /// <summary>
    /// The int sort key is passed through unchanged, and listeners decide what each value means.
    /// </summary>
    public void HandleOnclickSort(int _id)
    {
        OnclickSort.Invoke(_id);
    }
    public void HandleOnclickInfo()
    {
        OnclickInfo.Invoke();
    }
}
