/*
 * Drives the login screen: after the start button is pressed it initializes the Google and
 * Facebook sign-in bridges, and once both have reported in it either logs in again with a token
 * saved in PlayerPrefs or shows the login buttons. Google, Facebook and guest sign-ins all post to
 * the same login API, and every login reply goes through HandleLogin, which saves the token and
 * asks for constant values. The constant-value reply either moves on to PageLoadAsset or shows a
 * maintenance popup whose closing logs out. The tokenId and countInit fields carry state between
 * these asynchronous callbacks.
 */
using UnityEngine;
using Bank;

public class PageLogin : PageBase
{
    private UIPageLogin uiPageLogin;

    /// <summary>
    /// Maintenance headline, shown ahead of the server-supplied detail text when the constant
    /// values report the server as inactive.
    /// </summary>
    private DataStruct.DataLanguage langWarningServer = new DataStruct.DataLanguage() 
    {
        en = "Server Maintenance",
        th = "ปิดปรับปรุงเซิร์ฟเวอร์"
    };

    /// <summary>
    /// Token from the most recent login; it is read back from PlayerPrefs in HandleClickToStart and
    /// overwritten by every login reply.
    /// </summary>
    private string tokenId;

    public DataStruct.DataLogin dataLogin;

    /// <summary>
    /// Counts how many of the two SDK initializations have finished; reset to 0 on each start click
    /// and tested in CheckInit.
    /// </summary>
    private int countInit;

    /// <summary>
    /// Shows the default loading overlay and hands the app version to the UI before OpenPage starts
    /// the opening sequence that ends in OpenFinish.
    /// </summary>
    public override void Init()
    {
        isBackPage = false;
        SetActiveUI(false);
        AssetLoading.LoadingDefault(langLoading.Get);
        uiPageLogin = uiBase.GetComponent<UIPageLogin>();
        uiPageLogin.Init(Application.version);
        OpenPage();

        SoundControlScript.PlaySoundMusic("bgMusic");
    }

    /// <summary>
    /// The start button is enabled only here, after the page has finished opening.
    /// </summary>
    protected override void OpenFinish()
    {
        base.OpenFinish();
        uiPageLogin.SetOpenBtnStart();
    }

    /// <summary>
    /// Shared handler for every login reply: token re-login, Google, Facebook and guest.
    /// </summary>
    private void HandleLogin(DataAPI.DataLogin _dataLogin)
    {
        dataLogin = _dataLogin.data;
        tokenId = dataLogin.idToken;

        // The token is saved before it is checked, so an empty token in the reply replaces the
        // stored one, and the next start click then shows the login buttons instead of trying a
        // token login.
        PlayerPrefs.SetString("tokenId", tokenId);

        // An empty token ends the flow here: the overlay closes and the login buttons come back,
        // and none of the user data below is stored.
        if (string.IsNullOrEmpty(_dataLogin.data.idToken))
        {
            AssetLoading.CloseLoading();
            uiPageLogin.OpenButtonLogin();
            return;
        }

        // Only a reply carrying a token gets this far; its login data goes to ClientData and its
        // user id to MemoryData for later pages.
        ClientData.SetData("dataLogin", dataLogin, true);

        MemoryData.IDUser = dataLogin.userId;

        // On the test server the player's data saved by the daily quest page's SAVE button is
        // read back once the user is known.
        if (PathServer.IsTest)
        {
            GenerateMockupDataStruck.LoadDataPlayer(MemoryData.IDUser);
        }

        AssetLoading.LoadingDefault("Checking server...");

        // LoadContantValue comes from the base class; its reply arrives in HandleConstantValue
        // below.
        LoadContantValue();
    }

    /// <summary>
    /// The base handling runs before constantValue.detailAlertServer is read below. An active
    /// server moves on to PageLoadAsset; otherwise a message box shows the maintenance headline
    /// with the detail text on a second line.
    /// </summary>
    protected override void HandleConstantValue(DataAPI.DataConstantValue _data)
    {
        AssetLoading.CloseLoading();
        base.HandleConstantValue(_data);
        if (_data.data.isActiveServer)
        {
            ClosePage(OrderPages.EPage.PageLoadAsset);
        }
        else
        {
            ClientData.SetData("strMessage", langWarningServer.Get + "\n" + constantValue.detailAlertServer.Get, true);
            ClientData.SetData("indexTypeMessage", 1, true);
            CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopupMessage);
        }
    }

    /// <summary>
    /// Logs out however the popup was closed; _isConfirm is not read.
    /// </summary>
    private void HandleClosePopupMessage(bool _isConfirm)
    {
        Logout();
    }

    /// <summary>
    /// Removes the three named particle effects before the base close completes.
    /// </summary>
    protected override void CloseFinish()
    {
        ManagerParticleScript.DestroyPar("ParLogo");
        ManagerParticleScript.DestroyPar("SmokeLeft");
        ManagerParticleScript.DestroyPar("SmokeRight");
        base.CloseFinish();
    }

    /// <summary>
    /// Each of InitGmail and InitFB (directly or through InitCallback) calls this once, and only
    /// the call that brings countInit to 2 acts. For example, Google takes it 0 to 1 and Facebook 1
    /// to 2, and the login step then runs. With a saved token it re-logs in through
    /// API_Login_Token, whose reply also goes to HandleLogin; with none it just shows the login
    /// buttons.
    /// </summary>
    private void CheckInit()
    {
        countInit++;

        if (countInit >= 2)
        {
            if (!string.IsNullOrEmpty(tokenId))
            {
                AssetLoading.LoadingDefault("Login...");
                DataAPI.DR_LoginToken requestModel = new DataAPI.DR_LoginToken();
                requestModel.idToken = tokenId;
                ConnectAPI.RequestAPIParam<DataAPI.DataLogin, DataAPI.DR_LoginToken>("test_user_informations/API_Login_Token", requestModel, HandleLogin, HandleFail<DataAPI.DataLogin>);
            }
            else
            {
                AssetLoading.CloseLoading();
                uiPageLogin.OpenButtonLogin();
            }
        }
    }

    /// <summary>
    /// The Google bridge is set up synchronously, so this SDK counts itself done immediately
    /// through CheckInit.
    /// </summary>
    void InitGmail()
    {
        LCGoogleLoginBridge.ChangeLoggingLevel(true);
        LCGoogleLoginBridge.InitWithClientID("YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com");
        PrintMessage("Google Login Initialized");

        CheckInit();
    }

    /// <summary>
    /// If the Facebook SDK still needs initializing, CheckInit is deferred to InitCallback; if it
    /// is already initialized, for example on a second start click, CheckInit runs at once.
    /// </summary>
    private void InitFB()
    {
        if (!Facebook.Unity.FB.IsInitialized)
        {
            Facebook.Unity.FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            Facebook.Unity.FB.ActivateApp();
            CheckInit();
        }
    }

    /// <summary>
    /// Callback function when FB SDK has been initialized
    /// </summary>
    private void InitCallback()
    {
        // Only a successful initialization reaches CheckInit; on failure the method only logs, and
        // countInit stays below 2.
        if (Facebook.Unity.FB.IsInitialized)
        {
            // Signal an app activation App Event
            Facebook.Unity.FB.ActivateApp();

            CheckInit();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Callback function when FB SDK has been activated (either by default or from external resource)
    /// </summary>
    /// <param name="isGameShown"></param>
    private void OnHideUnity(bool isGameShown)
    {
        print("Is game shown: " + isGameShown);
    }

    /// <summary>
    /// On success the Google user id becomes idAuthen for API_Login with userType google; on
    /// failure LoginFail shows a message box whose closing logs out.
    /// </summary>
    public void SignInWithGmail()
    {
        LCGoogleLoginBridge.LoginUser(
            (bool loggedIn) =>
            {
                if (loggedIn)
                {
                    AssetLoading.LoadingDefault("Login...");
                    PrintMessage("Google Login Success> " + LCGoogleLoginBridge.GSIUserID());

                    DataAPI.DR_Login requestModel = new DataAPI.DR_Login();
                    requestModel.userType = "google";
                    requestModel.imeiCode = SystemInfo.deviceUniqueIdentifier;
                    requestModel.idAuthen = LCGoogleLoginBridge.GSIUserID();
                    requestModel.platform = Application.platform.ToString();
                    ConnectAPI.RequestAPIParam<DataAPI.DataLogin, DataAPI.DR_Login>("test_user_informations/API_Login", requestModel, HandleLogin, HandleFail<DataAPI.DataLogin>);
                }
                else
                {
                    LoginFail("Google Login Failed");
                    PrintMessage("Google Login Failed");
                }
            }
        );
    }

    /// <summary>
    /// Requests the email read permission; nothing happens if the SDK is not initialized.
    /// </summary>
    public void SignInWithFB()
    {
        if (Facebook.Unity.FB.IsInitialized)
        {
            var permission = new System.Collections.Generic.List<string>() { "email" };
            Facebook.Unity.FB.LogInWithReadPermissions(permission, AuthCallback);
        }
    }

    /// <summary>
    /// When logged in, the current access token's user id is sent to API_Login as idAuthen with
    /// userType facebook, and its granted permissions are logged; otherwise only a log line is
    /// written.
    /// </summary>
    void AuthCallback(Facebook.Unity.ILoginResult result)
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            AssetLoading.LoadingDefault("Login...");
            var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            Debug.Log(aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
            DataAPI.DR_Login requestModel = new DataAPI.DR_Login();
            requestModel.userType = "facebook";
            requestModel.imeiCode = SystemInfo.deviceUniqueIdentifier;
            requestModel.idAuthen = aToken.UserId;
            requestModel.platform = Application.platform.ToString();
            ConnectAPI.RequestAPIParam<DataAPI.DataLogin, DataAPI.DR_Login>("test_user_informations/API_Login", requestModel, HandleLogin, HandleFail<DataAPI.DataLogin>);
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// Stores the name field of a Graph result in ClientData under username.
    /// </summary>
    void GetFacebookName(Facebook.Unity.IGraphResult result)
    {
        string name = result.ResultDictionary["name"].ToString();
        ClientData.SetData("username", name, true);
    }

    /// <summary>
    /// The guest login sends the device's unique identifier both as imeiCode and as idAuthen.
    /// </summary>
    public void SignInWithGuest()
    {
        AssetLoading.LoadingDefault("Login...");
        DataAPI.DR_Login requestModel = new DataAPI.DR_Login();
        requestModel.userType = "guest";
        requestModel.imeiCode = SystemInfo.deviceUniqueIdentifier;
        requestModel.idAuthen = SystemInfo.deviceUniqueIdentifier;
        requestModel.platform = Application.platform.ToString();
        ConnectAPI.RequestAPIParam<DataAPI.DataLogin, DataAPI.DR_Login>("test_user_informations/API_Login", requestModel, HandleLogin, HandleFail<DataAPI.DataLogin>);
    }

    /// <summary>
    /// Shows _str in the message box, using the same close handler as the maintenance message, so
    /// closing it logs out.
    /// </summary>
    private void LoginFail(string _str)
    {
        ClientData.SetData("strMessage", _str, true);
        ClientData.SetData("indexTypeMessage", 1, true);
        CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopupMessage);
    }

    public void HandleOnClickFB()
    {
        SoundControlScript.PlaySound("pressbtn");
        SignInWithFB();
    }

    public void HandleOnClickGooGle()
    {
        SoundControlScript.PlaySound("pressbtn");
        SignInWithGmail();
    }

    public void HandleOnClickGuset()
    {
        SoundControlScript.PlaySound("pressbtn");
        SignInWithGuest();
    }

    /// <summary>
    /// Test mode loads mock game data first. The saved token is read and countInit reset before
    /// both initializations start, so CheckInit counts afresh on every click.
    /// </summary>
    public void HandleClickToStart()
    {
        SoundControlScript.PlaySound("pressbtn");

        if (PathServer.IsTest)
        {
            GenerateMockupDataStruck.LoadDataGame();
        }

        tokenId = PlayerPrefs.GetString("tokenId", "");
        AssetLoading.LoadingDefault("Initail...");
        countInit = 0;
        InitGmail();
        InitFB();
    }

    private void PrintMessage(string message)
    {
        Debug.Log(message);
    }

    public void HandleFail(string error)
    {
        print(error);
    }

    /// <summary>
    /// Also closes the loading overlay after the base handling of a lost connection.
    /// </summary>
    protected override void LostConnect()
    {
        base.LostConnect();
        AssetLoading.CloseLoading();
    }

}
