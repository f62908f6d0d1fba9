/*
 * Registers the ARMember scene's three pages. Each page's UI events are wired to that page's
 * handlers. The child objects the pages read are built under them: the full card, sprite slots,
 * list collections, and the AR camera with its image target and model parent.
 */
using UnityEngine;
using Vuforia;
using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    /// <summary>The member browser (PageManageTeam's detail button opens it), a member's detail
    /// page and the AR view, whose image target places the model when the camera finds it.</summary>
    static void BuildARMember()
    {
        Common(EScene.ARMember, EPage.PageSelectMemberDetail);
        Menu();
        // Going back leaves this scene for PageManageTeam in the ManageTeam scene.
        orderPages.pageBack = EPage.PageManageTeam;
        orderPages.sceneBack = EScene.ManageTeam;
        Page<PageSelectMemberDetail, UIPopUpSelectMember>(EPage.PageSelectMemberDetail, (p, ui) =>
        {
            ui.OnClick.AddListener(p.OnClickMemberCard);
            ui.OnClickSort.AddListener(p.HandleSortCard);
            ui.OnClickBack.AddListener(p.OnClickBack);
            // The member list shares the card picker that the other member and card pages use.
            Picker(ui);
        }, true, true, true);
        Page<PageDetailMember, UiPageDetailMember>(EPage.PageMemberDetail, (p, ui) =>
        {
            ui.OnclickbSound.AddListener(p.OnClickSound);
            ui.OnclickEmotion.AddListener(p.OnClickEmotion);
            ui.OnclickLockMember.AddListener(p.HandleOnClickLock);
            ui.OnclickStatus.AddListener(p.HandleOnStatusCard);
            ui.OnclickDetail.AddListener(p.HandleOnDetailCard);
            ui.Onclick3DMode.AddListener(p.HandleOnClick3DMode);
            ui.OnclickARMode.AddListener(p.HandleOnClickARMode);
            ui.OnclickExtraVoice.AddListener(p.OnClickExtraVioce);
            // One CardFull instance is assigned to both fields, so both refer to the same object
            // under the page's UI.
            ui.cardFull = ui.uI_CardFullInit = Object.Instantiate(CardFull(), ui.transform);
            // Sprite arrays of fixed lengths 6, 6 and 5.
            ui.centerSkill = Items<Sprite>(6);
            ui.passiveSkill = Items<Sprite>(6);
            ui.Enchance = Items<Sprite>(5);
            // Each page that needs one gets its own list collection under its UI, so taps reach
            // only that page's OnClickListItem.
            p.uiListItemCollection = ListCollection(ui.transform, p.OnClickListItem);
        }, true, false, true);
        Page<PageARMember, UIPageARMember>(EPage.PageARMember, (p, ui) =>
        {
            ui.OnclickSize.AddListener(p.HandleOnClickSize);
            ui.OnclickBtnSound.AddListener(p.HandleOnClickBtnVoice);
            ui.OnclickBtnEmotion.AddListener(p.HandleOnClickBtnEmotion);
            p.uiListItemCollection = ListCollection(ui.transform, p.OnClickListItem);
            p.cameraAR = Add<Camera>("ARCamera");
            // The AR camera stands 1 unit up and 2 back from the origin.
            p.cameraAR.transform.position = new Vector3(0, 1, -2);
            // The image target the AR camera tracks; the model stands on it.
            TrackableAREventHandler target = Add<TrackableBehaviour>("ImageTarget").gameObject.AddComponent<TrackableAREventHandler>();
            // The handler keeps a reference back to the AR page it serves.
            target.wrldAR = p;
            p.parentModel = new GameObject("Model");
            // Because worldPositionStays is false, the model parent sits at the image target's
            // local origin and moves with the target.
            p.parentModel.transform.SetParent(target.transform, false);
        }, false, false, true);
        EnergyPopups();
    }

    /// <summary>The voice/emotion list; an item's tap is the list's HandleOnclickCollection.</summary>
    static UIListCollection ListCollection(Transform _parent, UnityEngine.Events.UnityAction<string> _onClick)
    {
        // The tapped item's string is passed to the listener, and the list is returned so the
        // caller can store it on the page.
        UIListCollection list = Add<UIListCollection>("UIListCollection", _parent);
        list.OnclickCollection.AddListener(_onClick);
        return list;
    }
}
