/*
 * Team selection screen that passes its data straight to a UIBoxTeam child and turns each button
 * press into its own UnityEvent, leaving all team logic to the listeners. A card press carries the
 * card id as a string, and a press on no card sends an empty id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UiSelectTeam : UIBase
{
    [Serializable]
    public class EventMouseDown : UnityEvent<string> { }

    public EventMouseDown OnclickCard;

    public UnityEvent OnclickRightTeam;
    public UnityEvent OnclickLeftTeam;
    public UnityEvent OnclickClear;
    public UnityEvent OnclickAutoEdit;
    public UnityEvent OnclickLive;
    public UnityEvent OnclickEdit;

    public Button RightTeam;
    public Button LeftTeam;
    public Button Clear;
    public Button AutoEdit;
    public Button Live;
    public Button Edit;

    public UIBoxTeam uiBoxTeamInit;

    /// <summary>
    /// Kept only to pass to uiBoxTeamInit; nothing else here reads it.
    /// </summary>
    UIBoxTeam.Data data;

    public Animator AnimSelectTeam;

    public void Init(UIBoxTeam.Data _data, UIBoxTeam.TypeDisplay _typeDisplay)
    {
        data = _data;
        uiBoxTeamInit.Init(data, _typeDisplay);
    }

    /// <summary>
    /// Reuses the card event with an empty id, so listeners can tell a press on no card from a
    /// press on a card.
    /// </summary>
    public void HandleOclickNonCard()
    {
        HandleOnclickCard("");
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
    public void HandleOnclickEdit()
    {
        OnclickEdit.Invoke();
    }
       
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimSelectTeam.Play("AnimOpen");
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimSelectTeam.Play("AnimClose");
        FinishCloseUI();
    }
}
