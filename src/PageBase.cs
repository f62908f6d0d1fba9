/*
 * Base class for pages and popups. It holds the shared lifecycle of loading, opening, closing and
 * navigating, plus the retry dialog for failed requests. Init hides the UI and shows loading; a
 * subclass calls OpenPage when its data is ready, which locks touch, plays the open animation and
 * unlocks touch after timeSwitchUI seconds. ClosePage and ClosePopup both cancel pending requests
 * and play the close animation. After the same delay, ClosePage navigates and ClosePopup reports
 * to actionClosePopup. A failed API or asset call shows a warning that either retries the call or
 * logs out and goes to the login page.
 */
using System;
using UnityEngine;

public class PageBase : MonoBehaviour
{
    #region ::::: INIT VALUE :::::

    // สำหรับควบคุม AnimateUI
    public UIBase uiBase;
    public Action actionClosePage;
    /// <summary>
    /// Called with the confirm flag when a popup finishes closing.
    /// </summary>
    public Action<bool> actionClosePopup;

    // สำหรับ Popup
    private bool isConfirmPopup;
    
    // สำหรับระบบเปลี่ยนหน้า
    [NonSerialized]
    public OrderPages.EPage pageOrder;
    private OrderPages.EPage goPage;
    private OrderPages.EScene goScene;
    /// <summary>
    /// Delay in seconds after an open or close animation before touch unlocks. A value passed to
    /// ClosePage or ClosePopup stays in place for later transitions, because passing the default
    /// 0.4 does not reset it.
    /// </summary>
    private float timeSwitchUI = 0.4f;

    // For Top Bar Menu ใช้ประกอบ Top Bar
    [NonSerialized]
    public TopBarMenu topBarMenu;
    
    // สำหรับย้อนกับหน้า
    protected bool isBackPage = false;
    private bool isUpdateBack = false;

    // สำหรับการ OpenPage ใช้ใน Unity
    public bool isPopup = false;

    // เก็บ Contant Value
    protected DataStruct.DataConstantValue constantValue;

    // Loading
    protected DataStruct.DataLanguage langLoading = new DataStruct.DataLanguage()
    {
        en = "Loading Data...",
        th = "กำลังโหลดข้อมูล...",
    };

    #endregion

    #region ::::: BASE PAGE FOR CONTROL PAGE :::::

    // Funtion เรียกหน้า AssetInit
    public virtual void Init()
    {
        isBackPage = false;

        // Hide UI PageInit
        SetActiveUI(false);
        AssetLoading.LoadingDefault(langLoading.Get);   // จะจบการทำงานเมื่อ AssetInit สร้างเสร็จ

        // Load Contant Value
        LoadContantValue();
    }

    // Load Constant Value
    protected void LoadContantValue()
    {
        Bank.ConnectAPI.RequestAPI<DataAPI.DataConstantValue>("test_constant_values/API_Data_ConstantValue",
                                                HandleConstantValue,
                                                HandleFail<DataAPI.DataConstantValue>);
    }

    /// <summary>
    /// Only stores the constants; a subclass overrides this to react to them.
    /// </summary>
    protected virtual void HandleConstantValue(DataAPI.DataConstantValue _data)
    {
        constantValue = _data.data;
    }

    // Funtion เปิดหน้า AssetPage
    public virtual void OpenPage()
    {
        // Returns when the UI is already active, so a second call, for example after a rebuild,
        // does nothing.
        if (uiBase.gameObject.activeSelf)
        {
            return;
        }

        AssetLoading.CloseLoading();
        AssetLoading.LockTouchScreen(true);
        SetActiveUI(true);
        uiBase.OpenUI(OpenUIFinish);
    }

    /// <summary>
    /// Invoke finds OpenFinish by its name string, so renaming that method breaks the open sequence
    /// without a compile error.
    /// </summary>
    protected void OpenUIFinish()
    {
        // รอบจบเวลาเปิด UI
        Invoke("OpenFinish", timeSwitchUI);
    }

    protected virtual void OpenFinish()
    {
        AssetLoading.LockTouchScreen(false);
        CheckTutorial();
    }

    protected virtual void CheckTutorial()
    {
        // FinishTutorial is an empty hook for subclasses.
        TutorialScript.CheckTutorial(this, FinishTutorial);
    }

    protected virtual void FinishTutorial()
    {
    }

    // ปิดปิดหน้า AssetPage
    public void SetActiveUI(bool _active)
    {
        uiBase.gameObject.SetActive(_active);
    }

    // ควบคุม UI หน้าจอ ใน MonoBehavior
    public virtual void BackPageMenu()
    {
        // Marks the close as a back navigation, so GoPage calls BackPage when no target page is
        // given.
        isBackPage = true;
        ClosePage();
    }

    protected void RefreshTopBarMenu(Action _callback = null)
    {
        if(topBarMenu != null)
        {
            topBarMenu.RefreshAPI(_callback);
        }
    }

    public virtual void CallPopupPage(OrderPages.EPage _page, Action<bool> _actionClosePopup = null, bool _isAlpha = false)
    {
        ControlPages.CallPopup(_page, _actionClosePopup, _isAlpha);
    }

    public virtual void ClosePopup(bool _confirm = false, float _timeSwitchUI = 0.4f)
    {
        // Only popup pages can close this way; any other page returns with nothing done.
        if(isPopup == false)
        {
            return;
        }

        isConfirmPopup = _confirm;

        AssetLoading.LockTouchScreen(true);

        // Example: 0 makes the close finish without delay, and 1.0 waits one second; the default
        // 0.4 leaves the current value unchanged.
        if (_timeSwitchUI >= 0 && _timeSwitchUI != 0.4f)
        {
            timeSwitchUI = _timeSwitchUI;
        }

        CancelData();

        // The parameterless ClosePopup overload below is passed as the close-animation callback.
        uiBase.CloseUI(ClosePopup);
    }

    private void ClosePopup()
    {
        if (timeSwitchUI > 0)
        {
            // รอบจบเวลาปิด UI
            Invoke("ClosePopupFinish", timeSwitchUI);
        }
        else
        {
            ClosePopupFinish();
        }
    }

    protected virtual void ClosePopupFinish()
    {
        SetActiveUI(false);
        AssetLoading.LockTouchScreen(false);
        if (actionClosePopup != null)
        {
            actionClosePopup(isConfirmPopup);
        }
    }

    // Default OrderPage เท่ากับ None คือ ย้อนกลับหน้าเดิม
    public virtual void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4f, bool _isUpdateBack = false)
    {
        // A popup returns here and has to close through ClosePopup instead.
        if(isPopup == true)
        {
            return;
        }

        AssetLoading.LockTouchScreen(true);

        goPage = _page;
        goScene = _scene;
        isUpdateBack = _isUpdateBack;

        if(_timeSwitchUI >= 0 && _timeSwitchUI != 0.4f)
        {
            timeSwitchUI = _timeSwitchUI;
        }

        // Pending API, texture and asset bundle requests are cancelled before the close animation
        // starts.
        CancelData();

        if (actionClosePage != null)
        {
            actionClosePage();
        }
        uiBase.CloseUI(CloseUIFinish);
    }

    protected void CloseUIFinish()
    {
        if (timeSwitchUI > 0)
        {
            // รอบจบเวลาปิด UI
            Invoke("CloseFinish", timeSwitchUI);
        }
        else
        {
            CloseFinish();
        }
    }

    protected virtual void CloseFinish()
    {
        GoPage();
    }

    private void GoPage()
    {
        SetActiveUI(false);

        AssetLoading.LockTouchScreen(false);

        // With no target page, the page navigates back only if BackPageMenu started the close;
        // otherwise it only hides.
        if (goPage != OrderPages.EPage.None)
        {
            ControlPages.Goto(goPage, goScene, isUpdateBack);
        }
        else
        {
            if (isBackPage)
            {
                ControlPages.BackPage();
            }
        }
    }

    // Cancel Connect ทั้งหมด
    protected virtual void CancelData()
    {
        // Cancel API Request ทั้งหมด
        Bank.ConnectAPI.CancelApiRequest();

        // Cancel Assets Request ทั้งหมด
        Bank.ConnectTexture2D.CancelAssetRequest();
        Bank.ConnectAssetBundles.CancelAssetRequest();
    }

    // Control API
    protected virtual void HandleFail<T>(string _strError, string _path, T _dataReceive)
    {
        WarningMessage.CallMessage<T>("Connection fail\n" + _strError, HandleCloseFail<T>, _path);
    }

    // Control AssetBundle
    protected virtual void HandleAssetFail<T>(string _strError, Bank.ConnectAssetBundles.DataAssetBundle _dataAsset, T _dataReceive)
    {
        WarningMessage.CallMessage<T>("Connection fail\n" + _strError, HandleCloseAssetFail<T>, _dataAsset);
    }

    // Confirm Reconnect API
    private void HandleCloseFail<T>(T _data, bool _isReconnect, string _path)
    {
        if (_isReconnect)
        {
            // Retrying reissues the request stored for this path and sends any new failure back to
            // HandleFail.
            Bank.ConnectAPI.ReconnectAPI<T>(_path, HandleFail<T>);
        }
        else
        { 
            AssetLoading.CloseLoading();
            LostConnect();
        }
    }

    // Confirm Reconnect Asset
    private void HandleCloseAssetFail<T>(T _data, bool _isReconnect, Bank.ConnectAssetBundles.DataAssetBundle _dataAsset)
    {
        if (_isReconnect)
        {
            Bank.ConnectAssetBundles.ReconnectAsset<T>(_dataAsset, HandleAssetFail<T>);
        }
        else
        { 
            AssetLoading.CloseLoading();
            LostConnect();
        }
    }

    protected virtual void LostConnect()
    {
        CancelData();

        // On the login page itself, a lost connection only cancels requests.
        if (pageOrder != OrderPages.EPage.PageLogin)
        {
            Logout();
            GotoPageLogin();
        }
    }

    protected virtual void GotoPageLogin()
    {
        goPage = OrderPages.EPage.PageLogin;
        goScene = OrderPages.EScene.Login;
        isUpdateBack = false;

        GoPage();
    }

    protected void Logout()
    {
        // Signs out of the SDK that matches the stored user type, treating an empty type like
        // "facebook". It then clears the stored token and all client data.
        DataStruct.DataLogin dataLogin = Bank.ClientData.GetData<DataStruct.DataLogin>("dataLogin", new DataStruct.DataLogin(), true);

        // Check SDKLogin
        if (dataLogin.userType == "facebook" || string.IsNullOrEmpty(dataLogin.userType))
        {
            // Face book
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                Facebook.Unity.FB.LogOut();
            }
        }

        if (dataLogin.userType == "google")
        {
            // Google
            if (LCGoogleLoginBridge.IsLoggedIn())
            {
                LCGoogleLoginBridge.LogoutUser();
            }
        }

        PlayerPrefs.SetString("tokenId", "");
        Bank.ClientData.ClearData();
    }

    #endregion
}
