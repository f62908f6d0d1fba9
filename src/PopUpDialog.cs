/*
 * Shows a tutorial dialog spoken by the player's chosen character. LoadDialog takes the tutorial
 * content from shared client data and the character's name and image from local storage. If no
 * name is stored, it fetches player data first, caches name and image, then builds the UI. Closing
 * reports false when the dialog finishes and true when the locked click area is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpDialog : PageBase
{
    private UIPopupDialog uiPopUpDialog;
    public UIPopupDialog.Data dataUi;

    private DataStruct.DataTutorial dataTutorial;

    private string loadNameImage;
    private string nameCharacter;

    public override void Init()
    {
        base.Init();

        uiPopUpDialog = uiBase.GetComponent<UIPopupDialog>();

        LoadDialog();
    }

    /// <summary>
    /// The empty override replaces the base tutorial check for this page.
    /// </summary>
    protected override void CheckTutorial()
	{
	}
    #region Load UI

    private void LoadDialog()
    {

		dataUi = new UIPopupDialog.Data();

        dataTutorial = Bank.ClientData.GetData<DataStruct.DataTutorial>("dataTutorial", dataTutorial, false) ;
		nameCharacter = MemoryData.LoadDataString("nameCharacterSelect", "");
		loadNameImage = MemoryData.LoadDataString("imageCharacterSelect", "");

		// Only the name decides whether the cache is used, so a stored name with an empty image
		// key still skips the request.
		if (!string.IsNullOrEmpty(nameCharacter))
        {
			SetUI();
        } else
        {
			LoadDataPlayer();
		}
    }

    private void LoadDataPlayer()
    {
		Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleDataPlayer, HandleFail);
	}

    private void HandleDataPlayer(DataAPI.PlayerDataPlayer _data)
    {
		nameCharacter = _data.data.dataMemberCard.dataCharacter.nameCharacter;
		loadNameImage = _data.data.dataMemberCard.dataCharacter.loadNameImage;

		MemoryData.SaveData("nameCharacterSelect", nameCharacter);
		MemoryData.SaveData("imageCharacterSelect", loadNameImage);

		SetUI();
	}

    private void SetUI()
    {
		dataUi.listDataContent = dataTutorial.listContent;
		dataUi.nameMember = nameCharacter;
		dataUi.rectClick = dataTutorial.rectClick;
		dataUi.isLockClick = dataTutorial.isLockClick;

		Bank.ConnectTexture2D.LoadTexture2D("imageCharacterGuide", loadNameImage, dataUi.memberTexture.HandleTexture2D, HandleFail);

		uiPopUpDialog.Init(dataUi);

		OpenPage();
	}
    #endregion

    #region Button

    public void OnFinishDialog()
    {
		ClosePopup(false, 0.4f);
    }
    public void OnClickBtnLock()
    {
		ClosePopup(true, 0.4f);
    }
    #endregion
    private void HandleFail(string _error)
    {

    }
}
