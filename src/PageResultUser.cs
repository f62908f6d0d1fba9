/*
 * Shows the player's experience gain and item drops after a song through a chain of server calls.
 * It fetches the player, adds experience for the level if the player is below max level, then
 * requests item drops, and the drop response fills the UI. After the page opens, CheckExpUpdate
 * animates the gain one bar at a time, calling itself back through the UI until nothing is left.
 * The OK button checks for bonus member cards and leads to the team experience page, through a
 * drop popup when cards dropped.
 */
using static DataAPI;
using DataStruct;
using System.Collections.Generic;
using UnityEngine;

public class PageResultUser : PageBase
{
    // Data
    private UIPageResultUser uiPageResultUser;
    public UIPageResultUser.Data dataUI;
    /// <summary>
    /// Experience still to animate, reduced as CheckExpUpdate spends it.
    /// </summary>
    private float expPlus = 0;
    private float maxExp;
    /// <summary>
    /// Amount animated in the current step, capped at what fills the current bar.
    /// </summary>
    private float currentUpExp;
    /// <summary>
    /// Read from the store in Init and sent with the drop request.
    /// </summary>
    private int coinsBonus;

    private DataSongLevel dataSongLevel;
    private DataSongPlay dataSongPlay;

    public DataPlayer dataPlayer;
    private GamePlayScore.DataScorePlay dataScorePlay;

    private List<DataStruct.DataItemReward> listsItemReward;
    public List<DataPlayerMemberCard> listCardMember;

    /// <summary>
    /// Sent with the drop request, then reset to false in the store once the drop-card check
    /// returns.
    /// </summary>
    public bool isUseCoinX;

    private bool isLevelUp;

    // Functions

    public override void Init()
    {
        base.Init();

        uiPageResultUser = uiBase.GetComponent<UIPageResultUser>();

        dataScorePlay = Bank.ClientData.GetData(new GamePlayScore.DataScorePlay(), true);
        dataSongLevel = Bank.ClientData.GetData("songLevel", new DataSongLevel(), true);
        dataSongPlay = Bank.ClientData.GetData("songPlay", new DataSongPlay(), true);

        coinsBonus = Bank.ClientData.GetData("coinBonusSkill", coinsBonus, true);

        isLevelUp = false;

        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1",
            HandleDataPlayer, HandleFail);

        isUseCoinX = Bank.ClientData.GetData("isCoinsSelect", isUseCoinX, true);
    }

    private void HandleDataPlayer(PlayerDataPlayer _dataPlayer)
    {
        dataPlayer = _dataPlayer.data;

        // The exp update is skipped at max level, but both paths reach ActionDropItemReward.
        if(dataPlayer.levelPlayer < constantValue.maxLevelPlayer)
        {
            DataActionUpdateExpPlayer data = new DataActionUpdateExpPlayer();
            data.idSongLevel = dataSongLevel.idSongLevel;
            Bank.ConnectAPI.RequestAPIAction("test_players/API_Action_Update_Exp_Player", "p1", data,
                HandleActionUpExp, HandleFail);
        }
        else
        {
            ActionDropItemReward();
        }
    }

    private void HandleActionUpExp(bool _isComplete)
    {
        ActionDropItemReward();
    }

    private void ActionDropItemReward()
    {
        DR_ActionDropItemReward data = new DR_ActionDropItemReward();
        data.idSongLevel = dataSongLevel.idSongLevel;
        data.isUseCoupon = isUseCoinX;
        data.coinBonus = coinsBonus;
        data.missNote = dataScorePlay.miss;
        Bank.ConnectAPI.RequestAPIParamPlayer<DataListItemReward, DR_ActionDropItemReward>("test_player_items/API_Player_Action_Drop_Item_Reward", "p1", data,
            HandleActionDropItem, HandleFail);
    }

    private void HandleActionDropItem(DataListItemReward _data)
    {
        listsItemReward = _data.listData;

        #region UI

        dataUI = new UIPageResultUser.Data();

        // Picks the gain shown from level index 0 to 3; any other index leaves the earlier value,
        // which is 0 on a fresh page.
        if (dataSongLevel.indexLevel == 0)
        {
            expPlus = constantValue.expPlayerEasy;
        }
        else if (dataSongLevel.indexLevel == 1)
        {
            expPlus = constantValue.expPlayerNormal;
        }
        else if (dataSongLevel.indexLevel == 2)
        {
            expPlus = constantValue.expPlayerHard;
        }
        else if (dataSongLevel.indexLevel == 3)
        {
            expPlus = constantValue.expPlayerExpert;
        }

        // Players at max level were granted no experience.
        if (dataPlayer.levelPlayer >= constantValue.maxLevelPlayer)
        {
            expPlus = 0;
        }

        // Every level uses the same bar size.
        maxExp = constantValue.maxExpPlayer;

        dataUI.NameAlbum = dataSongPlay.dataSong.nameSong.Get;
        dataUI.LevelSelectMode = dataSongLevel.indexLevel;
        dataUI.LevelUser = dataPlayer.levelPlayer;
        dataUI.ExpCurrent = dataPlayer.currentExp;
        dataUI.ExpPlus = expPlus;
        dataUI.ExpMax = maxExp;

        for (int i = 0; i < listsItemReward.Count; i++)
        {
            ItemPrefab.Data data = new ItemPrefab.Data();
            data.id = listsItemReward[i].idRewardItem;
            data.amount = listsItemReward[i].amount;
            // Each thumbnail goes to that item's own texture handler, so the item can be listed
            // before its image has loaded.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", listsItemReward[i].dataItem.loadNameThumbnail,
                data.itemTexture.HandleTexture2D, HandleFail);
            dataUI.dataUiItemDrop.Add(data);
        }
        uiPageResultUser.Init(dataUI);

        OpenPage();
        
        // CheckExpUpdate starts 1.5 s after the page opens, and Invoke finds it by name.
        Invoke("CheckExpUpdate", 1.5f);

        #endregion
    }

    #region OnClick

    #region Page EResultUser

    /// <summary>
    /// Asks the server whether this play dropped member cards.
    /// </summary>
    public void OnClickOk()
    {
        SoundControlScript.PlaySound("pressbtn");
        AssetLoading.LoadingDefault("Checking drop bonus card...");
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListMemberCard>("test_player_member_cards/API_Player_Check_Drop_Card", "p1",
            HandleCheckDropCrad, HandleFail);
    }

    private void HandleCheckDropCrad(PlayerDataListMemberCard _data)
    {
        AssetLoading.CloseLoading();

        listCardMember = _data.listData;

        // The coin option is cleared in the store whatever the result.
        isUseCoinX = false;
        Bank.ClientData.SetData("isCoinsSelect", isUseCoinX, true);

        if (listCardMember.Count > 0)
        {
            // Dropped cards are stored for the popup, and closing it with either choice leads to
            // the team experience page.
            Bank.ClientData.SetData("listCardDrop", listCardMember, true);
            CallPopupPage(OrderPages.EPage.PopUpDropCard, HandleClosePopup);
        }
        else
        {
            ClosePage(OrderPages.EPage.PageResultExpTeam, OrderPages.EScene.ResultScore);
        }
    }

    public void HandleClosePopup(bool confirm)
    {
        ClosePage(OrderPages.EPage.PageResultExpTeam, OrderPages.EScene.ResultScore);
    }

    public void HandleClosePopUplevelUp(bool _confirm)
    {
    }

    #endregion

    #endregion

    public void HandleFail(string _handle)
    {
        Debug.Log("Fail : " + _handle);
    }

    private void HandleFailPlayer(string _handle)
    {
    }

    /// <summary>
    /// Animates one step of the gain. With bar 100, current 80 and gain 50, step one animates 20 to
    /// a full bar, levels up to a new bar at 0 and opens the level-up popup with 30 left. Step two
    /// animates 30 and ends at 30, and a last step of 0 stops. The UI calls this again only after a
    /// step above zero.
    /// </summary>
    public void CheckExpUpdate()
    {
        float max = maxExp - dataUI.ExpCurrent;
        if (expPlus > max)
        {
            currentUpExp = max;
            expPlus -= max;
        }
        else
        {
            currentUpExp = expPlus;
            expPlus = 0;
        }
        dataUI.animdata = new UIUpdateGate.AnimData()
        {
            ExpCurrent = dataUI.ExpCurrent + currentUpExp,
            LevelUser = dataUI.LevelUser,
            ExpMax = dataUI.ExpMax
        };

        // expPlus is never negative here, so this always runs, including one last pass with zero
        // remaining, which shows the final level and calls nothing back, so the bar stops there.
        if (expPlus >= 0)
        {
            uiPageResultUser.AnimExpUp(dataUI.animdata, currentUpExp > 0 ? CheckExpUpdate : (System.Action)null);
        }

        // A full bar raises the level and restarts at 0, opening the level-up popup once for each
        // level gained.
        if (dataUI.ExpCurrent + currentUpExp >= dataUI.ExpMax)
        {
            dataUI.LevelUser++;
            dataUI.ExpCurrent = 0;
            isLevelUp = true;

            CallPopupPage(OrderPages.EPage.PopupLevelUp, HandleClosePopUplevelUp);
        }
        else
        {
            dataUI.ExpCurrent = dataUI.ExpCurrent + currentUpExp;
        }
    }
}
