/*
 * Shows a craft confirmation popup. Init prints the cost, the current money and the money left
 * after crafting, and passes the item data to a UIBoxItem. The buttons only raise UnityEvents for
 * the owner to handle.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using DataStruct;

public class UI_PopUpCraftItem : UIBase
{

    [System.Serializable]
    public class Data
    {
        public UIBoxItem.Data dataBoxItem;
        public int CraftCost;
        public int PlayerMoney;
        public Data()
        {
            dataBoxItem = new UIBoxItem.Data();
        }
    }


    public UnityEvent OnClickCraft;
    public UnityEvent OnClickClear;
    public UnityEvent OnClickBackBtn;
    public Data data;

    public UIBoxItem uiBoxItem;
    public Text txtCraftCost;
    public Text txtPlayerMoney;
    public Text txtPlayerMoneyAfter;
    int moneyAfter = 0;

    // Use this for initialization
    void Start()
    {
        // Start draws whatever Data is assigned at that moment; a later Init call redraws
        // everything.
        Init(data);

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Init(Data _data)
    {
        data = _data;

        // n0 adds group separators and no decimals, so a cost of 1500 shows as "- 1,500" in an
        // en-US culture.
        txtCraftCost.text = "- " + data.CraftCost.ToString("n0");
        txtPlayerMoney.text = data.PlayerMoney.ToString("n0");

        // The result is not clamped: money 1,000 and cost 1,500 give -500, shown as "-500".
        moneyAfter = data.PlayerMoney - data.CraftCost;
        txtPlayerMoneyAfter.text = moneyAfter.ToString("n0");
        uiBoxItem.Init(data.dataBoxItem);


    }
    public override void OpenUI(System.Action _actionComplete = null)
    {

        base.OpenUI(_actionComplete);
        GetComponent<Animator>().Play("UiPopUpConfirmOpen");


        FinishOpenUI();
    }

    /// <summary>
    /// Close anim UI
    /// </summary>
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);

        GetComponent<Animator>().Play("UIPopUpConFirmClose");
        FinishCloseUI();
    }

    public void OnClickCraftBtn()
    {
        OnClickCraft.Invoke();
    }
    public void OnClickClearBtn()
    {
        OnClickClear.Invoke();
    }
    public void _HandleOnClickBackBtn()
    {
        OnClickBackBtn.Invoke();
    }
}
