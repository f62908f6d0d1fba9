/*
 * View for the back bar: shows the page caption, calls the finish step right after the base open
 * or close starts, and forwards HandleBack to the OnBackPage UnityEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIBackPage : UIBase
{
    public Text txtPage;
    public Button btnBack;
    public Image picBar;

    public UnityEvent OnBackPage;

    public void Init(string _namePage)
    {
        txtPage.text = _namePage;
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        FinishCloseUI();
    }

    public void HandleBack()
    {
        OnBackPage.Invoke();
    }
}
