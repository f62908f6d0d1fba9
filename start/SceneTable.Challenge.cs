/*
 * Registers SelectDance's challenge pages. The event page's sub-panels are built as children of
 * its UI. Their events go to the UI's Handle methods, and the UI's own events go on to the page.
 * Row prefabs and sprite slots are prepared for the ranking and reward pages.
 */
using UnityEngine;
using EPage = OrderPages.EPage;

public static partial class SceneTable
{
    /// <summary>SelectDance's challenge pages: the challenge list, its ranking and its reward table.</summary>
    static void PagesSelectDance_Challenge()
    {
        Page<PageSelectChallenge, UIPageEvent>(EPage.PageSelectChallenge, (p, ui) =>
        {
            ui.OnSelectSpeed.AddListener(p.OnSelectSpeed);
            ui.OnSelectMusic.AddListener(p.OnSelectMusic);
            ui.OnSelectAlbum.AddListener(p.OnSelectAlbum);
            ui.OnClickPlusEnergy.AddListener(p.OnClickPlusEnergy);
            ui.OnClickRanking.AddListener(p.OnClickRanking);
            ui.OnClickReward.AddListener(p.OnClickReward);
            ui.OnClickGetRewards.AddListener(p.HandleOnClickGetRewards);
            // The sub-panels are wired to ui rather than to p, so every panel event passes through
            // UIPageEvent before it reaches the page.
            ui.uiSelectAlbum = Add<UI_SelectAlbum>("UI_SelectAlbum", ui.transform);
            ui.uiSelectAlbum.OnSelectAlbum.AddListener(ui.HandleSelectAlbum);
            ui.uiEventDetail = Add<UIEventDetail>("UIEventDetail", ui.transform);
            // The detail, song and speed panels each get an Animator; the album panel does not.
            ui.uiEventDetail.gameObject.AddComponent<Animator>();
            ui.uiEventDetail.OnClickRanking.AddListener(ui.HandleSelectRanking);
            ui.uiEventDetail.OnClickReward.AddListener(ui.HandleClickReward);
            ui.uiSelectMusic = Add<UISelectSongEvent>("UISelectSongEvent", ui.transform);
            ui.uiSelectMusic.gameObject.AddComponent<Animator>();
            // The get-rewards button has two sprite slots.
            ui.uiSelectMusic.spBtnGetRewards = new Sprite[2];
            ui.uiSelectMusic.OnClick.AddListener(ui.HandleSelectSong);
            ui.uiSelectMusic.OnClickBtnGetRewards.AddListener(ui.HandleClickGetRewards);
            ui.uiSelectSpeed = Add<UI_SelectSpeed>("UI_SelectSpeed", ui.transform);
            ui.uiSelectSpeed.gameObject.AddComponent<Animator>();
            ui.uiSelectSpeed.OnSliderSpeed.AddListener(ui.HandleSpeed);
            ui.uiSelectSpeed.OnClickPlus.AddListener(ui.HandleClickPlus);
        }, true, false, true);
        Page<PageRanking, UI_PageRanking>(EPage.PageRanking, (p, ui) =>
        {
            ui.OnButtonBackClick.AddListener(p.BackPageMenu);
            // The sprite arrays are set on the prefab object itself, not on any instance.
            ui.prefabBoxRanking = Engine.Prefab<BoxRanking>("BoxRanking");
            ui.prefabBoxRanking.frameRating = Items<Sprite>(6);
            ui.prefabBoxRanking.colorRank = Items<Sprite>(4);
        }, true, false, true);
        Page<PageRewardChallenge, UIPageRewardChallenge>(EPage.PageRewardChallenge, (p, ui) =>
        {
            ui.prefabBoxRank = Engine.Prefab<BoxRank>("BoxRank");
            ui.prefabBoxRank.rank = Items<Sprite>(4);
            // boxRankClear is a separate BoxRank under the UI, given its own four-sprite array
            // just as the prefab is.
            ui.boxRankClear = Add<BoxRank>("boxRankClear", ui.transform);
            ui.boxRankClear.rank = Items<Sprite>(4);
        }, true, false, true);
    }
}
