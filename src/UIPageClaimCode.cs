/*
 * Collects a code typed by the user and reports it through OnButtonOkClick, or reports a back
 * press through OnButtonBackClick. Init empties the field. Open and close play the box, back
 * button and page title animations together.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPageClaimCode : UIBase
{
    // Class and Variables
    [Serializable] public class EventOnButtonOkClick : UnityEvent<string> { }
    public EventOnButtonOkClick OnButtonOkClick;
    public UnityEvent OnButtonBackClick;

    public InputField codeInput;

    // other Variables
    public Animator boxAnim;
    public Animator backAnim;
    public Animator pageNameAnim;

    // Public Methods
    public void Init()
    {
        codeInput.text = "";
    }

    public void HandleOnButtonOkClick()
    {
        OnButtonOkClick.Invoke(codeInput.text);
    }

    public void HandleOnButtonBackClick()
    {
        OnButtonBackClick.Invoke();
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxOpen");
        backAnim.Play("BackButtonOpen");
        pageNameAnim.Play("PageNameImageOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxClose");
        backAnim.Play("BackButtonClose");
        pageNameAnim.Play("PageNameImageClose");
        FinishCloseUI();
    }
    /// <summary>
    /// The parameter is ignored and the field's own text is upper-cased. Typing "ab12" leaves
    /// "AB12" in the field, and that is what OK sends.
    /// </summary>
    public void HandleValueChange(string _string) 
    {
        codeInput.text = codeInput.text.ToUpper();
    }

}
