/*
 * Member upgrade page that fills level, mental and price texts, requirement slots and two star
 * rows from one shared Data record, and relays button clicks outward through UnityEvents. _Init
 * must run first: it stores the Data, sets up the card, then calls _SetUpText, _SetUpSlot and
 * _SetStar, which read the record and in the five-star case overwrite parts of it. It then picks
 * which panels show for the display mode and resets the upgrade button to disabled with empty
 * guide text. _SetUpgradeBtn can be called later to enable the button and set that text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPageMemberEvolution : UIBase
{
    /// <summary>
    /// Set only by _Init and read only there, to choose which panels are visible.
    /// </summary>
    TypeDisplay typeDisplay; 
    public enum TypeDisplay { Evolution, EvolutionNonCard }

    public Data data;
    public GameObject detail, boxDetail, objCoin, btnEnableUpgrade,btnDisableUpgrade;

    public UICardMember uicardmember;
    public Text tCurrentLevel, tCurrentMental;
    public Text tUpgradeGuide, tUpgradeLevel, tUpgradeMental, tUpgradePrice;
    public GameObject ParentUpgradeSlot;
    public List<UpgradeItemSlot> UpgradeItemSlotList;
    public List<GameObject> CurrentStarList;
    public List<GameObject> UpgradeStarList;

    [System.Serializable]
    public class EventMouseDown : UnityEvent<string> { }
    public EventMouseDown OnclickCard, OnSelectMemberEvolution;
    public UnityEvent OnClickUpgradeStar,OnClickBack;

    [System.Serializable]
    public class Data
    {
        [Header("UICardMember")]
        public UICardMember.Data datauicardmember;

        [Header("Upgrade Data")]
        public int CurrentStar;
        public int CurrentLevel;
        public int CurrentPower;
        public int CurrentMental;

        public int UpgradeStar;
        public int UpgradeLevel;
        public int UpgradePower;
        public int UpgradeMental;
        public int UpgradePrice;
        public List<UpgradeItemSlot.Data> listDataSlot;

        public Data(){
            datauicardmember = new UICardMember.Data();
            listDataSlot = new List<UpgradeItemSlot.Data>();
            CurrentStar = 0;
            CurrentLevel = 0;
            CurrentPower = 0;
            CurrentMental = 0;
            UpgradeStar = 0;
            UpgradeLevel = 0;
            UpgradePower = 0;
            UpgradeMental = 0;
            UpgradePrice = 0;
        }
    }

    public void _Init(Data _data, TypeDisplay _typeDisplay) {
        typeDisplay = _typeDisplay;
        data=_data;
        uicardmember.Init(data.datauicardmember,
            UICardMember.TypeDisplay.Default,UICardMember.TypeFrame.Default,
            UICardMember.TypePointShow.none
            );
        // Order matters here: _SetUpText checks CurrentStar for 5 before _SetStar rewrites 5 to 0,
        // so swapping these calls would skip zeroing the upgrade values.
        _SetUpText();
        _SetUpSlot();
        _SetStar();

        // Evolution shows the card, box detail, coin and price; EvolutionNonCard hides those and
        // shows the detail object instead.
        switch (typeDisplay) {
            case TypeDisplay.Evolution:
                detail.gameObject.SetActive(false);
                boxDetail.gameObject.SetActive(true);
                uicardmember.gameObject.SetActive(true);
                objCoin.gameObject.SetActive(true);
                tUpgradePrice.gameObject.SetActive(true);

                break;
            case TypeDisplay.EvolutionNonCard:
                uicardmember.gameObject.SetActive(false);
                detail.gameObject.SetActive(true);
                boxDetail.gameObject.SetActive(false);
                objCoin.gameObject.SetActive(false);
                tUpgradePrice.gameObject.SetActive(false);

                break;
        }

        // Every _Init leaves the upgrade button disabled with empty guide text until
        // _SetUpgradeBtn is called again.
        _SetUpgradeBtn(false,"");
    }
    public void _SetUpgradeBtn(bool _isUpgrade,string _str){
        if (_isUpgrade) {
            btnEnableUpgrade.SetActive(true);
            btnDisableUpgrade.SetActive(false);
        }else{
            btnEnableUpgrade.SetActive(false);
            btnDisableUpgrade.SetActive(true);
        }
        tUpgradeGuide.text= _str;
    }

    void _SetUpText() {
        tCurrentLevel.text = data.CurrentLevel.ToString();
        tCurrentMental.text = data.CurrentMental.ToString("n0");
        // At five current stars the upgrade level, power, mental and price are zeroed in the
        // caller's Data itself, so the texts below all show "-".
        if(data.CurrentStar==5){
            data.UpgradeLevel = 0;
            data.UpgradePower = 0;
            data.UpgradeMental = 0;
            data.UpgradePrice = 0;
        }
        // Zero is shown as "-" rather than "0"; mental and price use the "n0" format, which adds
        // group separators and no decimals, e.g. 12000 as 12,000 in an English culture.
        if (data.UpgradeLevel == 0)
        {
            tUpgradeLevel.text = "-";
        }
        else
        {
            tUpgradeLevel.text = data.UpgradeLevel.ToString();
        }
        if (data.UpgradeMental == 0)
        {
            tUpgradeMental.text = "-";
        }
        else
        {
            tUpgradeMental.text = data.UpgradeMental.ToString("n0");
        }
        if (data.UpgradePrice == 0)
        {
            tUpgradePrice.text = "-";
        }
        else
        {
            tUpgradePrice.text = data.UpgradePrice.ToString("n0");
        }

    }

    /// <summary>
    /// All slots are hidden first so a slot left over from an earlier, longer list does not stay
    /// visible.
    /// </summary>
    public void _SetUpSlot(){
        for (int i = 0; i < UpgradeItemSlotList.Count; i++)
        {
            UpgradeItemSlotList[i].gameObject.SetActive(false);

        }
        for (int i = 0; i < data.listDataSlot.Count; i++)
        {
            // Data entries beyond the slot count are ignored; with 3 entries and 5 slots, slots
            // 0–2 are filled and 3–4 stay hidden.
            if (i < UpgradeItemSlotList.Count)
            {
                UpgradeItemSlotList[i].Init(data.listDataSlot[i]);
                UpgradeItemSlotList[i].gameObject.SetActive(true);
            }
        }
    }
    public void _SetStar()
    {
        // A CurrentStar of 5 is rewritten to 0 in the shared Data, so no current star shows, and a
        // later _Init with the same record sees 0 rather than 5.
        if(data.CurrentStar==5){
            data.CurrentStar = 0;
        }
        for (int i = 0; i < CurrentStarList.Count; i++)
        {
            CurrentStarList[i].SetActive(false);
        }
        for (int i = 0; i < data.CurrentStar; i++)
        {
            // Stars light only when the list holds at least CurrentStar entries: with 3 stars and
            // 5 objects, objects 0–2 show, but with 6 stars and 5 objects none show.
            if (CurrentStarList.Count >= data.CurrentStar) {
                CurrentStarList[i].SetActive(true);
            }
        }
        for (int i = 0; i < UpgradeStarList.Count; i++)
        {
            UpgradeStarList[i].SetActive(false);
        }
        for (int i = 0; i < data.UpgradeStar; i++)
        {
            if (UpgradeStarList.Count >= data.UpgradeStar) {
                UpgradeStarList[i].SetActive(true);
            }
        }
    }

    public Animator animtop,animleft,animbtm;
    /// <summary>
    /// The three panel slide-in animations start together and FinishOpenUI follows in the same
    /// call; CloseUI does the same with the slide-out animations.
    /// </summary>
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animtop.Play("AnimTopMoveIn");
        animleft.Play("AnimLeftMoveIn");
        animbtm.Play("AnimBtmMoveIn");
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animtop.Play("AnimTopMoveOut");
        animleft.Play("AnimLeftMoveOut");
        animbtm.Play("AnimBtmMoveOut");
        FinishCloseUI();
    }

    public void HandleSelectMemberEvolution(string _id){

        OnSelectMemberEvolution.Invoke(_id);
    }

    /// <summary>
    /// Selecting the non-card option raises OnSelectMemberEvolution with an empty id.
    /// </summary>
    public void HandleOnclickNonCard(){
        HandleSelectMemberEvolution("");
    }
    public void HandleOnclickCard(string _id){
        OnclickCard.Invoke(_id);
    }
    public void _OnClickUpgradeStar() {
        OnClickUpgradeStar.Invoke();
    }

    public void _OnClickBack(){
        OnClickBack.Invoke();
    }
}
