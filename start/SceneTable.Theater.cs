/*
 * Adds Design's theater page and its two popups to the Design scene. Register picks this method up
 * by its PagesDesign_ prefix and runs it after the Design builder, so the canvas and OrderPages
 * that Page fills already exist. Each Page call creates a page script with its view, adds it to
 * OrderPages, then wires the view's events to the page's handlers. Item templates are made with
 * Engine.Prefab and given the Button their click handlers are attached to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using EPage = OrderPages.EPage;

/// <summary>
/// Design's theater: PageTheater with its pose tiles and stage video, the dub and stage popups it
/// opens, and the diamond confirm the dub popup asks (the stage popup's PopupConfirmPurchase is the
/// Design builder's).
/// </summary>
public static partial class SceneTable
{
    static void PagesDesign_Theater()
    {
        // The flags give this page the top bar and the back button but no bottom menu.
        Page<PageTheater, UIPageTheater>(EPage.PageTheater, (p, ui) =>
        {
            ui.onClickAlphaDub.AddListener(p.HandleSelectDub);
            ui.onClickAlphaStage.AddListener(p.HandleSelectStage);
            ui.onClickItemBoxVictory.AddListener(p.HandleSelectVictoryPose);
            ui.itemboxTheater = Engine.Prefab<ItemboxTheater>("ItemboxTheater");
            // The template gets its own Button here so that a click on an item reaches the item's
            // handler.
            ui.itemboxTheater.gameObject.AddComponent<Button>().onClick.AddListener(ui.itemboxTheater.HandleOnClickItem);
            // The video player and the RawImage sit on one object under the view.
            StreamingVideo video = Add<StreamingVideo>("StreamingVideo", ui.transform);
            video.videoPlayer = video.gameObject.AddComponent<VideoPlayer>();
            video.rawImage = video.gameObject.AddComponent<RawImage>();
        }, true, false, true);
        Page<PopupDubGameplay, UIPopupDubGamePlay>(EPage.PopupSelectDub, (p, ui) =>
        {
            ui.OnClickDubMemberSlotPicture.AddListener(p.HandleSelectDub);
            ui.OnClickDubMemberSlotUnlock.AddListener(p.HandleBuyDub);
            ui.OnClickInfo.AddListener(p.HandleInfo);
            ui.OnClickBackBtn.AddListener(p.HandleBack);
            ui.dubItemDefault = Add<DubItemDefault>("DubItemDefault", ui.transform);
            ui.dubItemDefault.OnSelectItem.AddListener(p.HandleSelectDub);
            ui.dubMemberSlot = Engine.Prefab<DubMemberSlot>("DubMemberSlot");
            // The slot picture and its unlock child each get a Button, and each button calls the
            // slot's own handler, not the popup's.
            ui.dubMemberSlot.gameObject.AddComponent<Button>().onClick.AddListener(ui.dubMemberSlot._HandleOnClickPicture);
            Button unlock = Add<Button>("unlockBtn", ui.dubMemberSlot.transform);
            unlock.onClick.AddListener(ui.dubMemberSlot._HandleOnClickUnlock);
            // The unlock button's object is kept as unlockBtn so the slot can show or hide it.
            ui.dubMemberSlot.unlockBtn = unlock.gameObject;
        });
        Page<PopupSelectStagePlay, UIPopupSelectBackGround>(EPage.PopupSelectStagePlay, (p, ui) =>
        {
            ui.OnClickBackGroundItemSlotUnlock.AddListener(p.HandleSelectBackground);
            ui.OnClickBackGroundItemSlotLock.AddListener(p.HandleBuyStagePlay);
            ui.onClickBackBtn.AddListener(p.HandleBack);
            ui.backgroundSlot = BackgroundSlot();
        });
        // The dub popup's purchase confirm is built here; the stage popup's confirm is built by
        // the Design builder itself.
        ConfirmResourcePopup();
    }
}
