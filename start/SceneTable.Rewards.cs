/*
 * Registers the main scene's reward pages and their popups: daily quests, gifts, the inbox and its
 * message popup, achievements, login reward, crafting with its select and confirm popups, and code
 * claiming. Each Page call binds the UI's events to the page's handlers. Some pages also create
 * child widgets under the UI and route those widgets' events to UI handlers rather than straight
 * to the page. ItemBox builds the item grid used by both crafting boxes and the select-item popup.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EPage = OrderPages.EPage;

public static partial class SceneTable
{
    /// <summary>Main's reward pages: daily quests, gifts, inbox, achievements, login reward, crafting, codes.</summary>
    static void PagesMain_Rewards()
    {
        Page<PageDailyQuest, UIPageDailyQuest>(EPage.PageDailyQuest, (p, ui) =>
        {
            ui.OnClickCollect.AddListener(p.HandleOnClickCollect);
            // The three quest boxes are created and assigned inside the array initializer, so each
            // is stored on the UI and also has its collect event forwarded to the UI's
            // HandleOnClickCollect in one pass.
            foreach (BoxQuest box in new[] { ui.boxQuest1 = Add<BoxQuest>("boxQuest1", ui.transform), ui.boxQuest2 = Add<BoxQuest>("boxQuest2", ui.transform), ui.boxQuest3 = Add<BoxQuest>("boxQuest3", ui.transform) })
                box.OnClickCollect.AddListener(ui.HandleOnClickCollect);
        }, true, false, true);
        Page<PageGift, UIPageGift>(EPage.PageGift, (p, ui) =>
        {
            ui.OnButtonCollectClick.AddListener(p.HandleCollectClick);
            ui.OnButtonCollectAllClick.AddListener(p.HandleCollectAllClick);
            ui.OnButtonBackClick.AddListener(p.BackPageMenu);
        }, true, false, true);
        Page<PageInbox, UIPageInbox>(EPage.PageInBox, (p, ui) =>
        {
            ui.OnButtonViewClick.AddListener(p.HandleOnViewClick);
            ui.OnButtonDeleteAllClick.AddListener(p.HandleDeletaAllClick);
            ui.OnButtonBackClick.AddListener(p.BackPageMenu);
        }, true, false, true);
        Page<PopUpBoxMessage, UIPopupBoxMessage>(EPage.PopUpBoxMessage, (p, ui) =>
        {
            ui.OnButtonCollectClick.AddListener(p.OnClickCollect);
            // The page has no back method of its own: back closes the popup unconfirmed.
            ui.OnButtonBackClick.AddListener(() => p.ClosePopup(false));
        });
        Page<PageArchievement, UIPageArchievement>(EPage.PageArchievement, (p, ui) => ui.OnClickCollect.AddListener(p.HandleClickCollect), true, false, true);
        Page<PageLoginReward, UIPageLoginReward>(EPage.PageLoginReward, (p, ui) =>
        {
            ui.OnButtonBackClick.AddListener(p.OnClikBack);
            ui.OnButtonLeftClick.AddListener(p.HandleOnClickLeft);
            ui.OnButtonRightClick.AddListener(p.HandleOnClickRight);
            // item comes from the prefab source and bigItem is a child of the page. Each gets a
            // two-element spTaps array whose entries stay null here.
            ui.item = Engine.Prefab<ItemRewardBox>("ItemRewardBox");
            ui.item.spTaps = new Sprite[2];
            ui.bigItem = Add<ItemRewardBox>("bigItem", ui.transform);
            ui.bigItem.spTaps = new Sprite[2];
        }, true, false, true);
        Page<PageCraftItem, UIPageCaftItem>(EPage.PageCraftItem, (p, ui) =>
        {
            ui.OnClickItem.AddListener(p.HandleOnClickItem);
            ui.OnUnClickItem.AddListener(p.HandleUnClickItem);
            ui.OnClickChoose.AddListener(p.HandleOnClickChoose);
            ui.OnClickClear.AddListener(p.HandleOnClickClear);
            ui.OnClickCraft.AddListener(p.HandleOnClickCraft);
            ui.OnClickBack.AddListener(p.BackPageMenu);
            ui.uiboxRight = Add<BoxRight>("BoxRight", ui.transform);
            // Each crafting box's grid sends clicks to that box's own HandleClickItem. From there,
            // the right box's OnClickCard reaches the UI's HandleClickItem, and the bottom box's
            // OnClickUnUse reaches HandleClickUnChooseItem.
            ui.uiboxRight.uiboxItem = ItemBox(ui.uiboxRight.transform, ui.uiboxRight.HandleClickItem);
            ui.uiboxRight.OnClickCard.AddListener(ui.HandleClickItem);
            ui.uiboxBot = Add<BoxBot>("BoxBot", ui.transform);
            ui.uiboxBot.uiboxItem = ItemBox(ui.uiboxBot.transform, ui.uiboxBot.HandleClickItem);
            ui.uiboxBot.OnClickUnUse.AddListener(ui.HandleClickUnChooseItem);
            ui.uiSpCraft = Add<UISpCraft>("UISpCraft", ui.transform);
            ui.uiSpCraft.OnClickChooseItem.AddListener(ui.HandleClickChooseItem);
        }, true, false, true);
        Page<PopupSelectItemCraft, UI_PopUpItemCraft>(EPage.PopUpSelectItemCraft, (p, ui) =>
        {
            ui.OnClickItem.AddListener(p.HandleOnClickItem);
            ui.uiboxItem = ItemBox(ui.transform, ui.HandleClickChooseItem);
        });
        Page<PopUpConfrimCraft, UI_PopUpCraftItem>(EPage.PopUpConfrimCraft, (p, ui) =>
        {
            ui.OnClickCraft.AddListener(p.HandleClickCraft);
            // Clear and back both go to HandleClcikClear, so backing out of the confirm popup acts
            // the same as clearing it.
            ui.OnClickClear.AddListener(p.HandleClcikClear);
            ui.OnClickBackBtn.AddListener(p.HandleClcikClear);
        });
        Page<PageClaimCode, UIPageClaimCode>(EPage.PageClaimCode, (p, ui) =>
        {
            ui.OnButtonOkClick.AddListener(p.HandleOnClick);
            ui.OnButtonBackClick.AddListener(p.BackPageMenu);
            ui.codeInput = Add<InputField>("codeInput", ui.transform);
            // Every edit of the code field, not only a submit, reaches the UI's HandleValueChange.
            ui.codeInput.onValueChanged.AddListener(ui.HandleValueChange);
        }, true, false, true);
    }

    /// <summary>An item grid whose cells report their item id to the given handler.</summary>
    static UIBoxItem ItemBox(Transform _parent, UnityEngine.Events.UnityAction<string> _onClick)
    {
        // Every grid this helper builds gets sizeItem 1, and the handler receives the string
        // carried by the grid's OnClick.
        UIBoxItem box = Add<UIBoxItem>("UIBoxItem", _parent);
        box.sizeItem = 1;
        box.OnClick.AddListener(_onClick);
        return box;
    }
}
