/*
 * After a level up, fetches player data and shows the energy and card-slot limits before and
 * after. The earlier values are derived by subtracting the per-level increase constants from the
 * current maxima.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupLevelUp : PageBase
{
    private UIPopupLevelup uiPopupLevelUp;
    public UIPopupLevelup.Data dataUi;

    public DataStruct.DataPlayer dataPlayer;

    public override void Init()
    {
        base.Init();

        uiPopupLevelUp = uiBase.GetComponent<UIPopupLevelup>();

        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleDataPlayer, HandleFail);
    }

    private void HandleDataPlayer(DataAPI.PlayerDataPlayer _dataplayer)
    {
        dataPlayer = _dataplayer.data;

        SetDataUi();
    }

    private void SetDataUi()
    {
        dataUi = new UIPopupLevelup.Data();

        // Example: maxEnergy 60 and upEnergyPlayer 5 show 55 before and 60 after; card slots are
        // derived the same way.
        dataUi.currentEnergyPlayer = dataPlayer.maxEnergy - constantValue.upEnergyPlayer;
        dataUi.currentCardSlotPlayer = dataPlayer.limitCard - constantValue.upMaxCardPlayer;

        dataUi.upEnergyPlayer = dataPlayer.maxEnergy;
        dataUi.upCardSlot = dataPlayer.limitCard;

        uiPopupLevelUp.Init(dataUi);

        OpenPage();
    }

    public void OnClickOkBtn()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup(true, 0.4f);
    }

    private void HandleFail(string _error)
    {
        Debug.Log("Error : " + _error);
    }
}
