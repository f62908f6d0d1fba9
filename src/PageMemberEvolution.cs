/*
 * Runs the star-evolution screen for one member card. On entry it fetches the player's data and
 * evolution items and shows the no-card layout. Picking a card fetches its evolution data, then
 * the card-model record, then the model bundle; only after the model is placed is the layout
 * rebuilt with current and next-star stats, item slots, price and upgrade-button state. The
 * upgrade button rechecks the same rules and stores the items to spend before opening the
 * upgrade-star popup, whose confirmation moves on to the star animation page.
 */
using UnityEngine;
using System.Collections.Generic;
using Bank;

public class PageMemberEvolution : PageBase
{
    private UIPageMemberEvolution uiPageMemberEvolution;
    private UIPageMemberEvolution.Data dataUI;
    /// <summary>
    /// The selected card as stored; an empty idPlayerMemberCard means no card has been picked yet.
    /// </summary>
    public DataStruct.DataPlayerMemberCard dataPlayerCardMember;
    /// <summary>
    /// Second read of the selected card with its star raised by one; its stats fill the upgrade
    /// side of the comparison, and its star sets the price.
    /// </summary>
    private DataStruct.DataPlayerMemberCard dataPlayerCardMember2;
    public List<DataStruct.DataPlayerItem> playerItemDataList;
    /// <summary>
    /// Items to spend: one entry for each required evolution item found in the player's list, with
    /// amountItem set to the required amount.
    /// </summary>
    public List<DataStruct.DataPlayerItem> itemToSentList;
    private DataAPI.PlayerDataPlayer playerData;
    private EmoteCharacter emoteCharacter;
    /// <summary>
    /// Recomputed in OnLoadItemList whenever a card is selected; stays 0 until then.
    /// </summary>
    int priceEvolution;

    private DataStruct.DataLanguage langWarning = new DataStruct.DataLanguage() 
    {
        en = "Not enough money to star character evolution.",
        th = "เงินไม่เพียงพอสำหรับการพัฒนาดาวตัวละคร"
    };

    /// <summary>
    /// Reasons shown beside a disabled upgrade button, indexed in OnLoadItemList: 0 for the star
    /// cap, 1 for a level below maximum, 2 for missing items.
    /// </summary>
    private DataStruct.DataLanguage[] strGuides = new DataStruct.DataLanguage[3] 
    {
        new DataStruct.DataLanguage()
        {        
            en = "Limit Max Level",
            th = "ระดับดาวตัวละครสูงสุดแล้ว"
        },
        new DataStruct.DataLanguage()
        {
            en = "Not enough level",
            th = "เลเวลตัวละครยังไม่ถึงค่าสูงสุด"
        },
        new DataStruct.DataLanguage()
        {
            en = "Not enough item",
            th = "ไอเท็มที่ใช้เพิ่มระดับดาวไม่เพียงพอ"
        }
    };

    /// <summary>
    /// Fresh empty card objects make the first OnLoadItemList take its no-card branch.
    /// </summary>
    public override void Init()
    {
        base.Init();
        uiPageMemberEvolution = uiBase.GetComponent<UIPageMemberEvolution>();
        dataUI = new UIPageMemberEvolution.Data();
        dataPlayerCardMember = new DataStruct.DataPlayerMemberCard();
        dataPlayerCardMember2 = new DataStruct.DataPlayerMemberCard();
        playerItemDataList = new List<DataStruct.DataPlayerItem>();
        itemToSentList = new List<DataStruct.DataPlayerItem>();
        priceEvolution = 0;
        AssetLoading.LoadingDefault("Load data member upgrade star...");
        RefreshAPI();
    }

    /// <summary>
    /// Starts the chain of player data, then evolution item list, then OnLoadItemList.
    /// </summary>
    public void RefreshAPI()
    {
        ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail<DataAPI.PlayerDataPlayer>);
    }

    public void HandleLoadPlayerData(DataAPI.PlayerDataPlayer _playerData)
    {
        playerData = _playerData;
        ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Evolution", "p1", HandleLoadPlayerItemDataList, HandleFail<DataAPI.PlayerDataListItem>);
    }

    public void HandleLoadPlayerItemDataList(DataAPI.PlayerDataListItem _playerDataList)
    {
        playerItemDataList = _playerDataList.listData;
        OnLoadItemList();
    }

    public void SetUINonCard()
    {
        dataUI = new UIPageMemberEvolution.Data();
        uiPageMemberEvolution._Init(dataUI, UIPageMemberEvolution.TypeDisplay.EvolutionNonCard);
        uiPageMemberEvolution._SetUpgradeBtn(false, "");
    }

    private void LoadDataEvolution(string _id)
    {
        AssetLoading.LoadingDefault("Load data evolution...");
        DataAPI.DR_DataEvolutionCard requestModel = new DataAPI.DR_DataEvolutionCard();
        requestModel.idEvolutionCard = _id;
        ConnectAPI.RequestAPIParam<DataAPI.DataEvolutionCard, DataAPI.DR_DataEvolutionCard>("test_evolution_cards/API_Data_EvolutionCard", requestModel, HandleDataEvolutionCard, HandleFail<DataAPI.DataEvolutionCard>);
    }

    /// <summary>
    /// Attaches the fetched evolution data to the selected card and goes on to the model load; the
    /// layout is rebuilt only once the model is in place.
    /// </summary>
    private void HandleDataEvolutionCard(DataAPI.DataEvolutionCard _data)
    {
        dataPlayerCardMember.dataMemberCard.dataEvolutionCard = _data.data;
        LoadModel();
    }

    /// <summary>
    /// Rebuilds the whole layout from the current fields. It runs after the item list loads and
    /// again after every model load.
    /// </summary>
    public void OnLoadItemList()
    {
        if (!string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
        {
            // The price grows with the next star and the rarity index. A card going to star 3 with
            // rarity index 1 costs 3 * (1 + 1) = 6 times constantValue.coinEvolution, for example
            // 600 when that is 100.
            priceEvolution = (dataPlayerCardMember2.star * (dataPlayerCardMember.dataMemberCard.GetIndexRarity + 1))* constantValue.coinEvolution;
            dataUI = new UIPageMemberEvolution.Data()
            {
                CurrentStar = dataPlayerCardMember.star,
                CurrentLevel = dataPlayerCardMember.GetMaxLevel,
                CurrentPower = dataPlayerCardMember.GetPowerCardPlayer,
                CurrentMental = dataPlayerCardMember.GetHpCardPlayer,
                UpgradeStar = dataPlayerCardMember2.star,
                UpgradeLevel = dataPlayerCardMember2.GetMaxLevel,
                UpgradePower = dataPlayerCardMember2.GetPowerCardPlayer,
                UpgradeMental = dataPlayerCardMember2.GetHpCardPlayer,
                datauicardmember = new UICardMember.Data
                {
                    IdCard = dataPlayerCardMember.idPlayerMemberCard,
                    LevelCard = dataPlayerCardMember.level,
                    RareRityCard = dataPlayerCardMember.dataMemberCard.GetIndexRarity,
                    EnchanceCard = dataPlayerCardMember.enhance,
                    StarCard = dataPlayerCardMember.star,
                    ColorCard = dataPlayerCardMember.dataMemberCard.indexTypeColor,
                    isLock = dataPlayerCardMember.isLock,
                    isTeam = false
                },
                UpgradePrice = priceEvolution,
                listDataSlot = new List<UpgradeItemSlot.Data>()
            };
            // Below maximum level, the next-star power and mental values are shown as 0.
            if (dataPlayerCardMember.level < dataPlayerCardMember.GetMaxLevel)
            {
                dataUI.UpgradePower = 0;
                dataUI.UpgradeMental = 0;
            }

            ConnectTexture2D.LoadTexture2D("thumbnailCardMember", dataPlayerCardMember.dataMemberCard.loadNameThumbnail, dataUI.datauicardmember.ImgCharCard.HandleTexture2D, HandleFail);
            itemToSentList = new List<DataStruct.DataPlayerItem>();
            // Each required evolution item gets one slot: requestItem comes from the card's
            // evolution list, and currentItem stays 0 unless the player's item list contains that
            // item.
            foreach (DataStruct.DataItem _dataItemGame in dataPlayerCardMember.GetDataItemsEvolution.listItem)
            {
                UpgradeItemSlot.Data dataSlot = new UpgradeItemSlot.Data()
                {
                    idItem = _dataItemGame.idItem,
                    currentItem = 0,
                    requestItem = dataPlayerCardMember.GetDataItemsEvolution.GetAmountItem(_dataItemGame.idItem)
                };
                ConnectTexture2D.LoadTexture2D("thumbnailItem", _dataItemGame.loadNameThumbnail, dataSlot.helperTexture.HandleTexture2D, HandleFail);
                
                foreach (DataStruct.DataPlayerItem _dataItemPlayer in playerItemDataList)
                {
                    if (_dataItemGame.idItem == _dataItemPlayer.dataItem.idItem)
                    {
                        dataSlot.currentItem = _dataItemPlayer.amountItem;
                        // The queued entry carries the required amount, not the owned amount.
                        itemToSentList.Add(new DataStruct.DataPlayerItem() { dataItem = _dataItemPlayer.dataItem, amountItem = dataSlot.requestItem });
                    }
                }
                dataUI.listDataSlot.Add(dataSlot);
            }
        }

        // With no card selected, the slots are emptied and the button is disabled with no reason
        // text.
        if (string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
        {
            dataUI.listDataSlot = new List<UpgradeItemSlot.Data>();
            uiPageMemberEvolution._Init(dataUI, UIPageMemberEvolution.TypeDisplay.EvolutionNonCard);
            uiPageMemberEvolution._SetUpgradeBtn(false, "");
        }
        else
        {
            uiPageMemberEvolution._Init(dataUI, UIPageMemberEvolution.TypeDisplay.Evolution);
            // The checks run in order and each failing one overwrites strDetail, so the last one
            // wins. For example, a five-star card below maximum level shows strGuides[1], not
            // strGuides[0].
            bool isUpgrade = true;
            string strDetail = "";
            foreach (UpgradeItemSlot.Data _data in dataUI.listDataSlot)
            {
                if (_data.currentItem < _data.requestItem)
                {
                    isUpgrade = false;
                    strDetail = strGuides[2].Get;
                    break;
                }
            }

            // Five stars is the cap, and OnClickUpgradeStar checks the same bound.
            if (dataPlayerCardMember.star >= 5)
            {
                isUpgrade = false;
                strDetail = strGuides[0].Get;
            }

            if (dataPlayerCardMember.level < dataPlayerCardMember.GetMaxLevel)
            {
                isUpgrade = false;
                strDetail = strGuides[1].Get;
            }

            uiPageMemberEvolution._SetUpgradeBtn(isUpgrade, strDetail);
        }

        // OpenPage is called on every rebuild, not only the first.
        AssetLoading.CloseLoading();
        OpenPage();
    }

    public void OnClickSelectmember(string memberId)
    {
        SoundControlScript.PlaySound("pressbtn");
        ClientData.SetData("pageType", "star", true);
        CallPopupPage(OrderPages.EPage.PopUpSelectMember, HandleClosePopUpSelectMember);
    }

    /// <summary>
    /// The selected card is read twice from ClientData and star++ is applied through
    /// dataPlayerCardMember2. The evolution data is then requested by the card's idEvolutionCard.
    /// </summary>
    public void HandleClosePopUpSelectMember(bool confirm)
    {
        if (confirm)
        {
            dataPlayerCardMember = ClientData.GetData("playerMemberCardSelected", new DataStruct.DataPlayerMemberCard());
            dataPlayerCardMember2 = ClientData.GetData("playerMemberCardSelected", new DataStruct.DataPlayerMemberCard());
            dataPlayerCardMember2.star++;
            LoadDataEvolution(dataPlayerCardMember.dataMemberCard.dataEvolutionCard.idEvolutionCard);
        }
    }

    /// <summary>
    /// Requests the card-model record for the bundle name set here; the reply supplies the bundle
    /// and version used by the asset load.
    /// </summary>
    private void LoadModel()
    {
        DataAPI.DR_DataCardModel requestModel = new DataAPI.DR_DataCardModel();
        requestModel.nameAssetBundle = "asset_mc";
        ConnectAPI.RequestAPIParam<DataAPI.DataCardModel, DataAPI.DR_DataCardModel>("test_card_models/API_Data_CardModel", requestModel, HandleDataCardModel, HandleFail<DataAPI.DataCardModel>);
    }

    private void HandleDataCardModel(DataAPI.DataCardModel _data)
    {
        // The prefab named by the card's nameAssetModel is loaded from the bundle in the reply at
        // the reply's version, with progress passed to the loading overlay.
        ConnectAssetBundles.LoadAssetBundle<GameObject>("assetModelCharacter"
                                                        , _data.data.loadNameAssetModel
                                                        , dataPlayerCardMember.dataMemberCard.nameAssetModel
                                                        , _data.data.versionAsset
                                                        , AssetLoading.HandleLoading
                                                        , HandleLoadModelComplete
                                                        , HandleAssetFail<GameObject>);
    }

    /// <summary>
    /// Any earlier model is destroyed first so only one stays in the scene. The new one is placed,
    /// given the card's rarity and current star, and set to idle before the layout is rebuilt.
    /// </summary>
    private void HandleLoadModelComplete(GameObject _obj)
    {
        AssetLoading.CloseLoading();
        if (emoteCharacter != null)
        {
            Destroy(emoteCharacter.gameObject);
        }
        emoteCharacter = Instantiate<GameObject>(_obj).GetComponent<EmoteCharacter>();
        emoteCharacter.gameObject.SetActive(true);
        emoteCharacter.gameObject.transform.position = new Vector3(12, 6, 50);
        emoteCharacter.gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
        emoteCharacter.SetRarityModel(dataPlayerCardMember.dataMemberCard.GetIndexRarity);
        emoteCharacter.SetStarModel(dataPlayerCardMember.star);
        emoteCharacter.PlayAnim(EmoteCharacter.ENameAnimation.Idle02.ToString());
        OnLoadItemList();
    }

    /// <summary>
    /// Rechecks the star cap and the level rule. With enough coins and every slot filled, it stores
    /// itemToSentList as playerItemDataList and opens the upgrade-star popup; with too few coins it
    /// shows langWarning. A missing item returns before the sound at the end, while every other
    /// path plays it.
    /// </summary>
    public void OnClickUpgradeStar()
    {
        if (dataPlayerCardMember.star < 5 && dataPlayerCardMember.level >= dataPlayerCardMember.GetMaxLevel)
        {
            if (playerData.data.coin >= priceEvolution)
            {
                foreach (UpgradeItemSlot.Data _data in dataUI.listDataSlot)
                {
                    if (_data.currentItem < _data.requestItem)
                    {
                        return;
                    }
                }
                ClientData.SetData("playerItemDataList", itemToSentList, true);
                CallPopupPage(OrderPages.EPage.PopupUpgradeStar, HandleClosePopupUpgradeStar);
            }
            else
            {
                ClientData.SetData("strMessage", langWarning.Get, true);
                ClientData.SetData("indexTypeMessage", 1, true);
                CallPopupPage(OrderPages.EPage.PopupMessageBox);
            }
        }
        SoundControlScript.PlaySound("clickupgrade");
    }

    /// <summary>
    /// Confirm reloads from the API; any other close only rebuilds the layout.
    /// </summary>
    private void HandleCloseMessageBox(bool confirm)
    {
        if (confirm)
        {
            RefreshAPI();
        }
        else
        {
            OnLoadItemList();
        }
    }

    /// <summary>
    /// Only a confirmed upgrade moves on to the star animation page.
    /// </summary>
    public void HandleClosePopupUpgradeStar(bool confirm)
    {
        if (confirm)
        {
            ClosePage(OrderPages.EPage.PageUpgradeStarAnim);
        }
    }

    /// <summary>
    /// Hides the model rather than destroying it before the base close.
    /// </summary>
    protected override void CloseFinish()
    {
        if (emoteCharacter != null)
        {
            emoteCharacter.gameObject.SetActive(false);
        }

        base.CloseFinish();
    }

    public void HandleFail(string error)
    {
        print(error);
    }
}
