/*
 * Adds the Main scene's lobby menus onto the lobby page, which is already registered. It finds
 * that page's view and attaches the promotion carousel. It then registers the Other menu, with one
 * handler for each of its nine buttons, the profile page, the producer-name popup and the settings
 * page, whose sliders feed the view's handlers. It also registers the credit page and the shared
 * energy and received-item popups.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EPage = OrderPages.EPage;

public static partial class SceneTable
{
    /// <summary>Main's lobby menus: the lobby's promotion carousel, the Other menu and its pages,
    /// the name popup, the energy popups and the received-items popup.</summary>
    static void PagesMain_Lobby()
    {
        // First throws if no PageLobby entry is registered, and the cast throws if its view is not
        // a UIPageLobby. The Main lobby page must therefore be registered before this runs.
        UIPageLobby lobby = (UIPageLobby)orderPages.listPage.First(p => p.page == EPage.PageLobby).scriptObj.uiBase;
        // The carousel sits on the object the view hides while there are no promotions.
        lobby.snap = Add<UILobbySnap>("SnapObject", lobby.transform);
        // SnapObject and snap point to the same object, the carousel added just above.
        lobby.SnapObject = lobby.snap.gameObject;
        lobby.snap.pageLobby = lobby;
        lobby.snap.lobbyPromotion = Engine.Prefab<UIPageLobbyPromotion>("LobbyPromotion");
        // The carousel has two sprites for its page indicator.
        lobby.snap.Showpink = new Sprite[2];

        Page<PageOther, UIPageOther>(EPage.PageOther, (p, ui) =>
        {
            ui.OnButtonProfileClick.AddListener(p.HandleProfileClick);
            ui.OnButtonCollectionClick.AddListener(p.HandleCollectionClick);
            ui.OnButtonAchievementClick.AddListener(p.HandleAchievementClick);
            ui.OnButtonLoginRewardClick.AddListener(p.HandleLoginRewardClick);
            ui.OnButtonCraftItemClick.AddListener(p.HandleCraftItemClick);
            ui.OnButtonClaimCodeClick.AddListener(p.HandleClaimCodeClick);
            ui.OnButtonSettingClick.AddListener(p.HandleSettingClick);
            ui.OnButtonLogoutClick.AddListener(p.HandleLogoutClick);
            ui.OnButtonCreditClick.AddListener(p.HandleCreditClick);
        }, true, true);
        Page<PageProfile, UIPageProfile>(EPage.PageProfile, (p, ui) =>
        {
            ui.OnclickEdit.AddListener(p.HandleCallPopupEditName);
            ui.OnclickChangeProfilePicture.AddListener(p.HandleOnClickProfile);
        }, true, false, true);
        Page<PopUpCreateProducerName, UICreateProducerName>(EPage.PopUpCreateProducerName, (p, ui) =>
        {
            ui.OnButtonConfirmClick.AddListener(p.HandleOnClickOK);
            ui.OnButtonBack.AddListener(p.HandleBack);
            ui.nameInput = Add<InputField>("nameInput", ui.transform);
            // The typed text is discarded; each change only calls OnValueChange, which reads the
            // field itself.
            ui.nameInput.onValueChanged.AddListener(text => ui.OnValueChange());
        });
        Page<PageSetting, UIPageSetting>(EPage.PageSetting, (p, ui) =>
        {
            ui.OnClickSoundEffect.AddListener(p.HandleClickSoundEffect);
            ui.OnclickSoundMusic.AddListener(p.HandleClickMusic);
            ui.OnclickVoice.AddListener(p.HandleClickVoice);
            ui.OnClickGraphic.AddListener(p.HandleClickGraphic);
            ui.onClickDefault.AddListener(p.HandleClickdefault);
            ui.onClickApply.AddListener(p.HandleClickApply);
            ui.onClickEng.AddListener(p.HandleClickEng);
            ui.onClickThai.AddListener(p.HandleClickThai);
            ui.onClick30FPS.AddListener(p.HandleClick30FPS);
            ui.onClick60FPS.AddListener(p.HandleOnClick60FPS);
            ui.soundEffect = Add<Slider>("soundEffect", ui.transform);
            // Each volume slider sends its new value to the view's handler. The page handlers
            // above are reached through the view's own events.
            ui.soundEffect.onValueChanged.AddListener(ui.HandleOnClickSoundEffect);
            ui.soundMusic = Add<Slider>("soundMusic", ui.transform);
            ui.soundMusic.onValueChanged.AddListener(ui.HandleOnclickSoundMusic);
            ui.soundVoice = Add<Slider>("soundVoice", ui.transform);
            ui.soundVoice.onValueChanged.AddListener(ui.HandleOnClickVoice);
            // Quality levels 0 (low) to 2 (high).
            ui.sliderGraphic = Add<Slider>("sliderGraphic", ui.transform);
            // minValue stays at its default of 0, so the slider covers 0 to 2.
            ui.sliderGraphic.maxValue = 2;
            ui.sliderGraphic.onValueChanged.AddListener(ui.HandleOnClickGraphic);
        }, false, false, true);
        // No callback, so the credit page gets no wiring here.
        Page<PageCredit, UIPageCredit>(EPage.PageCredit, null, false, false, true);
        // The same shared popups are built by the Gacha and team scenes.
        EnergyPopups();
        GetItemPopup();
    }
}
