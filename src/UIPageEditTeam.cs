/*
 * Wraps a UiSelectTeam for team editing: Init hands it the box team data in BoxTeam display mode,
 * and OpenUI and CloseUI open and close it together with this page. Each button handler only
 * raises the matching UnityEvent, and card clicks pass the card id on as a string.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using UnityEngine.UI;

public class UIPageEditTeam : UIBase
{
    [Serializable]
    public class EventMouseDown : UnityEvent<string> { }
    public EventMouseDown OnclickCard;
    #region Unity ui
    public UnityEvent OnclickRightTeam;
    public UnityEvent OnclickLeftTeam;
    public UnityEvent OnclickEdit;
    public UnityEvent OnclickClear;
    public UnityEvent OnclickAutoEdit;
    public UnityEvent OnclickLive;
    public UiSelectTeam uiSelectTeam;
    public Button RightTeam;
    public Button LeftTeam;
    public Button Clear;
    public Button AutoEdit;
    public Button Live;
    #endregion
    public void Init(UIBoxTeam.Data _data)
    {
        uiSelectTeam.Init(_data, UIBoxTeam.TypeDisplay.BoxTeam);
    }
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        // The child is opened after base.OpenUI and before FinishOpenUI, so it is shown within the
        // same open call.
        uiSelectTeam.OpenUI();
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        uiSelectTeam.CloseUI();
        FinishCloseUI();
    }
    public void HandleOnclickCard(string _id)
    {
        OnclickCard.Invoke(_id);
    }
    public void HandleOnclickRightTeam()
    {
        OnclickRightTeam.Invoke();
    }
    public void HandleOnclickLeftTeam()
    {
        OnclickLeftTeam.Invoke();
    }
    public void HandleOnclickEdit()
    {
        OnclickEdit.Invoke();
    }
    public void HandleOnclickClear()
    {
        OnclickClear.Invoke();
    }
    public void HandleOnclickAutoEdit()
    {
        OnclickAutoEdit.Invoke();
    }
    public void HandleOnclickLive()
    {
       OnclickLive.Invoke();
    }
}
