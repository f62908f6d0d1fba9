/// <summary>
/// Item types and deal groups, cast to int where they are compared with DataItem.indexType and
/// DataItemDeal.indexDeal.
/// </summary>
public class EnumManager
{
    public enum TYPE_ITEM
    {
        Coin = 1,
        Diamond = 2,
        Energy = 3,
        Coupon = 4,
        EvolutionMember = 5,
        BackgroundLobby = 10,
        StagePlay = 12,
        Dub = 14
    }

    public enum GROUP_DEAL
    {
        BuyItem = 0
    }
}
