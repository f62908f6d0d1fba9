/*
 * Shows the result of a card draw: the drawn cards saved in client data become card display
 * entries, each flagged new unless its id is already in the saved collection id list, and the page
 * opens with them. When a draw holds more than ten cards, the last one is held back in
 * specialCard. The first Continue press shows that card alone. The next press, or the first press
 * when nothing was held back, closes the page toward the gacha page. Thumbnails are requested per
 * card and arrive later through each entry's image handler.
 */
using UnityEngine;
using static OrderPages;
using PubObject;
using DataStruct;
using System.Collections.Generic;
using static DataAPI;

public class PageOpenCard : PageBase {
    private UIPopUpOpenCard uiPageOpenCard;

    public UIPopUpOpenCard.Data dataUI;

    public PlayerDataListCardGacha playerDataListCardGacha;
    /// <summary>
    /// Card held back from a draw of more than ten. An empty instance, with no idPlayerMemberCard,
    /// means nothing is held back, and OnPressContinue relies on that test.
    /// </summary>
    DataPlayerMemberCard specialCard;
    public DataPlayer dataPlayer;

    public List<string> listIdCollectionPlayer;

    public override void Init() {
        base.Init();
        uiPageOpenCard = uiBase.GetComponent<UIPopUpOpenCard>();
        dataUI = new UIPopUpOpenCard.Data();

        listIdCollectionPlayer = Bank.ClientData.GetData<List<string>>(
                "listIdCollection"
                , new List<string>()
                , true
                );

        playerDataListCardGacha = Bank.ClientData.GetData<PlayerDataListCardGacha>(
                "playerDataListCardGacha"
                , new PlayerDataListCardGacha()
                , true
                );

        specialCard = new DataPlayerMemberCard();

        OnLoadMemberCardList();

    }

    /// <summary>
    /// Requests the player record; on success HandleLoadDataPlayer stores it and builds the shown
    /// card list again.
    /// </summary>
    void LoadDataCardPlayer() {
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>(
                    "test_players/API_Player_Data_Player",
                    "p1",
                    HandleLoadDataPlayer,
                    HandleFail<PlayerDataPlayer>
                );
    }

    private void HandleLoadDataPlayer(PlayerDataPlayer _dataPlayer) {
        this.dataPlayer = _dataPlayer.data;
        OnLoadMemberCardList();
    }

    private void OnLoadMemberCardList() {

        // Only a draw above ten splits off a card. With 11 cards, index 10 is removed into
        // specialCard and the remaining 10 are shown.
        if (playerDataListCardGacha.listData.Count > 10) {
            int index = playerDataListCardGacha.listData.Count - 1;
            specialCard = playerDataListCardGacha.listData[index];
            playerDataListCardGacha.listData.RemoveAt(index);
        }

        dataUI = new UIPopUpOpenCard.Data {
            listdataUICardFull = new List<UI_CardFull.Data>()
        };
        for(int i = 0; i < playerDataListCardGacha.listData.Count; i++) {
            UI_CardFull.Data dataCardFull = new UI_CardFull.Data {


                IdCard = playerDataListCardGacha.listData[i].dataMemberCard.idMemberCard,
                NameCard = playerDataListCardGacha.listData[i].dataMemberCard.GetNameCard,
                AlbumNameCard = playerDataListCardGacha.listData[i].dataMemberCard.GetNameCostume,
                ColorCard = playerDataListCardGacha.listData[i].dataMemberCard.indexTypeColor,
                RareRityCard = playerDataListCardGacha.listData[i].dataMemberCard.GetIndexRarity,
                StarCard = playerDataListCardGacha.listData[i].star,
                isNewCard = true

            };

            // An id seen for the first time is added to the list at once, so a second copy of the
            // same card later in this draw is shown as not new.
            if (!listIdCollectionPlayer.Contains(dataCardFull.IdCard)) {
                listIdCollectionPlayer.Add(dataCardFull.IdCard);
            }
            else {
                dataCardFull.isNewCard = false;
            }

            // The texture arrives later through the entry's image handler, so the page opens
            // without waiting for thumbnails.
            Bank.ConnectTexture2D.LoadTexture2D(
                "thumbnailCardMember" 
                , playerDataListCardGacha.listData[i].dataMemberCard.loadNameThumbnail
                , dataCardFull.ImgCharCard.HandleTexture2D
                , HandleFail
                );

            dataUI.listdataUICardFull.Add(dataCardFull);
        }

        uiPageOpenCard.Init(dataUI);
        OpenPage();

    }

    public void OnPressToGetCard() {
        print("เพื่อ!!!!!");
    }

    public void OnPressContinue() {

        // A held-back card is shown alone in a one-entry list. specialCard is then reset, so the
        // next press takes the close branch.
        if (!string.IsNullOrEmpty(specialCard.idPlayerMemberCard)) {

            dataUI = new UIPopUpOpenCard.Data {
                listdataUICardFull = new List<UI_CardFull.Data>()
            };

            UI_CardFull.Data dataCardFull = new UI_CardFull.Data {

                IdCard = specialCard.dataMemberCard.idMemberCard,
                NameCard = specialCard.dataMemberCard.GetNameCard,
                AlbumNameCard = specialCard.dataMemberCard.GetNameCostume,
                ColorCard = specialCard.dataMemberCard.indexTypeColor,
                RareRityCard = specialCard.dataMemberCard.GetIndexRarity,
                StarCard = specialCard.star
            };

            Bank.ConnectTexture2D.LoadTexture2D(
                "thumbnailCardMember"
                , specialCard.dataMemberCard.loadNameThumbnail
                , dataCardFull.ImgCharCard.HandleTexture2D
                , HandleFail
                );

            dataUI.listdataUICardFull.Add(dataCardFull);

            uiPageOpenCard.Init(dataUI);
            uiPageOpenCard.OpenUI(null);
            specialCard = new DataPlayerMemberCard();

        }
        else {
            ClosePage(EPage.PageGacha);
        }
    }

    void HandleLoadImageFail(string _fail) {
        print("HandleLoadImageFail" + _fail);
    }

    public void HandleFail(string error) {
        Debug.Log(error);
    }

}
