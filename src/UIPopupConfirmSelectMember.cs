/*
 * Confirmation popup for a selected member. Init draws the card with default display settings,
 * OpenUI and CloseUI play the open and close animations, and the two handlers only raise Confirm
 * or Cancel, leaving the decision to the listener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UIPopupConfirmSelectMember : UIBase
{
    [System.Serializable]
    public class Data
    {
        public UICardMember.Data dataCardSelect;

        public Data()
        {
            dataCardSelect = new UICardMember.Data();
        }
    }

    public UnityEvent OnclickConfirm;
    public UnityEvent OnclickCancel;

    public Animator AnimUIPopuoConfirmSelectMember;

    public UICardMember cardSelect;

    public Data data;

    public void Init(Data _data)
    {
        data = _data;
        // Calling Init again redraws the same cardSelect view with the new data.
        cardSelect.Init(data.dataCardSelect, UICardMember.TypeDisplay.Default,UICardMember.TypeFrame.Default,UICardMember.TypePointShow.none);
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimUIPopuoConfirmSelectMember.Play("AnimOpen");
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimUIPopuoConfirmSelectMember.Play("AnimClose");
        FinishCloseUI();
    }

    public void HandleOnclickConfirm()
    {
        OnclickConfirm.Invoke();
    }


    public void HandleOnclickCancel()
    {
        OnclickCancel.Invoke();
    }
}
