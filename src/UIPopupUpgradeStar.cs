/*
 * Shows an upgrade confirmation with the price, current money, money left and the items involved.
 * _Init writes the three amounts and fills a fixed list of item boxes. Cancel and confirm only
 * raise UnityEvents.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopupUpgradeStar : UIBase
{
    #region DATA

    [System.Serializable]
    public class Data
    {
        public int UpgradePrice;
        public int CurrentMoney;
        /// <summary>
        /// Supplied by the caller; this class displays it and does not compute it from the other
        /// two amounts.
        /// </summary>
        public int LeftMoney;
        public List<ItemPrefab.Data> listDataItem;

        public Data()
        {
            UpgradePrice = 0;
            CurrentMoney = 0;
            LeftMoney = 0;
            listDataItem = new List<ItemPrefab.Data>();
        }

    }
    #endregion
    public Data data;
    public Text tUpgradePrice;
    public Text tCurrentMoney;
    public Text tLeftMoney;
    public Animator AnimConfirmUpgrade;

    public UnityEvent OnClickCancel;
    public UnityEvent OnClickConfirm;

    public List<ItemPrefab> UpgradeItemBox;
    public void _Init(Data _data)
    {
        data = _data;
        _SetUpText();
        _SetUpItemBox();
    }

    private void _SetUpText()
    {
        // The price is shown as a deduction, e.g. 5000 becomes -5,000 with en-US separators.
        tUpgradePrice.text = "-" + data.UpgradePrice.ToString("n0");
        tCurrentMoney.text = data.CurrentMoney.ToString("n0");
        tLeftMoney.text = data.LeftMoney.ToString("n0");
    }

    public void _SetUpItemBox()
    {
        //ลบลิสเก่า
        for (int i = 0; i < UpgradeItemBox.Count; i++)
        {
            UpgradeItemBox[i].gameObject.SetActive(false);
        }

        // Shows only as many entries as there are boxes. With 3 boxes and 5 items the last two are
        // not shown, since no boxes are created here.
        for (int i = 0; i < data.listDataItem.Count; i++)
        {
            if (i < UpgradeItemBox.Count)//ชนlimit i < แทน ถ้าชนลิสเก่าต้อง set
            {
                UpgradeItemBox[i].Init(data.listDataItem[i]);
                UpgradeItemBox[i].gameObject.SetActive(true);
            }

        }
    }
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimConfirmUpgrade.Play("AnimConfirmBoxMoveIn");
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimConfirmUpgrade.Play("AnimConfirmBoxMoveOut");
        FinishCloseUI();
    }

    public void _HandleOnClickCancel()
    {
        OnClickCancel.Invoke();
    }

    public void _HandleOnClickConfirm()
    {
        OnClickConfirm.Invoke();
    }
}
