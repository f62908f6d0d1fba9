/*
 * Builds the ManageTeam scene. Its first page leads to team setting, member detail, level upgrade,
 * star upgrade, enhancement and selling. Team setting passes card and button events up three
 * levels: card, then box, then team selector, then view, then page. Level upgrade, enhancement and
 * selling each follow the same pattern: a page with an embedded member picker, a confirm popup,
 * and for upgrades and enhancement an animation page. Picker equips any UIPopUpSelectMember view
 * with the card template and a sort dropdown, whether it is the standalone popup or a picker
 * inside another page.
 */
using System.Linq;
using UnityEngine;
using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildManageTeam()
    {
        Common(EScene.ManageTeam, EPage.PageManageTeam);
        Menu();
        Page<PageManageTeam, UIPageManageTeam>(EPage.PageManageTeam, (p, ui) =>
        {
            // Six buttons, each wired straight to its page handler.
            ui.OnButtonTeamSettingClick.AddListener(p.HandleTeamSetting);
            ui.OnButtonDetailMemberClick.AddListener(p.HandleButtonDetailMember);
            ui.OnButtonUpgradeLevelClick.AddListener(p.HandleUpgradeLevel);
            ui.OnButtonUpgradeStarClick.AddListener(p.HandleUpgradeStar);
            ui.OnButtonEnchancementClick.AddListener(p.HandleEnhancement);
            ui.OnButtonSellMemberClick.AddListener(p.HandleSellMember);
        }, true, true);

        Page<PageTeamSetting, UIPageEditTeam>(EPage.PageTeamSetting, (p, ui) =>
        {
            // The selector is a child of the view, and the box is a child of the selector.
            UiSelectTeam select = ui.uiSelectTeam = Add<UiSelectTeam>("UiSelectTeam", ui.transform);
            UIBoxTeam box = select.uiBoxTeamInit = Add<UIBoxTeam>("UIBoxTeam", select.transform);
            // Six slots: the auto team fills at most six members.
            box.Listcards = Enumerable.Range(0, 6).Select(i => CardMember(Add<UICardMember>("card" + i, box.transform))).ToList();
            // Each card's mouse-down reaches the box's HandleOnclickCard, the first step of the
            // relay.
            foreach (UICardMember card in box.Listcards) card.OnClickMouseDown.AddListener(box.HandleOnclickCard);
            // The box's events go to the selector's handlers, the selector's events to the view's,
            // and the view's events to the page, for cards, team left and right, edit, clear and
            // auto edit.
            box.OnclickCard.AddListener(select.HandleOnclickCard);
            box.OnclickEdit.AddListener(select.HandleOnclickEdit);
            box.OnclickAutoEdit.AddListener(select.HandleOnclickAutoEdit);
            box.OnclickClear.AddListener(select.HandleOnclickClear);
            select.OnclickCard.AddListener(ui.HandleOnclickCard);
            select.OnclickRightTeam.AddListener(ui.HandleOnclickRightTeam);
            select.OnclickLeftTeam.AddListener(ui.HandleOnclickLeftTeam);
            select.OnclickEdit.AddListener(ui.HandleOnclickEdit);
            select.OnclickClear.AddListener(ui.HandleOnclickClear);
            select.OnclickAutoEdit.AddListener(ui.HandleOnclickAutoEdit);
            ui.OnclickCard.AddListener(p.OnClickCard);
            ui.OnclickRightTeam.AddListener(p.OnClickRightTeam);
            ui.OnclickLeftTeam.AddListener(p.OnClickLeftTeam);
            ui.OnclickEdit.AddListener(p.OnClickEdit);
            ui.OnclickClear.AddListener(p.OnClickClear);
            ui.OnclickAutoEdit.AddListener(p.OnClickAutoEdit);
        }, true, false, true);
        Page<PopupSelectMember, UIPopUpSelectMember>(EPage.PopUpSelectMember, (p, ui) =>
        {
            // The standalone popup uses Picker on its own view rather than on a child.
            Picker(ui);
            ui.OnClick.AddListener(p.OnClickMemberCard);
            ui.OnClickSort.AddListener(p.HandleSortCard);
            ui.OnClickBack.AddListener(p.OnClickBack);
        });
        Page<PopupSwitchMember, UIPopUpSwitchMember>(EPage.PopupSwitchMember, (p, ui) =>
        {
            ui.cardSelect = CardMember(Add<UICardMember>("cardSelect", ui.transform));
            ui.cardSwitch = CardMember(Add<UICardMember>("cardSwitch", ui.transform));
            // Three colours: white, green and red.
            ui.colorsUp = new[] { Color.white, Color.green, Color.red };
            ui.OnclickConfirm.AddListener(p.OnClickConfirm);
            ui.OnclickCancle.AddListener(p.OnClickCancel);
        });
        Page<PopupEditTeamName, UIPopupEditTeamName>(EPage.PopUpEditTeamName, (p, ui) =>
        {
            ui.teamNameInput = Add<UnityEngine.UI.InputField>("teamNameInput", ui.transform);
            ui.teamNameInput.onValueChanged.AddListener(text => ui.OnValueChange());
            ui.OnButtonConfirmClick.AddListener(p.OnClickConfirm);
            ui.OnButtonCancelClick.AddListener(p.OnClickCancel);
        });

        Page<PageUpgradeLevel, UIPageUpgradeLevel>(EPage.PageUpgradeLevel, (p, ui) =>
        {
            ui.cardSelect = CardMember(Add<UICardMember>("cardSelect", ui.transform));
            // An embedded picker. Its card and sort events go to this page's view, which passes
            // them to the page through OnclickCard and OnclickSort.
            ui.PopUpSelectMemberInit = Picker(Add<UIPopUpSelectMember>("PopUpSelectMemberInit", ui.transform));
            ui.PopUpSelectMemberInit.OnClick.AddListener(ui.HandleOnclickCard);
            ui.PopUpSelectMemberInit.OnClickSort.AddListener(ui.HandleOnclickSort);
            ui.OnclickCard.AddListener(p.OnClickMemberCard);
            ui.OnSelectMemberUpgrade.AddListener(p.OnClickSelectmember);
            ui.OnclickUnselect.AddListener(p.OnClickUnselect);
            ui.OnclickUpgrad.AddListener(p.OnClickUpgrade);
            ui.OnclickSort.AddListener(p.HandleSortCard);
        }, true, false, true);
        // UI_PopUpConfirmUpgradeMember is also the view of the sell confirm popup below. Both get
        // an embedded picker and confirm/cancel wiring.
        Page<PopupUpgradeLevel, UI_PopUpConfirmUpgradeMember>(EPage.PopUpConfirmUpgrade, (p, ui) =>
        {
            ui.uiPopUpSelectMemberInit = Picker(Add<UIPopUpSelectMember>("uiPopUpSelectMemberInit", ui.transform));
            ui.OnclickConfirm.AddListener(p.OnClickConfirm);
            ui.OnclickCancle.AddListener(p.OnClickCancel);
        });
        Page<PageUpgradeLevelAnim, UIPopUpUpgradeAnim>(EPage.PageUpgradeLevelAnim, (p, ui) =>
        {
            ui.uiCardMain = CardMember(Add<UICardMember>("uiCardMain", ui.transform));
            ui.OnClickConfirm.AddListener(p.OnClickConfirm);
        });

        Page<PageMemberEvolution, UIPageMemberEvolution>(EPage.PageMemberEvolution, (p, ui) =>
        {
            ui.uicardmember = CardMember(Add<UICardMember>("uicardmember", ui.transform));
            // Up to three items a step: two of the step and the card's extra item.
            ui.UpgradeItemSlotList = Enumerable.Range(0, 3).Select(i => Add<UpgradeItemSlot>("slot" + i, ui.transform)).ToList();
            // Five star objects for the current rank and five for the next rank.
            ui.CurrentStarList = Items<GameObject>(5);
            ui.UpgradeStarList = Items<GameObject>(5);
            ui.OnSelectMemberEvolution.AddListener(p.OnClickSelectmember);
            ui.OnClickUpgradeStar.AddListener(p.OnClickUpgradeStar);
            ui.OnClickBack.AddListener(p.BackPageMenu);
        }, true, false, true);
        Page<PopupUpgradeStar, UIPopupUpgradeStar>(EPage.PopupUpgradeStar, (p, ui) =>
        {
            // Three item boxes, the same count as the evolution page's three slots.
            ui.UpgradeItemBox = Items<ItemPrefab>(3);
            ui.OnClickConfirm.AddListener(p.OnClickConfirm);
            ui.OnClickCancel.AddListener(p.OnClickCancel);
        });
        Page<PageUpgradeStarAnim, UIPopUpUpgradeStarAnim>(EPage.PageUpgradeStarAnim, (p, ui) =>
        {
            ui.uiCardMain = CardMember(Add<UICardMember>("uiCardMain", ui.transform));
            ui.OnClickConfirm.AddListener(p.OnClickConfirm);
        });

        Page<PageEnhance, UIPageEnhancement>(EPage.PageEnhance, (p, ui) =>
        {
            ui.cardSelect = CardMember(Add<UICardMember>("cardSelect", ui.transform));
            // Five sprites for the level before enhancement and five for the level after.
            ui.beforeEnchance = Items<Sprite>(5);
            ui.nextEnchance = Items<Sprite>(5);
            ui.PopUpSelectMemberInit = Picker(Add<UIPopUpSelectMember>("PopUpSelectMemberInit", ui.transform));
            ui.PopUpSelectMemberInit.OnClick.AddListener(ui.HandleOnclickCard);
            ui.PopUpSelectMemberInit.OnClickSort.AddListener(ui.HandleOnclickSort);
            ui.OnclickCard.AddListener(p.OnClickMemberCard);
            ui.OnSelectMemberEnhancement.AddListener(p.OnClickSelectmember);
            ui.OnclickUnselect.AddListener(p.OnClickUnSelect);
            ui.OnclickEnhance.AddListener(p.OnClickEnhance);
            ui.OnclickSort.AddListener(p.HandleSortCard);
        }, true, false, true);
        Page<PopupEnhance, UIPopupEnchance>(EPage.PopUpEnhance, (p, ui) =>
        {
            // Two cards, card0 and card1.
            ui.UiCardMember = Enumerable.Range(0, 2).Select(i => CardMember(Add<UICardMember>("card" + i, ui.transform))).ToList();
            ui.OnClickConfirm.AddListener(p.OnClickConfirm);
            ui.OnClickCancel.AddListener(p.OnClickCancel);
        });
        Page<PageEnhanceAnim, UIPopUpEnchanceAnim>(EPage.PageEnhanceAnim, (p, ui) =>
        {
            ui.uiCardMain = CardMember(Add<UICardMember>("uiCardMain", ui.transform));
            ui.uiCardEnchance = CardMember(Add<UICardMember>("uiCardEnchance", ui.transform));
            ui.uiCardAfterEn = CardMember(Add<UICardMember>("uiCardAfterEn", ui.transform));
            // Two particle anchors for the animation.
            ui.posPar = Items<Transform>(2);
            ui.OnClickConfirm.AddListener(p.OnClickConfirm);
        });

        Page<PageSellMember, UIPageSellMember>(EPage.PageSellMember, (p, ui) =>
        {
            // The sell page's picker is wired like the level and enhance pickers: its events reach
            // the view first.
            ui.PopUpSelectMemberInit = Picker(Add<UIPopUpSelectMember>("PopUpSelectMemberInit", ui.transform));
            ui.PopUpSelectMemberInit.OnClick.AddListener(ui.HandleOnclickCard);
            ui.PopUpSelectMemberInit.OnClickSort.AddListener(ui.HandleOnclickSort);
            ui.OnclickCard.AddListener(p.OnClickMemberCard);
            ui.OnclickSell.AddListener(p.OnClickSell);
            ui.OnclickClearAll.AddListener(p.OnClickClearAll);
            ui.OnclickSort.AddListener(p.HandleSortCard);
        }, true, false, true);
        Page<PopupSellmember, UI_PopUpConfirmUpgradeMember>(EPage.PopupSellMember, (p, ui) =>
        {
            ui.uiPopUpSelectMemberInit = Picker(Add<UIPopUpSelectMember>("uiPopUpSelectMemberInit", ui.transform));
            ui.OnclickConfirm.AddListener(p.OnClickConfirm);
            ui.OnclickCancle.AddListener(p.OnClickCancel);
        });
        // Only the energy popups are shared here; the Gacha and Main builders also add the
        // received-item popup.
        EnergyPopups();
    }

    /// <summary>A member picker: its grid builds each card from the card-tile prefab; its sort
    /// dropdown sends the chosen sort.</summary>
    static UIPopUpSelectMember Picker(UIPopUpSelectMember _picker)
    {
        // The card template is equipped through CardMember and stored as a GameObject for the grid
        // to clone.
        _picker.prefaCard = CardMember(Engine.Prefab<UICardMember>("CardMember")).gameObject;
        _picker.sort = Add<UnityEngine.UI.Dropdown>("sort", _picker.transform);
        // The dropdown sends its chosen index to the picker's HandleValueSort.
        _picker.sort.onValueChanged.AddListener(_picker.HandleValueSort);
        return _picker;
    }
}
