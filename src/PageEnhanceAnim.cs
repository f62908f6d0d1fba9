/*
 * Shows the result of an enhance. It reads the target and material that PageEnhance stored under
 * Enhance1 and Enhance2, plus the isEnhanceSuccess flag. It builds one UI card entry for each,
 * starts their thumbnail loads, and opens the page. Confirming closes it and returns to
 * PageEnhance.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

public class PageEnhanceAnim : PageBase
{
    private UIPopUpEnchanceAnim uiPageEnhanceAnim;
    private UIPopUpEnchanceAnim.Data dataUI;
    List<DataPlayerMemberCard> cardList;
    DataPlayerMemberCard enhance1;
    DataPlayerMemberCard enhance2;

    public override void Init()
    {
        base.Init();
        uiPageEnhanceAnim = uiBase.GetComponent<UIPopUpEnchanceAnim>();
        dataUI = new UIPopUpEnchanceAnim.Data();
        enhance1 = Bank.ClientData.GetData<DataPlayerMemberCard>("Enhance1", new DataPlayerMemberCard(), true);
        enhance2 = Bank.ClientData.GetData<DataPlayerMemberCard>("Enhance2", new DataPlayerMemberCard(), true);
        // Target first, material second; dataCardMember receives entries in this order.
        cardList = new List<DataPlayerMemberCard> { enhance1, enhance2 };
        OnLoadUI();
    }

    void OnLoadUI()
    {
        // Falls back to the current Success value when no flag has been stored.
        dataUI.Success = Bank.ClientData.GetData<bool>("isEnhanceSuccess", dataUI.Success, true);
        foreach (DataPlayerMemberCard card in cardList)
        {
            UICardMember.Data data = new UICardMember.Data
            {
                IdCard = card.idPlayerMemberCard,
                LevelCard = card.level,
                RareRityCard = card.dataMemberCard.GetIndexRarity,
                EnchanceCard = card.enhance,
                StarCard = card.star,
                ColorCard = card.dataMemberCard.indexTypeColor,
                isLock = card.isLock,
                isTeam = card.isTeam
            };

            // Thumbnails arrive later through each card's image handler; a failed load is only
            // logged.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", card.dataMemberCard.loadNameThumbnail, data.ImgCharCard.HandleTexture2D, HandleFail);
            dataUI.dataCardMember.Add(data);
        }
        uiPageEnhanceAnim.Init(dataUI);
        OpenPage();
    }

    public void OnClickConfirm()
    {
        ClosePage(OrderPages.EPage.PageEnhance, OrderPages.EScene.None, 0.4f, false);
    }

    void HandleLoadImageFail(string _fail)
    {
        print("HandleLoadImageFail" + _fail);
    }

    public void HandleFail(string error)
    {
        Debug.Log(error);
    }
}
