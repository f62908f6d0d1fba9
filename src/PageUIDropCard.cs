/*
 * Shows the cards stored in ClientData under listCardDrop as a popup. Every card's thumbnail is
 * requested first. Once each request has finished, successful or failed, the card data is built
 * and the page opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PageUIDropCard : PageBase
{
    private UIPageDropCard uiPageDropCard = null;
    public UIPageDropCard.Data dataDropCard = null;

    private List<DataStruct.DataPlayerMemberCard> listCards = null;

    private int countLoadPic = 0;

    // Use this for initialization
    public override void Init()
    {
        base.Init();

        listCards = Bank.ClientData.GetData<List<DataStruct.DataPlayerMemberCard>>("listCardDrop", new List<DataStruct.DataPlayerMemberCard>());

        uiPageDropCard = uiBase.GetComponent<UIPageDropCard>();

        countLoadPic = 0;

        // Issues one request per card; with an empty list none start, so SetUI and OpenPage are
        // not reached from here.
        CheckLoadPicCard();
    }

    private void CheckLoadPicCard()
    {
        for (int i = 0; i < listCards.Count; i++)
        {
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", listCards[i].dataMemberCard.loadNameThumbnail, HandleCheckLoadPicCard, HandleFail);
        }
    }

    private void HandleCheckLoadPicCard(Texture2D _texture)
    {
        countLoadPic = countLoadPic + 1;

        // Counts finished preloads, successful or failed, so the UI is built once when the last
        // one finishes.
        if (countLoadPic == listCards.Count)
        {
            SetUI();
        }
    }

    private void SetUI()
    {
        dataDropCard = new UIPageDropCard.Data();

        for (int i = 0; i < listCards.Count; i++)
        {
            UICardMember.Data _data = new UICardMember.Data();
            _data.IdCard = listCards[i].dataMemberCard.idMemberCard;
            _data.LevelCard = listCards[i].level;
            _data.RareRityCard = listCards[i].dataMemberCard.GetIndexRarity;
            _data.EnchanceCard = listCards[i].enhance;
            _data.StarCard = listCards[i].star;
            _data.ColorCard = listCards[i].dataMemberCard.indexTypeColor;

            // Requested again, this time into each card's own image holder, after the preload
            // above has finished.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", listCards[i].dataMemberCard.loadNameThumbnail, _data.ImgCharCard.HandleTexture2D, HandleFail);

            dataDropCard.listDataUICardMember.Add(_data);
        }

        uiPageDropCard._Init(dataDropCard);

        OpenPage();
    }

    void HandleFail(string _error)
    {
        // A failed load counts as finished, so a missing thumbnail does not hold back the page.
        HandleCheckLoadPicCard(null);
    }

    public void ClosePopUpDropCard()
    {
        ClosePopup();
    }
}
