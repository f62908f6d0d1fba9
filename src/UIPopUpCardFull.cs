/*
 * Wraps a single UI_CardFull for the full-card popup. Init passes the card data on with the NoStar
 * display, so the lock state is shown instead of stars, and CloseUI closes that inner card before
 * hiding this object.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

/// <summary>
/// On PopUp show all card detail
/// </summary>
public class UIPopUpCardFull : UIBase
{
    public UnityEvent OnClickCardFull;

    [System.Serializable]
    public class Data
    {
        public UI_CardFull.Data dataCardFull;
        public Data()
        {
            // Creating the card data here means a new Data never has a null dataCardFull.
            dataCardFull = new UI_CardFull.Data();
        }
    }


    public Data data;
    public UI_CardFull ui_CardFullInit;

    public void Init(Data _data)
    {
        data = _data;

        ui_CardFullInit.Init(data.dataCardFull, UI_CardFull.TypeDisplay.NoStar);
    }
    public void HandleClickCardFull()
    {
        OnClickCardFull.Invoke();
    }
    public override void OpenUI(Action _actionComplete = null)
    {

        base.OpenUI(_actionComplete);
        this.gameObject.SetActive(true);

        FinishOpenUI();
    }

    /// <summary>
    /// Close anim UI
    /// </summary>
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);

        ui_CardFullInit.CloseUI();

        this.gameObject.SetActive(false);

        FinishCloseUI();
    }



}
