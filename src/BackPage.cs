/*
 * Drives a back-navigation bar: InitUI stores a caption and an optional callback, hands the
 * caption to the UIBackPage view and opens the bar, and HandleBackPage plays a click sound and
 * runs the callback only when one was given.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackPage : PageBase
{
    private UIBackPage uIBackPage;
    private string namePage;
    private System.Action callbackBackPage;
    public string GetNamePage { get { return namePage; } }

    public override void Init()
    {
        isBackPage = false;
        SetActiveUI(false);
        uIBackPage = uiBase.GetComponent<UIBackPage>();
    }

    public void InitUI(string _name, System.Action _action = null)
    {
        callbackBackPage = _action;
        namePage = _name;

        uIBackPage.Init(_name);
        OpenPage();
    }

    public override void OpenPage()
    {
        // Opening a bar that is already active does nothing, so a repeated InitUI call only swaps
        // the caption and callback without replaying the open transition.
        if (uiBase.gameObject.activeSelf)
        {
            return;
        }
        SetActiveUI(true);
        uiBase.OpenUI(OpenUIFinish);
    }

    protected override void OpenFinish()
    {
    }

    public void HandleBackPage()
    {
        if (callbackBackPage != null)
        {
            SoundControlScript.PlaySound("pressbtn", false, -1f);
            callbackBackPage();
        }
    }

    public override void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4f, bool _isUpdateBack = false)
    {
        uiBase.CloseUI(CloseUIFinish);
    }

    protected override void CloseFinish()
    {
        SetActiveUI(false);
    }
}
