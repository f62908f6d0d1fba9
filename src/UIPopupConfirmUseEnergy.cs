/*
 * Confirm popup for using an energy item. Init shows the item box and detail, then previews two
 * changes: the item count drops by one and energy rises by the item's value. Confirm and cancel go
 * to serialized UnityEvents, and open and close play the same animator states as the coupon popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPopupConfirmUseEnergy : UIBase
{
    [System.Serializable]
    public class Data
    {
        public string itemDetail;
        public int currentAmount;
        public int currentEnergy;
        public int itemEnergy;
        public ItemPrefab.Data dataItemBox;
        public Data()
        {
            itemDetail = "";
            currentAmount = 0;
            currentEnergy = 0;
            itemEnergy = 0;
            dataItemBox = new ItemPrefab.Data();
        }
    }

    public Data dataUI;
    public UnityEvent OnButtonConfirmClick;
    public UnityEvent OnButtonCancelClick;

    /// <summary>
    /// Preview values computed in Init and used only for the labels.
    /// </summary>
    private int sumAmount = 0;
    private int sumEnergy = 0;
    public Text itemDetailTxt;
    public Text amountSumTxt;
    public Text energySumTxt;
    public ItemPrefab itemBox;

    public Animator boxAnim;

    public void Init(UIPopupConfirmUseEnergy.Data _data)
    {
        dataUI = _data;
        itemBox.Init(dataUI.dataItemBox);
        // Writes the item box's count label as "x N" right after Init.
        itemBox.amountTxt.text = "x " + dataUI.dataItemBox.amount.ToString();
        // currentAmount 3, currentEnergy 10 and itemEnergy 5 preview "3  >  2" and "10  >  15".
        sumAmount = dataUI.currentAmount - 1;
        sumEnergy = dataUI.currentEnergy + dataUI.itemEnergy;
        itemDetailTxt.text = dataUI.itemDetail;
        amountSumTxt.text = dataUI.currentAmount.ToString() + "  >  " + sumAmount.ToString();
        energySumTxt.text= dataUI.currentEnergy.ToString() + "  >  " + sumEnergy.ToString();
    }

    public void HandleOnConfirmClick()
    {
        OnButtonConfirmClick.Invoke();
    }
    public void HandleOnCancelClick()
    {
        OnButtonCancelClick.Invoke();
    }
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("ConfirmUseEnergyBoxOpen");
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("ConfirmUseEnergyBoxClose");
        FinishCloseUI();
    }
}
