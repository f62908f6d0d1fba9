/*
 * Builds the Gacha scene. It first fills the store's price map from two item tables, then
 * registers the gacha, shop, card-reveal, item-result, rate, ticket and shared popup pages. The
 * gacha page's button events pass through layers: a card or ticket widget calls a handler on
 * GachaUi, GachaUi's events reach UIPageGacha's handlers, and UIPageGacha's events reach the
 * PageGacha script. The reveal page holds one single card plus ten cards and ten card backs, which
 * matches the ten-draw button. GachaCardFull makes each reveal card from the CardFull template and
 * adds a "NEW" label to it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildGacha()
    {
        Common(EScene.Gacha, EPage.PageGacha);
        Menu();
        // The app store's catalogue: each product the game sells for cash, at its table's price.
        foreach (DataStruct.DataItemDeal deal in Resources.Load<TableDataItemDeal>("ScriptableData/TableDataItem/TableDataItemDeal").data)
            if (!string.IsNullOrEmpty(deal.idPurchaseAndroid)) UnityEngine.Purchasing.StandInStore.Prices[deal.idPurchaseAndroid] = (decimal)deal.cash;
        // Pack prices are written after deal prices. Because each entry is assigned by id, an id
        // present in both tables ends with the pack's priceCash. Rows with an empty Android id are
        // skipped.
        foreach (DataStruct.DataPackItem pack in Resources.Load<TableDataPackItem>("ScriptableData/TableDataItem/TableDataPackItem").data)
            if (!string.IsNullOrEmpty(pack.idPurchaseAndroid)) UnityEngine.Purchasing.StandInStore.Prices[pack.idPurchaseAndroid] = (decimal)pack.priceCash;
        // The particle background gets one anchor transform.
        Add<BGGachaPar>("BGGachaPar").posPar = Items<Transform>(1);
        Page<PageGacha, UIPageGacha>(EPage.PageGacha, (p, ui) =>
        {
            ui.OnSelectAlbum.AddListener(p.OnSelectAlbum);
            ui.OnOpenGachaTicketN.AddListener(p.OnOpenGachaTicketN);
            ui.OnOpenGachaTicketR.AddListener(p.OnOpenGachaTicketR);
            ui.OnOpenGachaTicketSR.AddListener(p.OnOpenGachaTicketSR);
            ui.OnOpenGachaCashOne.AddListener(p.OnOpenGachaCashOne);
            ui.OnOpenGachaCashTen.AddListener(p.OnOpenGachaCashTen);
            ui.OnClickFreeSr.AddListener(p.OnClickFreeSR);
            ui.OnClickBtnRateGacha.AddListener(p.HandleClickBtnRateGacha);
            // UI_SelectAlbum builds its albums from the Album prefab, and a chosen album goes to
            // the view's HandleSelectAlbum.
            ui.uiSelectAlbum = Add<UI_SelectAlbum>("UI_SelectAlbum", ui.transform);
            ui.uiSelectAlbum.prefabAlbum = Engine.Prefab<UI_Album>("Album").gameObject;
            ui.uiSelectAlbum.OnSelectAlbum.AddListener(ui.HandleSelectAlbum);
            ui.uiGacha = Add<GachaUi>("GachaUi", ui.transform);
            ui.uiGacha.gameObject.AddComponent<Animator>();
            // GachaUi's events go to the view's handlers, and the view's own events go to the page
            // through the listeners above.
            ui.uiGacha.OnOpenGachaTicketN.AddListener(ui.HandleOpenGachaTicketN);
            ui.uiGacha.OnOpenGachaTicketR.AddListener(ui.HandleOpenGachaTicketR);
            ui.uiGacha.OnOpenGachaTicketSR.AddListener(ui.HandleOpenGachaTicketSR);
            ui.uiGacha.OnOpenGachaCashOne.AddListener(ui.HandleOpenGachaCashOne);
            ui.uiGacha.OnOpenGachaCashTen.AddListener(ui.HandleOpenGachaCashTen);
            GachaCard card = ui.uiGacha.uiGachaCard = Add<GachaCard>("GachaCard", ui.uiGacha.transform);
            card.imgSpPay = Items<Sprite>(2);
            // Both the ordinary card and the special card send their one-draw and ten-draw taps to
            // the same GachaUi cash handlers.
            card.OnClickGachaOne.AddListener(ui.uiGacha.HandleOpenGachaCashOne);
            card.OnClickGachaTen.AddListener(ui.uiGacha.HandleOpenGachaCashTen);
            GachaSpacial special = ui.uiGacha.gachaSpacial = Add<GachaSpacial>("GachaSpacial", ui.uiGacha.transform);
            special.OnClickGachaOne.AddListener(ui.uiGacha.HandleOpenGachaCashOne);
            special.OnClickGachaTen.AddListener(ui.uiGacha.HandleOpenGachaCashTen);
            ExtraTicket ticket = ui.uiGacha.uiExtraTicket = Add<ExtraTicket>("ExtraTicket", ui.uiGacha.transform);
            // The N, R and SR ticket buttons use GachaUi's ticket handlers, which are separate
            // from the cash handlers.
            ticket.OnClickGachaBtnN.AddListener(ui.uiGacha.HandleOpenGachaTicketN);
            ticket.OnClickGachaBtnR.AddListener(ui.uiGacha.HandleOpenGachaTicketR);
            ticket.OnClickGachaBtnSR.AddListener(ui.uiGacha.HandleOpenGachaTicketSR);
            ui.uiGateSpBonus = Add<GateSpacialBonus>("GateSpacialBonus", ui.transform);
            ui.uiGateSpBonus.gameObject.AddComponent<Animator>();
            ui.uiGateSpBonus.listSpBgFree = Items<Sprite>(2);
            ui.uiGateSpBonus.listSpTicketFree = Items<Sprite>(2);
            // The free SR tap goes through the view's HandleClickFree. The page's OnClickFreeSR is
            // wired to the view's OnClickFreeSr above.
            ui.uiGateSpBonus.OnClickFreeSr.AddListener(ui.HandleClickFree);
        }, true, true);
        Page<PageShop, UIPageShop>(EPage.PageShop, (p, ui) =>
        {
            ui.OnButtonMenuClick.AddListener(p.OnClickMenu);
            ui.OnButtonBuyItemClick.AddListener(p.OnClickBuyItem);
            ui.OnButtonBuyPackageClick.AddListener(p.OnClickBuyPackage);
            ui.item = Engine.Prefab<ShopItemBar>("ShopItemBar");
            ui.package = Engine.Prefab<BoxPackage>("BoxPackage");
        }, true, true);
        Page<PageOpenCard, UIPopUpOpenCard>(EPage.PageOpenCard, (p, ui) =>
        {
            ui.OnPressToGetCard.AddListener(p.OnPressToGetCard);
            ui.OnPressContinue.AddListener(p.OnPressContinue);
            ui.uiCardFull = GachaCardFull(ui.transform, "uiCardFull");
            // Ten reveal cards named card0 to card9, one for each card of a ten-draw.
            ui.listUiCardFull = Enumerable.Range(0, 10).Select(i => GachaCardFull(ui.transform, "card" + i)).ToList();
            // listPos reuses the ten cards' own transforms as positions, so it has ten entries in
            // the same order as listUiCardFull.
            ui.listPos = ui.listUiCardFull.Select(c => c.transform).ToList();
            // Each card back is an Animator object that also gets an Image, giving ten backs
            // (backCard0 to backCard9) beside the single imgBackCard.
            ui.listImgBackCard = Enumerable.Range(0, 10).Select(i => Add<Animator>("backCard" + i, ui.transform).gameObject.AddComponent<Image>()).ToList();
            ui.imgBackCard = Add<Animator>("imgBackCard", ui.transform).gameObject.AddComponent<Image>();
            ui.listSpriteGetCard = Items<Sprite>(4);
        });
        Page<PageGachaItem, UIPopUpGachaItem>(EPage.PageGachaItem, (p, ui) =>
        {
            ui.OnClickConfirm.AddListener(p.OnClickConfirm);
            ui.OnClickItemGachaShop.AddListener(p.OnClickItemGacha);
            // Ten result slots. Each has a matching detail text, position and particle anchor, all
            // indexed the same.
            ui.listItem = Items<ItemPrefab>(10);
            ui.listTxtDetailItem = Items<Text>(10);
            ui.pos = Items<Transform>(10);
            ui.listPosBoxItemPar = Items<Transform>(10);
            ui.listSpHeader = Items<Sprite>(2);
            ui.Bright = Add<Animator>("Bright", ui.transform).gameObject;
        });
        Page<PopupRateGacha, UIPopupRateGacha>(EPage.PopupRateGacha, (p, ui) =>
        {
            ui.OnClickBack.AddListener(p.HandleClickBack);
            ui.itemRateGacha = Engine.Prefab<ItemRateGacha>("ItemRateGacha");
            // The rate row template has four rarity pictures and three colour sprites.
            ui.itemRateGacha.picRarity = new GameObject[4];
            ui.itemRateGacha.spColors = new Sprite[3];
        });
        Page<PopupTicket, UIPopupTicket>(EPage.PopupTicket, (p, ui) =>
        {
            ui.OnButtonPlusClick.AddListener(p.OnClickPlus);
            ui.OnButtonMinusClick.AddListener(p.OnClickMinus);
            ui.OnButtonConfirmClick.AddListener(p.OnClickConfirm);
            ui.OnButtonCancelClick.AddListener(p.OnClickCancel);
        });
        // These shared popups are also built by the Main lobby and the team scene. EnergyPopups is
        // called there too.
        ConfirmResourcePopup();
        GetItemPopup();
        EnergyPopups();
    }

    /// <summary>A card of the reveal, its "NEW" mark a label as the scene's art shows it.</summary>
    static UI_CardFull GachaCardFull(Transform _parent, string _name)
    {
        // Each call clones the CardFull template and renames the clone, so every reveal card is
        // its own object.
        UI_CardFull card = Object.Instantiate(CardFull(), _parent);
        card.name = _name;
        card.newPic = Add<Text>("new", card.transform).gameObject;
        // The label just added is read back through GetComponent<Text> to set its text.
        card.newPic.GetComponent<Text>().text = "NEW";
        return card;
    }
}
