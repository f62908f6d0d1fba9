/*
 * Sends the code the player entered to the claim endpoint and shows the result in a popup. The
 * reward list is shown when any items come back; otherwise a message says the code cannot be used.
 * Closing either popup reinitialises the page UI for another try.
 */
using System.Collections.Generic;
using UnityEngine;

/*
! Program "Control/ControlPage/Page/PageClaimCode.cs" !

Description:

 - Plage จาก Scene Bonus Play : v0.9.10(Build 29)

*/

public class PageClaimCode : PageBase
{
    // For Control Page
    private UIPageClaimCode uiPageClaimCode;

    // Client Input
    private string code;

    // Message Not Code
    private DataStruct.DataLanguage langNotCode = new DataStruct.DataLanguage()
    {
        en = "You cannot use this code.",
        th = "คุณไม่สามารถใช้โค้ดนี้ได้",
    };

    #region ::::: INIT PAGE :::::
    public override void Init()
    {
        base.Init();

        uiPageClaimCode = uiBase.GetComponent<UIPageClaimCode>();

        code = "";

        uiPageClaimCode.Init();

        // แสดง UI Page
        OpenPage();
    }

    public void HandleOnClick(string _name)
    {
        // Empty or null input is ignored, and no request is sent.
        if(string.IsNullOrEmpty(_name))
        {
            return;
        }

        code = _name;

        DataAPI.DR_ActionClaimCode dataRequest = new DataAPI.DR_ActionClaimCode();
        dataRequest.codeClaim = code;

        AssetLoading.LoadingDefault("Getting code...");

        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.DataListItemReward, DataAPI.DR_ActionClaimCode>("test_players/API_Player_Action_ClaimCode",
                                                "p1",
                                                dataRequest,
                                                HandleParamClaimCode,
                                                HandleFail<DataAPI.DataListItemReward>);
    }

    private void HandleParamClaimCode(DataAPI.DataListItemReward _data)
	{
        AssetLoading.CloseLoading();

        // An empty reward list is the only sign of a rejected code here. The rewards reach the
        // popup through the "rewardItemList" client data entry.
        if (_data.listData.Count > 0)
        {
            // Sent to Popup
            Bank.ClientData.SetData<List<DataStruct.DataItemReward>>("rewardItemList", _data.listData);
            CallPopupPage(OrderPages.EPage.PopupGetItem, HandleClosePopUp);
        }
        else
        { 
            // Not Code
            Bank.ClientData.SetData<string>("strMessage", langNotCode.Get);
            Bank.ClientData.SetData<int>("indexTypeMessage", 1);
            // The popup reads its message text and type from client data, so both entries must be
            // set before this call.
            CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopUp);
        }
    }

    private void HandleClosePopUp(bool _isConfirm)
    {
        // Reinitialising the UI after either popup prepares the page for another code.
        uiPageClaimCode.Init();
    }

    private void HandleFail(string _error)
    {
        Debug.Log("Fail : " + _error);
    }

    #endregion
}
