/*
 * Confirmation popup for levelling a card up. _Init stores figures the caller has already
 * computed, draws the card, writes each number to its text field and sets the experience bar from
 * ExpGauge. No value here is derived from another, so LeftMoney, SummaryExp and the gauge must
 * already agree when passed in. The three buttons only raise their events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UIPopupUpgradeLevel : UIBase
{

    [System.Serializable]
    public class Data
    {
        public int Level;
        public int CurrentExp;
        public int MaxExp;
        public int ReciveExp;
        public int SummaryExp;
        public int UpgradePrice;
        public int CurrentMoney;
        public int LeftMoney;
        /// <summary>
        /// Used directly as Image.fillAmount, which Unity clamps to 0 to 1; for example, 0.25 fills
        /// a quarter of the bar.
        /// </summary>
        public float ExpGauge;

        public Data()
        {
            Level = 0;
            CurrentExp = 0;
            MaxExp = 0;
            ReciveExp = 0;
            SummaryExp = 0;
            UpgradePrice = 0;
            CurrentMoney = 0;
            LeftMoney = 0;
            ExpGauge = 0f;
        }
    }

    public Text tLevel;
    public Text tCurrentExpMaxExp;
    public Text tReciveExp;
    public Text tSummaryExp;
    public Text tUpgradePrice;
    public Text tCurrentMoney;
    public Text tLeftMoney;

    public UnityEvent OnClickConfirm;
    public UnityEvent OnClickCancel;
    public UnityEvent OnClickBackBtn;

    public UICardMember uicardmember;

    public Animator AnimConfirmUpLevel;
    public Image Expfill;

    public Data data;

    public void _Init(Data _data, UICardMember.Data _datauicardmember)
    {
        // data must be set before the two setup calls, because both read it.
        data = _data;
        uicardmember.Init(_datauicardmember,UICardMember.TypeDisplay.Default,UICardMember.TypeFrame.Default,UICardMember.TypePointShow.none);
        _SetUpText();
        _SetUpGauge();
    }

    void _SetUpText()
    {
        // Concatenating with an empty string gives plain decimal text with no group separators,
        // unlike the N0 format used in the top bar.
        tLevel.text = "" + data.Level;
        tCurrentExpMaxExp.text = data.CurrentExp + "/" + data.MaxExp;
        tReciveExp.text = "" + data.ReciveExp;
        tSummaryExp.text = "" + data.SummaryExp;
        tUpgradePrice.text = "" + data.UpgradePrice;
        tCurrentMoney.text = "" + data.CurrentMoney;
        tLeftMoney.text = "" + data.LeftMoney;
    }

    void _SetUpGauge()
    {
        Expfill.fillAmount = data.ExpGauge;
    }


    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimConfirmUpLevel.Play("AnimConfirmBoxMoveIn");
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimConfirmUpLevel.Play("AnimConfirmBoxMoveOut");
        FinishCloseUI();
    }

    public void _HandleOnClickConfirm()
    {
        OnClickConfirm.Invoke();
    }

    public void _HandleOnClickCancel()
    {
        OnClickCancel.Invoke();
    }

    public void _HandleOnClickBackBtn()
    {
        OnClickBackBtn.Invoke();
    }
}
