/*
 * Shows the drop rates of a gacha's member cards. The gacha comes from client data, and its
 * promotion's rate table is used when the promotion id is non-empty, otherwise the gacha's own
 * table. Once the member card catalog arrives, each card id in the rate table is looked up,
 * skipped if absent, and given its amount as a percentage of the table's total. The list is then
 * sorted with the lowest rate first.
 */
using DataStruct;
using System.Collections.Generic;

public class PopupRateGacha:PageBase
{
    UIPopupRateGacha uiPopupRateGacha;
    UIPopupRateGacha.Data dataUI;
    public DataGacha gachaSelectedData;
    public DataRateCardsGacha rateGacha;
    List<DataMemberCard> listMemberCard;
    /// <summary>
    /// Total card amount in the rate table, used as the denominator for every percentage.
    /// </summary>
    int maxRateCard;

    public override void Init()
    {
        base.Init();
        uiPopupRateGacha = uiBase.GetComponent<UIPopupRateGacha>();

        // The current field value is passed as the fallback for when client data has no entry.
        gachaSelectedData = Bank.ClientData.GetData("gachaSelectedData", gachaSelectedData);

        if (!string.IsNullOrEmpty(gachaSelectedData.dataPromotionGacha.idPromotionGacha))
        {
            rateGacha = gachaSelectedData.dataPromotionGacha.dataRateCardsGacha;
        }
        else
        {
            rateGacha = gachaSelectedData.dataRateCardsGacha;
        }
        LoadDataListMemberCard();
    }

    void LoadDataListMemberCard()
    {
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListMemberCard>("test_member_cards/API_DataList_MemberCard", HandleDataListMemberCard, HandleFail);
    }

    void HandleDataListMemberCard(DataAPI.DataListMemberCard _dataList)
    {
        listMemberCard = _dataList.listData;
        maxRateCard = rateGacha.GetAllAmountCard;
        SetUI();
    }

    void SetUI()
    {
        dataUI = new UIPopupRateGacha.Data();
        for (int i = 0; i < rateGacha.listIdMemberCard.Count; i++)
        {
            DataMemberCard memberCard = GetMemberCard(rateGacha.listIdMemberCard[i]);
            // GetMemberCard returns a new empty card when the id is not in the catalog, so ids
            // without a catalog card are left out.
            if (!string.IsNullOrEmpty(memberCard.idMemberCard))
            {
                float rateCard = GetRateCard(rateGacha.GetAmountCard(memberCard.idMemberCard));
                dataUI.listData.Add(CreateDataItem(memberCard, rateCard));
            }
        }
        dataUI.listData.Sort(SortByRate);
        uiPopupRateGacha.Init(dataUI);
        OpenPage();
    }

    static int SortByRate(ItemRateGacha.Data card1, ItemRateGacha.Data card2)
    {
        // Ascending, so the card with the lowest rate is listed first.
        return card1.ratePercent.CompareTo(card2.ratePercent);
    }

    ItemRateGacha.Data CreateDataItem(DataMemberCard _dataCard,float _rate)
    {
        ItemRateGacha.Data data = new ItemRateGacha.Data()
        {
            indexRarity = _dataCard.GetIndexRarity,
            indexColor = _dataCard.indexTypeColor,
            nameCard = _dataCard.GetNameCard,
            ratePercent = _rate,
        };
        return data;
    }

    float GetRateCard(int _amount)
    {
        // Float division scaled to a percentage; for example, an amount of 3 out of a total of 200
        // gives 1.5. A total of 0 yields infinity or NaN rather than an exception.
        return (float)_amount / (float)maxRateCard * 100;
    }

    DataMemberCard GetMemberCard(string _id)
    {
        DataMemberCard data = new DataMemberCard();
        for (int i = 0; i < listMemberCard.Count; i++)
        {
            if (listMemberCard[i].idMemberCard == _id)
            {
                data = listMemberCard[i];
                break;
            }
        }
        return data;
    }

    public void HandleClickBack()
    {
        ClosePopup(true, 0.4f);
    }
}
