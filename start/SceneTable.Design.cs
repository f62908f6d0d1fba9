/*
 * Builds the Design scene's lobby setup. It creates one lobby background object and registers four
 * pages: the setup page, a member picker, a background picker and a purchase confirmation. Each
 * page's callback connects its view's events to the page script's handlers and gives the view its
 * prefabs and fixed-size slot arrays. BackgroundSlot builds the tile that the background picker
 * uses, with separate click paths for unlocked and locked tiles.
 */
using UnityEngine;
using UnityEngine.UI;
using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildDesign()
    {
        Common(EScene.Design, EPage.PageSetupLobby);
        Menu();
        // Back from this scene's first page leads to the lobby page, in the Main scene.
        orderPages.pageBack = EPage.PageLobby;
        orderPages.sceneBack = EScene.Main;
        // The setup page receives this background in its callback, so the page can reach the same
        // object.
        BackgroundLobby background = Add<BackgroundLobby>("BackgroundLobby");
        Page<PageSetUpLobby, UIPageSetUpLobby>(EPage.PageSetupLobby, (p, ui) =>
        {
            p.backgroundLobby = background;
            ui.OnClickMode.AddListener(p.HandleClickMode);
            ui.OnClickItemBox.AddListener(p.HandleClickItemBox);
            ui.onClickAlphaCharacter.AddListener(p.HandleClickCharacter);
            ui.onClickAlphaBackGround.AddListener(p.HandleClickMap);
            ui.spBgs = new Sprite[1];
            // Three pink and three white tab entries, one of each per tab.
            ui.listTabPink = Items<GameObject>(3);
            ui.listTabWhite = Items<GameObject>(3);
            ui.ItemBox = Engine.Prefab<ItemBoxSetUpLobby>("ItemBox");
            // The Button is added to the prefab itself, so a tap on an item box calls that box's
            // own HandleOnClick.
            ui.ItemBox.gameObject.AddComponent<Button>().onClick.AddListener(ui.ItemBox.HandleOnClick);
        }, false, false, true);
        Page<PopupLobbySelectMember, UIPopupLobbySelectMember>(EPage.PopupLobbySelectMember, (p, ui) =>
        {
            ui.OnClickMemberSlot.AddListener(p.HandleSelectMember);
            ui.OnClickInfo.AddListener(p.HandleInfo);
            ui.OnClickBackBtn.AddListener(p.HandleBack);
            // Counts of voices, emotions and victory poses, each icon with its two sprites.
            ui.memberSlot = Engine.Prefab<MemberSlot>("MemberSlot");
            // The slot's tap goes to its own _HandleOnClick. The arrays below fix the sizes: three
            // texts, four icons and two sprites for each kind.
            ui.memberSlot.gameObject.AddComponent<Button>().onClick.AddListener(ui.memberSlot._HandleOnClick);
            ui.memberSlot.txtAssets = new Text[3];
            ui.memberSlot.iconAssets = new RawImage[4];
            ui.memberSlot.spVoices = new Sprite[2];
            ui.memberSlot.spMotions = new Sprite[2];
            ui.memberSlot.spVictorys = new Sprite[2];
            ui.memberSlot.spGreetings = new Sprite[2];
        });
        Page<PopupSelectBackgroundLobby, UIPopupSelectBackGround>(EPage.PopupSelectBackgroundLobby, (p, ui) =>
        {
            ui.OnClickBackGroundItemSlotUnlock.AddListener(p.HandleSelectBackground);
            ui.OnClickBackGroundItemSlotLock.AddListener(p.HandleBuyBackground);
            ui.onClickBackBtn.AddListener(p.HandleBack);
            // The picker's tile comes from BackgroundSlot, which wires both the unlocked tap and
            // the lock tap.
            ui.backgroundSlot = BackgroundSlot();
        });
        Page<PopupConfirmPurchase, UIPopupConfirmPurchase>(EPage.PopupConfirmPurchase, (p, ui) =>
        {
            ui.onClickConfirm.AddListener(p.HandleConfirm);
            ui.onClickCancel.AddListener(p.HandleCancel);
            // The back button uses the same handler as Cancel, so leaving the popup counts as
            // cancelling the purchase.
            ui.onClickBackBtn.AddListener(p.HandleCancel);
        });
    }

    /// <summary>A background or stage tile: its tap selects it, its lock picture's asks to buy it.</summary>
    static BackGroundSlot BackgroundSlot()
    {
        BackGroundSlot slot = Engine.Prefab<BackGroundSlot>("BackGroundSlot");
        slot.gameObject.AddComponent<Button>().onClick.AddListener(slot._HandleOnClickUnlock);
        // The lock button is a child of the slot, so a tap on the lock reaches _HandleOnClickLock
        // rather than the slot's own button.
        Button locked = Add<Button>("lockImg", slot.transform);
        locked.onClick.AddListener(slot._HandleOnClickLock);
        // lockImg holds the lock button's object, which lets the slot show or hide the lock as one
        // object.
        slot.lockImg = locked.gameObject;
        return slot;
    }
}
