/*
 * Lets the player pick a language, saving each pick immediately, and closes only after one has
 * been chosen.
 */
using UnityEngine;

public class PopupLanguage : PageBase
{
	private UIPopupLanguage uiPopupLanguage;
	/// <summary>
	/// -1 means nothing has been chosen yet, and HandleConfirm ignores presses until then.
	/// </summary>
	private int indexSelect = -1;
	public override void Init()
	{
		base.Init();
		uiPopupLanguage = uiBase.GetComponent<UIPopupLanguage>();
		uiPopupLanguage.Init();
		OpenPage();
	}

	#region BTN
	public void HandleSelectLanguage( int _index )
	{
		indexSelect = _index;
		MemoryData.SaveData("language", indexSelect);
		uiPopupLanguage.SetSelect( indexSelect );
	}

	public void HandleConfirm()
	{
		if (indexSelect != -1)
		{
			ClosePopup( true , 0.4f);
		}
	}
	#endregion
}
