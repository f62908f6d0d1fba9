using EPage = OrderPages.EPage;

public static partial class SceneTable
{
    /// <summary>Main's card collection (a page from PageOther, a popup from PageProfile) and the full card.
    /// As a page it goes back through the back bar, as PageOther's other pages do: its own back button shows only as a popup.</summary>
    static void PagesMain_Collection()
    {
        Page<PageCollection, UIPopUpCollection>(EPage.PageCollection, (p, ui) =>
        {
            ui.prefaCard = CardFull().gameObject;
            ui.OnClick.AddListener(p.HandleOnClickCard);
            ui.OnClickSort.AddListener(p.HandleSortCard);
            ui.sort = Add<UnityEngine.UI.Dropdown>("sort", ui.transform);
            ui.sort.onValueChanged.AddListener(ui.HandleValueSort);
            ui.onClickBackBtn.AddListener(p.OnClikBack);
        }, true, false, true);
        Page<PagePopUpCardFull, UIPopUpCardFull>(EPage.PopUpCardFull, (p, ui) =>
        {
            ui.ui_CardFullInit = Add<UI_CardFull>("ui_CardFullInit", ui.transform);
            ui.ui_CardFullInit.SrenteTecrerity = Items<UnityEngine.Sprite>(4);
            ui.ui_CardFullInit.SpriteColorCard = Items<UnityEngine.Sprite>(3);
            ui.ui_CardFullInit.imgStar = Items<UnityEngine.UI.Image>(5);
            ui.OnClickCardFull.AddListener(p.OnClickCardFull);
        });
    }
}
