/*
 * Lets the player rename a team. Init reads the current name from client data and shows it.
 * Confirm stores the new name locally, posts the rename for the team id held under "teamId", and
 * closes with the server's result flag.
 */
using UnityEngine;

public class PopupEditTeamName : PageBase
{
    private UIPopupEditTeamName uiPopupEditTeamName;

    private string nameTeam;

    public override void Init()
    {
		base.Init();
		uiPopupEditTeamName = uiBase.GetComponent<UIPopupEditTeamName>();
		nameTeam = Bank.ClientData.GetData<string>("teamName", name, true);
        uiPopupEditTeamName.Init(nameTeam);
		OpenPage();
    }

	#region Buttons

	public void OnClickConfirm(string name)
	{
        SoundControlScript.PlaySound("pressbtn");
		// The local value is written before the request, so it stays changed even if the server
		// refuses or the request fails.
		Bank.ClientData.SetData<string>("teamName", name, true);

        AssetLoading.LoadingDefault("Set team name...");
        DataAPI.DataActionEditNameTeam datatActionEditNameTeam = new DataAPI.DataActionEditNameTeam()
        {
            idTeamEdit = Bank.ClientData.GetData<string>("teamId", "", true),
            strNameEdit = name
        };

        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionEditNameTeam>("test_player_teams/API_Action_Edit_Name_Team", "p1", datatActionEditNameTeam, HandleUpdateMember, HandleFail);
    }
	private void HandleUpdateMember(bool confirm)
	{
        AssetLoading.CloseLoading();
		if (confirm)
		{
			ClosePopup(true, 0.4f);
		}
		else
		{
			ClosePopup(false, 0.4f);
		}
	}

	public void OnClickCancel()
	{
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup(false, 0.4f);
    }

    public void HandleFail(string error)
    {
        Debug.Log(error);
    }
    #endregion
}
