/*
 * Shows the currently selected member card full-size in a popup. Init reads the card from client
 * data and requests its image by name. Only when the image arrives is the card view filled and the
 * page opened; if the load fails, the loading overlay and the popup are closed instead.
 */
using DataStruct;
using UnityEngine;

public class PagePopUpCardFull : PageBase
{
    UIPopUpCardFull uIPopUpCardFull;
    public UIPopUpCardFull.Data dataUI;
    DataMemberCard dataCard;

    /// <summary>
    /// Init
    /// </summary>
    public override void Init()
    {
        base.Init();
        uIPopUpCardFull = uiBase.GetComponent<UIPopUpCardFull>();


        dataCard = Bank.ClientData.GetData<DataMemberCard>("CardProfileSelect", new DataMemberCard(), true);
        dataUI = new UIPopUpCardFull.Data();
        Bank.ConnectTexture2D.LoadTexture2D("imageCardMember", dataCard.loadNameImage, HandleImage, HandleFail);

    }
    private void HandleImage(Texture2D _texture)
    {


        UI_CardFull.Data dataCardProfile = new UI_CardFull.Data()
        {
            AlbumNameCard = dataCard.GetNameCostume,
            ColorCard = dataCard.indexTypeColor,
            IdCard = dataCard.idMemberCard,
            RareRityCard = dataCard.dataCardRarity.indexRarity,
            NameCard = dataCard.GetNameCard

        };

        dataUI.dataCardFull = dataCardProfile;

        // The helper keeps the texture, so UI_CardFull.Init in the next line shows it at once.
        dataCardProfile.ImgCharCard.HandleTexture2D(_texture);

        uIPopUpCardFull.Init(dataUI);

        // OpenPage runs only after the UI has received its data and texture, so the popup does not
        // appear before the card is filled.
        OpenPage();
    }
    public void OnClickCardFull()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup();
    }
    private void HandleFail(string _error)
    {


        AssetLoading.CloseLoading();
        ClosePopup();
    }
}
