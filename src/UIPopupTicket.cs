/*
 * Shows a ticket type and an amount in a popup with plus, minus, confirm and cancel buttons. Init
 * picks the ticket sprite from indexTicket and prints the amount. The buttons only raise
 * UnityEvents, so the amount shown changes only when Init is called again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPopupTicket : UIBase {

    #region Data
    [System.Serializable]
    public class Data
    {   //เลือก Ticket
        public int indexTicket;
        public int amount;

        public Data()
        {
            indexTicket = 0;
            amount = 0;
        }
    }
    #endregion
    /// <summary>
    /// Holds the last data passed to Init; none of the button handlers modify it.
    /// </summary>
    public Data dataUI;
    public Image ticketImage;
    public Sprite nTicket;
    public Sprite rTicket;
    public Sprite srTicket;
    public Text amountTxt;
    public Animator boxAnim;

    public UnityEvent OnButtonPlusClick;
    public UnityEvent OnButtonMinusClick;
    public UnityEvent OnButtonConfirmClick;
    public UnityEvent OnButtonCancelClick;

    public void Init(Data _data) {
        dataUI = _data;
        SelectTicket();
        amountTxt.text = dataUI.amount.ToString();
    }
    private void SelectTicket() {
        // Indexes 0, 1 and 2 map to the three ticket sprites. Any other value logs a message and
        // keeps the sprite already on ticketImage.
        switch (dataUI.indexTicket) {
            case 0:
            ticketImage.sprite = nTicket;
            break;
            case 1:
            ticketImage.sprite = rTicket;
            break;
            case 2:
            ticketImage.sprite = srTicket;
            break;
            default:
            Debug.Log("Out of Range");
            break;
        }
    }
    #region Button
    public void HandleOnPlusClick(){
        OnButtonPlusClick.Invoke();
    }
    public void HandleOnMinusClick(){
        OnButtonMinusClick.Invoke();
    }
    public void HandleOnConfirmClick(){
        OnButtonConfirmClick.Invoke();
    }
    public void HandleOnCancelClick(){
        OnButtonCancelClick.Invoke();
    }
    #endregion

    public override void OpenUI(System.Action _actionComplete = null){
        base.OpenUI(_actionComplete);
        // Opening and closing play the box animation on boxAnim before finishing through UIBase.
        boxAnim.Play("UseEnergyBoxOpen");
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null){
        base.CloseUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxClose");
        FinishCloseUI();
    }
}
