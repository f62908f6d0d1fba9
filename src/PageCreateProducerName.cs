/*
 * Asks for a producer name, checks it with the server and, once it is accepted, moves on to the
 * member selection page. The page opens only after a language popup is confirmed, and the name
 * field is prefilled from the username kept in client data.
 */
using UnityEngine;

/// <summary>
/// Create ProducerName Name
/// </summary>
public class PageCreateProducerName : PageBase
{
    // =======================================================================
    // ================================ Public ===============================
    // =======================================================================

    // ================================ Data ================================

    // ================================ UI ================================
    private UICreateProducerName uiPageCreateProducerName;

    /// <summary>UI main</summary>
    public UICreateProducerName.Data dataUi;

    /// <summary>user name</summary>
    private string userName;

    // ==========================================================
    // ========================== Unity ==========================
    // ==========================================================
    public override void Init()
    {
        base.Init();

        uiPageCreateProducerName = uiBase.GetComponent<UICreateProducerName>();

        dataUi = new UICreateProducerName.Data();

        // An empty string is the fallback when no username is stored, so the field starts blank.
        userName = Bank.ClientData.GetData<string>("username", "", true);

        dataUi.nameDefault = userName;

        // The back button is shown only when the page was opened as a popup.
        uiPageCreateProducerName.SetEnableBackButton(this.isPopup);
        uiPageCreateProducerName.Init(dataUi);

        OpenPage();
    }

    // ==========================================================
    // ========================= Sytem ==========================
    // ==========================================================
    public override void OpenPage()
    {
        // OpenPage is replaced so the language popup comes first; the page itself opens only from
        // HandleClosePopupLanguage.
        CallPopupPage(OrderPages.EPage.PopupLanguage, HandleClosePopupLanguage, false);
    }
    protected void HandleClosePopupLanguage(bool _isConfirm)
    {
        if (_isConfirm)
        {
            // Declining the language popup leaves this page unopened.
            base.OpenPage();
        }
    }

    #region Fail
    /// <summary>
    /// Each message is picked for the current language through Get when it is shown.
    /// </summary>
    private DataStruct.DataLanguage strPass = new DataStruct.DataLanguage()
    {
        en = "can use this player's name",
        th = "สามารถใช้ชื่อผู้เล่นนี้",
    };

    private DataStruct.DataLanguage strNotPass = new DataStruct.DataLanguage()
    {
        en = "already has this player name",
        th = "มีชื่อผู้เล่นนี้แล้ว",
    };
    #endregion
    // ==========================================================
    // ========================= OnClick =========================
    // ==========================================================
    public void HandleOnClickOK(string _name)
    {
        // An empty name is rejected with a log only, before any sound, loading view or request.
        if (_name == "")
        {
            Debug.Log("NoName");
            return;
        }

        // sound
        SoundControlScript.PlaySound("pressbtn");
        AssetLoading.LoadingDefault("Checking name player...");

        DataAPI.DataActionEditNameProducer _nameEdit = new DataAPI.DataActionEditNameProducer();
        _nameEdit.strNameEdit = _name;

        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionEditNameProducer>
        ("test_players/API_Action_Edit_Name_Producer", "p1", _nameEdit, HandleEditName, HandleFail<DataAPI.DataActionEditNameProducer>);

    }
    public void HandleEditName(bool _isComplete)
    {
        // Loading closes on both outcomes; a taken name only shows a warning and keeps the page
        // open for another try.
        AssetLoading.CloseLoading();

        if (_isComplete)
        {
            uiPageCreateProducerName.SetWarning(true, strPass.Get);
            // An accepted name closes the popup as confirmed and goes to PageSelectStartMember.
            HandleClosePopup(true);
        }
        else
        {
            uiPageCreateProducerName.SetWarning(false, strNotPass.Get);
        }
    }

    private void HandleClosePopup(bool _isConfirm)
    {
        ClosePopup(_isConfirm, 0.4f);
        ClosePage(OrderPages.EPage.PageSelectStartMember);
    }
    public void HandleBack()
    {
        // Back closes without confirming and does not go to another page.
        ClosePopup(false, 0.4f);
    }
    private void HandleFail(string _error)
    {
        Debug.Log("Error : " + _error);
    }
}
