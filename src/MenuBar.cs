/*
 * Shows and hides the shared top bar, bottom bar and back button for the current page. Init hides
 * all three. HandleChangePage stores the page's DataMenuBar flags and initialises each bar they
 * ask for. CloseUseBar closes the bars named by the flags last stored, so it matches the most
 * recent HandleChangePage.
 */
using UnityEngine;

public class MenuBar : MonoBehaviour
{
    public TopBarMenu topBarMenu;
    public BottomBarMenu bottomBarMenu;
    public BackPage backPage;

    DataMenuBar dataMenuBar;

    #region function

    public void Init()
    {
        dataMenuBar = new DataMenuBar();
        topBarMenu.SetActiveUI(false);
        bottomBarMenu.SetActiveUI(false);
        backPage.SetActiveUI(false);
    }
    public void HandleChangePage(OrderPages.DataPage _data)
    {
        // The page's flags object is kept by reference, not copied, so later edits to it change
        // what CloseUseBar closes.
        dataMenuBar = _data.dataMenuBar;
        if (dataMenuBar.useTopBarMenu)//init and active top bar menu
        {
            topBarMenu.Init();
            topBarMenu.InitUI(_data);
        }
        if (dataMenuBar.useBottomMenu)//init and active bottom bar menu
        {
            bottomBarMenu.Init();
            bottomBarMenu.InitUI(_data);
        }
        if (dataMenuBar.useBackPage)//init and active back page
        {
            backPage.Init();
            backPage.InitUI(_data.namePage, _data.scriptObj.BackPageMenu);
        }
    }
    public void CloseUseBar()
    {
        if (dataMenuBar.useTopBarMenu)//close top bar menu
        {
            topBarMenu.ClosePage(OrderPages.EPage.None, OrderPages.EScene.None, 0.4f, false);
        }
        if (dataMenuBar.useBottomMenu)//close bottom bar menu
        {
            bottomBarMenu.ClosePage(OrderPages.EPage.None, OrderPages.EScene.None, 0.4f, false);
        }
        if (dataMenuBar.useBackPage)//close back page
        {
            backPage.ClosePage(OrderPages.EPage.None, OrderPages.EScene.None, 0.4f, false);
        }
    }
    #endregion

    [System.Serializable]
    public class DataMenuBar
    {
        public bool useTopBarMenu;
        public bool useBottomMenu;
        public bool useBackPage;
        /// <summary>
        /// All flags start false, so a freshly built DataMenuBar shows no bars.
        /// </summary>
        public DataMenuBar()
        {
            this.useTopBarMenu = false;
            this.useBottomMenu = false;
            this.useBackPage = false;
        }
    }

}
