/*
 * Handles the team name popup. Init fills the input with a default name. Confirm raises
 * OnButtonConfirmClick with the current input text, and cancel raises OnButtonCancelClick. OpenUI
 * and CloseUI play the box animations.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UIPopupEditTeamName : UIBase
{
    [System.Serializable]
    public class EventButtonConfirmClick : UnityEvent<string>
    {
    }

    public EventButtonConfirmClick OnButtonConfirmClick;
    public UnityEvent OnButtonCancelClick;
    public InputField teamNameInput;
    public Text charLimitTxt;
    public Animator boxAnim;

    public void Init(string _nameDefault)
    {
        teamNameInput.text = _nameDefault;
    }

    public void HandleClickConfirm()
    {
        OnButtonConfirmClick.Invoke(teamNameInput.text);
    }
    public void HandleClickCancel()
    {
        OnButtonCancelClick.Invoke();
    }
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("EditTeamNameBoxOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("EditTeamNameBoxClose");
        FinishCloseUI();
    }

    /// <summary>
    /// Shows the current length over a fixed 10; for example, "Team" gives "4 / 10".
    /// </summary>
    public void OnValueChange()
    {
        charLimitTxt.text = teamNameInput.text.Length.ToString() + " / 10";
    }

}
