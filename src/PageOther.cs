/*
 * Menu page that refreshes the lobby background when one exists and then opens. Each button plays
 * the press sound and closes this page toward its target page, while logout first asks for
 * confirmation through a message box popup.
 */
using UnityEngine;
using static OrderPages;

public class PageOther : PageBase {
    UIPageOther uiPageOther;
    private BackgroundLobby backgroundLobby;

    public override void Init() {
        base.Init();
        // The lobby background is optional in the scene; without one the page still opens.
        backgroundLobby = FindObjectOfType<BackgroundLobby>();
        if (backgroundLobby != null) {
            backgroundLobby.SetBackgroundLobby();
        }

        uiPageOther = uiBase.GetComponent<UIPageOther>();

        OpenPage();
    }

    public void HandleProfileClick() {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(EPage.PageProfile);
    }

    public void HandleCollectionClick() {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(EPage.PageCollection);
    }

    public void HandleAchievementClick() {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(EPage.PageArchievement);
    }

    public void HandleLoginRewardClick() {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(EPage.PageLoginReward);
    }

    public void HandleCraftItemClick() {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(EPage.PageCraftItem);
    }

    public void HandleClaimCodeClick() {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(EPage.PageClaimCode);
    }

    public void HandleSettingClick() {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(EPage.PageSetting);
    }

    public void HandleLogoutClick() {
        SoundControlScript.PlaySound("pressbtn");

        // The prompt text is placed in client data before the popup is called.
        Bank.ClientData.SetData("strMessage", "Do you want to log out?", true);
        CallPopupPage(EPage.PopupMessageBox, HandleClosePopUp);
    }


    public void HandleCreditClick() {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(EPage.PageCredit);
    }

    /// <summary>
    /// Runs when the popup closes. Only a confirmed answer logs out and moves to the login page in
    /// the login scene; a cancel does nothing here.
    /// </summary>
    void HandleClosePopUp(bool _isConfrim) {
        if (_isConfrim) {
            Logout();
            ClosePage(EPage.PageLogin, EScene.Login);
        }
    }

}
