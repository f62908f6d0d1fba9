/*
 * Registers the dance-selection scene: its common setup with PageDance, the menu, the song page,
 * the team page and the coupon popup, then popups built by shared builders. On the song page, the
 * album, music and speed widgets are children of the UI whose events go to UI handlers, while the
 * UI's own events go to PageDance. The music row prefab gets its score, combo, clear, star and
 * drop lists before it is handed to the music widget. The team page fills a team box with five
 * cards.
 */
using UnityEngine;
using UnityEngine.UI;
using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildSelectDance()
    {
        Common(EScene.SelectDance, EPage.PageDance);
        Menu();
        Page<PageDance, UIPageDance>(EPage.PageDance, (p, ui) =>
        {
            ui.OnSelectAlbum.AddListener(p.HandleSelectAlbum);
            ui.OnSelectLevel.AddListener(p.SetSelectLevel);
            ui.OnSelectMusic.AddListener(p.SetSelectMusic);
            ui.OnClickAchievement.AddListener(p.OnClickAchievement);
            ui.OnClickRanking.AddListener(p.OnClickRanking);
            ui.OnSelectSpeed.AddListener(p.OnSelectSpeed);
            ui.OnClickLiveLock.AddListener(p.OnClickLiveLock);
            ui.OnClickPlusEnergy.AddListener(p.HandlePlusEnergy);
            ui.uiSelectAlbum = Add<UI_SelectAlbum>("UI_SelectAlbum", ui.transform);
            ui.uiSelectAlbum.OnSelectAlbum.AddListener(ui.HandleSelectAlbum);
            // The album list is given the prefab's GameObject, not its UI_Album component.
            ui.uiSelectAlbum.prefabAlbum = Engine.Prefab<UI_Album>("Album").gameObject;
            UI_SelectMusic music = ui.uiSelectMusic = Add<UI_SelectMusic>("UI_SelectMusic", ui.transform);
            // The music and speed widgets each get an Animator on their own object.
            music.gameObject.AddComponent<Animator>();
            music.OnClickLevel.AddListener(ui.HandleSelectLevel);
            music.OnClick.AddListener(ui.HandleSelectSong);
            music.OnClickAm.AddListener(ui.HandleClickAm);
            music.OnClickRanking.AddListener(ui.HandleClickRanking);
            music.OnClickLive.AddListener(ui.HandleClickLiveLock);
            // The row's lists are filled before its GameObject becomes PrefabMusic. The four star
            // lists take 3 entries each; score, combo and clear take 5; item drops take 3.
            UI_Music row = Engine.Prefab<UI_Music>("Music");
            row.listImageScore = Items<Image>(5);
            row.listImageCombo = Items<Image>(5);
            row.listImageClear = Items<Image>(5);
            row.listStarEasy = Items<Image>(3);
            row.listStarNormal = Items<Image>(3);
            row.listStarHard = Items<Image>(3);
            row.listStarExpert = Items<Image>(3);
            row.listImgItemDrop = Items<ItemPrefab>(3);
            music.PrefabMusic = row.gameObject;
            UI_SelectSpeed speed = ui.uiSelectSpeed = Add<UI_SelectSpeed>("UI_SelectSpeed", ui.transform);
            speed.gameObject.AddComponent<Animator>();
            speed.sliderSpeed = Add<Slider>("sliderSpeed", speed.transform);
            // Slider changes reach the UI in two hops: first the speed widget's HandleSliderSpeed,
            // then the widget's own OnSliderSpeed event, which is the one wired to the UI's
            // HandleSpeed.
            speed.sliderSpeed.onValueChanged.AddListener(speed.HandleSliderSpeed);
            speed.OnSliderSpeed.AddListener(ui.HandleSpeed);
            speed.OnClickPlus.AddListener(ui.HandleClickPlus);
        }, true, false, true);
        Page<PageSelectTeamDance, UIPage_SelectTeamDance>(EPage.PageSelectTeamDance, (p, ui) =>
        {
            ui.OnclickCard.AddListener(p.OnClickCard);
            ui.OnclickBtnGreeting.AddListener(p.HandleOnClickGreeting);
            ui.OnclickBtn3D.AddListener(p.HandleOnClickBtn3D);
            ui.OnclickTeatherBtn.AddListener(p.TheaterBtn);
            ui.OnclickItemBtn.AddListener(p.OnClickItemBtn);
            ui.OnclickLiveBtn.AddListener(p.OnClickLiveBtn);
            ui.OnclickAutoEditBtn.AddListener(p.OnClickAutoEditBtn);
            ui.OnclickLeftTeam.AddListener(p.OnClickLeftTeam);
            ui.OnclickRightTeam.AddListener(p.OnClickRightTeam);
            ui.listSpBtn3D = Items<Sprite>(2);
            ui.listSpBtnGreeting = Items<Sprite>(2);
            ui.listSpLevel = Items<Sprite>(5);
            ui.uiBonusPower = Add<UIBonusPower>("UIBonusPower", ui.transform);
            ui.uiBonusPower.listObj = Items<GameObject>(5);
            ui.uiBoxTeamInit = Add<UIBoxTeam>("UIBoxTeam", ui.transform);
            ui.uiBoxTeamInit.OnclickCard.AddListener(ui.HandleOnclickCard);
            ui.uiBoxTeamInit.OnclickAutoEdit.AddListener(ui.HandleOnclickAutoEditBtn);
            ui.uiBoxTeamInit.OnclickLive.AddListener(ui.HandleOnclickLiveBtn);
            // Listcards is replaced by a new list, so the five cards made below, card0 to card4,
            // are its only entries.
            ui.uiBoxTeamInit.Listcards = new System.Collections.Generic.List<UICardMember>();
            for (int i = 0; i < 5; i++)
                ui.uiBoxTeamInit.Listcards.Add(CardMember(Add<UICardMember>("card" + i, ui.uiBoxTeamInit.transform)));
        }, true, false, true);
        Page<PopupUseCoupon, UIPopupUseItemCoupon>(EPage.PopupUseCoupon, (p, ui) =>
        {
            ui.OnButtonUseClick.AddListener(p.OnClickUseCoupon);
            ui.OnButtonBackClick.AddListener(p.OnClickBack);
            ui.item = Engine.Prefab<ItemBarCouponPrefab>("ItemBarCoupon");
        });
        // The popups of other parts that this scene's pages open.
        EnergyPopups();
        // These are the same popup builders the result scene calls, so both scenes get identical
        // skill-reward, get-item and ranking popups.
        SkillRewardPopup();
        GetItemPopup();
        RankingPopup();
    }
}
