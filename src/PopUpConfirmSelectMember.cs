/*
 * Shows a confirmation popup for the member card picked as the starting character, and on confirm
 * sends that choice to the server. Init reads the selected card from shared client data, builds a
 * preview card model and opens the page. The confirm button posts the card id, and completion
 * closes the popup as confirmed, while cancel closes it unconfirmed.
 */
using UnityEngine;

public class PopUpConfirmSelectMember : PageBase
{
    private UIPopupConfirmSelectMember uiPopupConfirmSelect;
    public UIPopupConfirmSelectMember.Data dataUi;

    public DataStruct.DataMemberCard cardSelect;

    public override void Init()
    {
        base.Init();

        uiPopupConfirmSelect = uiBase.GetComponent<UIPopupConfirmSelectMember>();

        // รับค่าการ์ดที่ถูกเลือก
        cardSelect = Bank.ClientData.GetData<DataStruct.DataMemberCard>("SelectCard", new DataStruct.DataMemberCard(), true);

        // โหลดข้อมูล
        LoaddataCard();
    }

    #region Layout
    private void LoaddataCard()
    {
        // สร้างข้อมูลไว้แสดง
        dataUi = new UIPopupConfirmSelectMember.Data();

        dataUi.dataCardSelect.IdCard = cardSelect.idMemberCard;

        // The preview always shows a fresh card: level 1, no enhancement, three stars, unlocked
        // and not in a team. Only the id, rarity and colour come from the selected card.
        dataUi.dataCardSelect.LevelCard = 1;
        dataUi.dataCardSelect.RareRityCard = cardSelect.GetIndexRarity;

        dataUi.dataCardSelect.EnchanceCard = 0;
        dataUi.dataCardSelect.StarCard = 3;
        dataUi.dataCardSelect.ColorCard = cardSelect.indexTypeColor;

        dataUi.dataCardSelect.isLock = false;
        dataUi.dataCardSelect.isTeam = false;

        // แสดงรูปการ์ด
        Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", cardSelect.loadNameThumbnail, dataUi.dataCardSelect.ImgCharCard.HandleTexture2D, HandleFail);

        // The thumbnail request is asynchronous and writes into the image handler on the model, so
        // the UI can be initialised before the picture arrives.
        uiPopupConfirmSelect.Init(dataUi);

        OpenPage();
    }
    #endregion

    #region Buttons

    public void OnClickConfirm()
    {
        SoundControlScript.PlaySound("pressbtn");
        AssetLoading.LoadingDefault("Select Start Character...");
        DataAPI.DataActionSelectStartMember dataSelectStartCharacter = new DataAPI.DataActionSelectStartMember();
        dataSelectStartCharacter.idMemberCard = cardSelect.idMemberCard;
        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionSelectStartMember>("test_player_member_cards/API_Action_Select_Start_Member", "p1", dataSelectStartCharacter, HandleCompleteSelectCard, HandleFail);
    }
    private void HandleCompleteSelectCard(bool _isComplete)
    {
        AssetLoading.CloseLoading();
        ClosePopup(true, 0.4f);
    }

    public void OnClickCancel()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup(false, 0.4f);
    }

    private void HandleFail(string _error)
    {
		Debug.Log("Error : " + _error);
	}
    #endregion
}
