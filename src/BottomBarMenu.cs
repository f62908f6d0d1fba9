/*
 * Runs the bottom tab bar. InitUI records which page owns the bar, highlights the matching tab and
 * opens the bar. Each tab handler ignores a click on the page already shown; otherwise it plays a
 * sound, highlights the new tab and asks the owning page to close toward the target page and
 * scene. The highlighted index lives in the shared dataUI, and SetBarMenu pushes it to the view.
 */
using UnityEngine;

public class BottomBarMenu : PageBase
{
    private UIBottomBarMenu uIBottomBarMenu;
    public UIBottomBarMenu.DataBtm dataUI;
    private OrderPages.DataPage dataPage;

    public override void Init()
    {
        isBackPage = false;
        SetActiveUI(false);
        uIBottomBarMenu = uiBase.GetComponent<UIBottomBarMenu>();
        uIBottomBarMenu.Init(dataUI);
    }

    /// <summary>
    /// Tab indices are ManageTeam 0, Gacha 1, Lobby 2, Shop 3 and Other 4; any other page keeps the
    /// previously selected index.
    /// </summary>
    public void InitUI(OrderPages.DataPage _dataPage)
    {
        dataPage = _dataPage;
        if (dataPage.page == OrderPages.EPage.PageManageTeam)
        {
            SetBarMenu(0);
        }
        if (dataPage.page == OrderPages.EPage.PageGacha)
        {
            SetBarMenu(1);
        }
        if (dataPage.page == OrderPages.EPage.PageLobby)
        {
            SetBarMenu(2);
        }
        if (dataPage.page == OrderPages.EPage.PageShop)
        {
            SetBarMenu(3);
        }
        if (dataPage.page == OrderPages.EPage.PageOther)
        {
            SetBarMenu(4);
        }
        OpenPage();
    }

    public override void OpenPage()
    {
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

    public void SetBarMenu(int _index)
    {
        // The index is written into dataUI and the whole data set is re-sent to the view, so all
        // tabs redraw.
        dataUI.indexSelect = _index;
        uIBottomBarMenu.Init(dataUI);
    }

    public void HandleClickBtnTeam()
    {
        // Clicking the tab of the current page does nothing, so no sound plays and no close is
        // started.
        if (dataPage.page == OrderPages.EPage.PageManageTeam)
        {
            return;
        }
        SoundControlScript.PlaySound("pressbtn", false, -1f);
        SetBarMenu(0);
        // Navigation happens by closing the page that owns the bar, passing the destination page
        // and scene with a 0.4 second switch time.
        dataPage.scriptObj.ClosePage(OrderPages.EPage.PageManageTeam, OrderPages.EScene.ManageTeam, 0.4f, false);
    }

    public void HandleClickBtnGacha()
    {
        if (dataPage.page == OrderPages.EPage.PageGacha)
        {
            return;
        }
        SoundControlScript.PlaySound("pressbtn", false, -1f);
        SetBarMenu(1);
        dataPage.scriptObj.ClosePage(OrderPages.EPage.PageGacha, OrderPages.EScene.Gacha, 0.4f, false);
    }

    public void HandleClickBtnLobby()
    {
        if (dataPage.page == OrderPages.EPage.PageLobby)
        {
            return;
        }
        SoundControlScript.PlaySound("pressbtn", false, -1f);
        SetBarMenu(2);
        dataPage.scriptObj.ClosePage(OrderPages.EPage.PageLobby, OrderPages.EScene.Main, 0.4f, false);
    }

    public void HandleClickBtnShop()
    {
        if (dataPage.page == OrderPages.EPage.PageShop)
        {
            return;
        }
        SoundControlScript.PlaySound("pressbtn", false, -1f);
        SetBarMenu(3);
        // The shop tab targets the Gacha scene, the same scene the top bar uses for its shop jump.
        dataPage.scriptObj.ClosePage(OrderPages.EPage.PageShop, OrderPages.EScene.Gacha, 0.4f, false);
    }

    public void HandleClickBtnOther()
    {
        if (dataPage.page == OrderPages.EPage.PageOther)
        {
            return;
        }
        SoundControlScript.PlaySound("pressbtn", false, -1f);
        SetBarMenu(4);
        // The Other tab stays in the Main scene, like the lobby tab.
        dataPage.scriptObj.ClosePage(OrderPages.EPage.PageOther, OrderPages.EScene.Main, 0.4f, false);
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
