/*
 * Runs the top status bar. Init hides the bar and requests constant values; when they arrive,
 * RefreshAPI clears the view and requests player data. That response stores the player, runs any
 * one-shot refresh callback, builds the display data from player and constant values, starts the
 * rank icon load and opens the bar. The coin and diamond buttons store a shop tab index and a
 * localized message in ClientData and open a message box, and a confirm closes the owning page
 * toward the shop. The energy button passes current energy to its popup and refreshes when the
 * popup reports a change.
 */
using UnityEngine;


public class TopBarMenu : PageBase
{
    private UITopBarMenu uiTopBarMenu;
    public UITopBarMenu.DataTop dataUI;
    public DataAPI.PlayerDataPlayer playerData;
    private OrderPages.DataPage dataPage;
    private System.Action callbackRefresh;

    private DataStruct.DataLanguage langCoin = new DataStruct.DataLanguage
    {
        en = "Do you want to go to Shop to add more coins?",
        th = "คุณต้องการไปที่ร้านค้า เพื่อเพิ่มเหรียญหรือไม่?",
    };

    private DataStruct.DataLanguage langDiamond = new DataStruct.DataLanguage
    {
        en = "Do you want to go to Shop to add more diamonds?",
        th = "คุณต้องการไปที่ร้านค้า เพื่อเพิ่มเพชรหรือไม่?",
    };

    public override void Init()
    {
        uiTopBarMenu = uiBase.GetComponent<UITopBarMenu>();
        isBackPage = false;
        SetActiveUI(false);
        Bank.ConnectAPI.RequestAPI<DataAPI.DataConstantValue>("test_constant_values/API_Data_ConstantValue", new System.Action<DataAPI.DataConstantValue>(HandleConstantValue), new System.Action<string, string, DataAPI.DataConstantValue>(this.HandleFail<DataAPI.DataConstantValue>));
    }

    public void InitUI(OrderPages.DataPage _dataPage)
    {
        dataPage = _dataPage;
        // The owning page's order is copied so the coin and diamond buttons can tell when the shop
        // is already showing.
        pageOrder = dataPage.scriptObj.pageOrder;
        
    }

    protected override void HandleConstantValue(DataAPI.DataConstantValue _data)
    {
        // Base handling runs before the refresh, so the display data built later from
        // constantValue follows it.
        base.HandleConstantValue(_data);
        RefreshAPI();
    }

    public override void OpenPage()
    {
        if (uiBase.gameObject.activeSelf)
            return;

        SetActiveUI(true);
        uiBase.OpenUI(OpenUIFinish);
    }

    protected override void OpenFinish()
    {
    }

    public void RefreshAPI(System.Action _callback = null)
    {
        // Returns early until Init has found the view component.
        if (uiTopBarMenu == null)
            return;
        
        callbackRefresh = _callback;
        // The view is cleared to empty data while the player request is pending.
        dataUI = new UITopBarMenu.DataTop();
        uiTopBarMenu.Init(dataUI);
        playerData = new DataAPI.PlayerDataPlayer();
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", new System.Action<DataAPI.PlayerDataPlayer>(this.HandleLoadPlayerDataPlayer), new System.Action<string, string, DataAPI.PlayerDataPlayer>(this.HandleFail<DataAPI.PlayerDataPlayer>));
    }

    public void HandleLoadPlayerDataPlayer(DataAPI.PlayerDataPlayer _dataPlayer)
    {
        playerData = _dataPlayer;
        // The caller's callback runs before the view is rebuilt from the new data.
        if (callbackRefresh != null)
        {
            callbackRefresh();
        }
        OnClickLoadPlayerData();
    }

    public void OnClickLoadPlayerData()
    {
        DataStruct.DataPlayer v_data = playerData.data;

        dataUI = new UITopBarMenu.DataTop {
            Name = v_data.namePlayer,
            Level = v_data.levelPlayer,
            Diamond = v_data.diamond,
            Money = v_data.coin,
            CurrentEnergy = v_data.currentEnergy,
            MaxEnergy = v_data.maxEnergy,
            EnRegenAmount = constantValue.plusEnergy,
            currentExp = v_data.currentExp,
            secTimeEnergy = v_data.secTime,
            RegenTimeDefault = constantValue.timeEnergy,
            maxExp = constantValue.maxExpPlayer,
        };

        // The icon arrives asynchronously into the new dataUI's TextureRank, while the view is
        // initialized right away without waiting for it.
        Bank.ConnectTexture2D.LoadTexture2D("iconCardMember", v_data.dataMemberCard.loadNameIcon, dataUI.TextureRank.HandleTexture2D, this.HandleFailLoadImage);

        uiTopBarMenu.Init(dataUI);
        OpenPage();
    }

    void HandleFailLoadImage(string _error)
    {
        Debug.Log(_error);
    }

    public void OnClickDiamondBtn()
    {
        // Opening a shop prompt while already on the shop would do nothing useful, so the click is
        // ignored.
        if (pageOrder == OrderPages.EPage.PageShop)
        {
            return;
        }

        SoundControlScript.PlaySound("pressbtn", false, -1f);
        // Index 0 is stored for the diamond prompt and index 1 for the coin prompt, along with the
        // matching message in the current language.
        Bank.ClientData.SetData<int>("selectedIndex", 0, true);
        Bank.ClientData.SetData<string>("strMessage", langDiamond.Get, true);
        CallPopupPage(OrderPages.EPage.PopupMessageBox, new System.Action<bool>(HandleClosePopupShop));
    }

    public void OnClickMoneyBtn()
    {
        if (pageOrder == OrderPages.EPage.PageShop)
        {
            return;
        }

        SoundControlScript.PlaySound("pressbtn", false, -1f);
        Bank.ClientData.SetData<int>("selectedIndex", 1, true);
        Bank.ClientData.SetData<string>("strMessage", langCoin.Get, true);
        CallPopupPage(OrderPages.EPage.PopupMessageBox, new System.Action<bool>(HandleClosePopupShop));
    }

    public void OnClickEnergyBtn()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1f);
        // The popup receives the energy value from the last loaded player data.
        Bank.ClientData.SetData<int>("currentEnergy", playerData.data.currentEnergy, true);
        CallPopupPage(OrderPages.EPage.PopupUseBottleEnergy, new System.Action<bool>(HandlePopupUseEnergy));
    }

    void HandlePopupUseEnergy(bool _isRefresh)
    {
        if (_isRefresh)
        {
            RefreshAPI();
        }
    }

    void HandleClosePopupShop(bool confirm)
    {
        // Navigates only on confirm, and checks the shop case again in case the page changed while
        // the popup was open.
        if(confirm && pageOrder != OrderPages.EPage.PageShop)
        {
            dataPage.scriptObj.ClosePage(OrderPages.EPage.PageShop, OrderPages.EScene.Gacha, 0.4f, false);
        }
    }

    public void HandleFail(string error)
    {
        print(error);
    }

    public override void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4f, bool _isUpdateBack = false)
    {
        // Dropping the pending callback keeps a late player response from invoking a caller after
        // the bar has closed.
        callbackRefresh = null;
        uiBase.CloseUI(CloseUIFinish);
    }

    protected override void CloseFinish()
    {
        SetActiveUI(false);
    }
}
