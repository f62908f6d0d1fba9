/*
 * Keeps the current scene and page in a lazily created singleton and navigates through the loaded
 * scene's OrderPages component. Goto first tries to open the page in the current OrderPages. If
 * that fails, it loads the Loading scene for a new scene target. BackPage follows a per-page
 * record of which page and scene to return to. A scene change sets orderPages to null, so Init
 * must run after each load before any page call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControlPages
{
    #region var
    /// <summary>
    /// Null from the start of a scene change until Init finds the new scene's OrderPages.
    /// </summary>
    OrderPages orderPages;
    OrderPages.EScene sceneSelect = OrderPages.EScene.None;
    OrderPages.EPage pageSelect = OrderPages.EPage.None;
    /// <summary>
    /// Maps each visited page to the page and scene that BackPage returns to.
    /// </summary>
    Dictionary<OrderPages.EPage, DataPageBack> dicPageBack = new Dictionary<OrderPages.EPage, DataPageBack>();

    protected static ControlPages instance;

    protected OrderPages.EScene GetScene { get { return sceneSelect; } }

    protected static ControlPages GetInstance {
        get {
            if (instance == null)
            {
                instance = new ControlPages();
            }
            return instance;
        }
    }
    #endregion

    public static void CallPopup(OrderPages.EPage _page = OrderPages.EPage.None, System.Action<bool> _callback = null, bool _isAlpha = false)
    {
        GetInstance.CheckPopup(_page, _callback, _isAlpha);
    }

    protected bool CheckPopup(OrderPages.EPage _page = OrderPages.EPage.None, System.Action<bool> _callback = null, bool _isAlpha = false)
    {
        bool isFine = false;

        // CheckPage decides whether the page belongs to this scene's OrderPages before the popup
        // is opened.
        if (orderPages.CheckPage (_page)) {
            orderPages.OpenPopup (_page, _callback, _isAlpha);
            isFine = true;
        }

        return isFine;
    }

    public static void Goto (OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, bool _isUpdateBack = false)
    {
        // The scene changes only when CheckPages returns false: either the page is already
        // current, or it is not in this scene's OrderPages.
        if (!GetInstance.CheckPages (_page, _isUpdateBack))
        {
            GetInstance.CheckScenes (_scene);
        }
    }

    public static OrderPages.EScene GetSceneSelect ()
    {
        return GetInstance.GetScene;
    }

    public static void BackPage ()
    {
        if (!GetInstance.CheckBackPages ()) {
            GetInstance.CheckBackScenes ();
        }
    }

    public static void Init ()
    {
        GetInstance._Init ();
    }

    protected bool CheckBackPages ()
    {
        bool isFine = false;

        // The current page may have no back record yet, so the default taken from OrderPages'
        // pageBack and sceneBack fills it in.
        if (!dicPageBack.ContainsKey(pageSelect))
        {
            AddBackPageDefault ();
        }

        // If the back page exists in this scene, it opens in place and true is returned; otherwise
        // CheckBackScenes handles it.
        if (orderPages.CheckPage (dicPageBack[pageSelect].pageBack))
        {
            pageSelect = dicPageBack[pageSelect].pageBack;
            orderPages.OpenPage (pageSelect);

            isFine = true;
        }

        return isFine;
    }

    protected void CheckBackScenes ()
    {
        OrderPages.EPage pageTemp = pageSelect;

        // pageSelect moves to the back page before the load, so after the new scene's Init this
        // page is kept instead of pageStart.
        pageSelect = dicPageBack[pageTemp].pageBack;
        if (sceneSelect != dicPageBack[pageTemp].sceneBack)
        {
            sceneSelect = dicPageBack[pageTemp].sceneBack;
            orderPages = null;
            // Loads Loading in single mode here, whereas CheckScenes loads it additively.
            SceneManager.LoadSceneAsync ("Loading");
        }
    }

    protected bool CheckPages (OrderPages.EPage _page, bool _isUpdateBack)
    {
        bool isFine = false;
        // A Goto to the current page does nothing here and returns false.
        if (_page != pageSelect)
        {
            // The back record is stored before _page is rewritten, and AddBackPage skips None, so
            // a None request records nothing.
            AddBackPage (_page, pageSelect, sceneSelect, _isUpdateBack);
            if (_page == OrderPages.EPage.None)
            {
                _page = pageSelect;
            }

            if (orderPages.CheckPage (_page)) {
                orderPages.OpenPage (_page);
                isFine = true;
            }

            // pageSelect is updated even when the page is not in this scene, so after the scene
            // load that follows it stays the page to show.
            pageSelect = _page;
        }

        return isFine;
    }

    protected void CheckScenes (OrderPages.EScene _scene = OrderPages.EScene.None)
    {
        // Nothing loads when the target scene is None or already current.
        if (_scene != sceneSelect && _scene != OrderPages.EScene.None) {
            sceneSelect = _scene;
            orderPages = null;

            SceneManager.LoadSceneAsync ("Loading", LoadSceneMode.Additive);
        }
    }

    private void AddBackPage (OrderPages.EPage _pageNow, OrderPages.EPage _pageBack, OrderPages.EScene _sceneBack,bool _isUpdateBack)
    {
        // The first visit stores where the page was reached from; later visits keep that origin
        // unless _isUpdateBack is true.
        if (!dicPageBack.ContainsKey(_pageNow))
        {
            if (_pageNow != OrderPages.EPage.None)
            {
                dicPageBack.Add (_pageNow, new DataPageBack { pageBack = _pageBack, sceneBack = _sceneBack });
            }
        } else
        if (_isUpdateBack) {
            dicPageBack [_pageNow].pageBack = _pageBack;
            dicPageBack [_pageNow].sceneBack = _sceneBack;
        }
    }

    protected void _Init ()
    {
        // Does its work once per scene, after a scene change has cleared orderPages.
        if (orderPages == null)
        {
            orderPages = UnityEngine.Object.FindObjectOfType<OrderPages>();
            sceneSelect = orderPages.scene;
            // pageStart is used only when no page is pending, so a page chosen by Goto or BackPage
            // before the load survives it.
            if (pageSelect == OrderPages.EPage.None)
            {
                pageSelect = orderPages.pageStart;
                if (!dicPageBack.ContainsKey(pageSelect))
                {
                    AddBackPageDefault ();
                }   
            }
        }
    }

    protected void AddBackPageDefault ()
    {
        dicPageBack.Add (pageSelect, new DataPageBack { pageBack = orderPages.pageBack, sceneBack = orderPages.sceneBack });
    }

    /// <summary>
    /// One back record: the page and scene to return to.
    /// </summary>
    public class DataPageBack {

        public OrderPages.EScene sceneBack;
        public OrderPages.EPage pageBack;
    }
}
