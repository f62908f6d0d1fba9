/*
 * Lets the player choose how many tickets to use, from 1 up to the lower of the stored
 * "ticketAmount" and 10, and on confirm writes the choice back under the same key.
 */
using UnityEngine;

public class PopupTicket : PageBase {
	private UIPopupTicket uiPopupTicket;
	public UIPopupTicket.Data dataUI;
	private int indexType;
	private int amount;
	private int maxAmount;

	public override void Init () {
		base.Init ();
		uiPopupTicket = uiBase.GetComponent<UIPopupTicket> ();
		dataUI = new UIPopupTicket.Data ();

		amount = 1;
		maxAmount = Bank.ClientData.GetData<int> ("ticketAmount", 0);
		indexType = Bank.ClientData.GetData<int> ("indexTypeTicket", 0);

		OnLoadUI ();
	}


	void OnLoadUI () {
		dataUI.indexTicket = indexType;
		dataUI.amount = amount;
	
		uiPopupTicket.Init (dataUI);
		OpenPage ();
	}

	public void OnClickPlus () {
		SoundControlScript.PlaySound ("ticketgacha", false);
		// For example, with a max of 3 the count goes 1, 2, 3 and stops; a max of 25 stops at 10;
		// a max of 0 keeps it at 1.
		if (amount < maxAmount && amount < 10) {
			amount++;
			OnLoadUI();
		}
	}

	public void OnClickMinus () {
		SoundControlScript.PlaySound ("ticketgacha", false);
		// Checks dataUI.amount, which OnLoadUI keeps equal to amount.
		if (dataUI.amount > 1) {
			amount--;
			OnLoadUI ();
		}
	}

	public void OnClickConfirm () {
		SoundControlScript.PlaySound ("pressbtn", false);
		// Replaces the available count stored under "ticketAmount" with the chosen count.
		Bank.ClientData.SetData<int> ("ticketAmount", dataUI.amount);
		ClosePopup (true);
	}

	public void OnClickCancel () {
		SoundControlScript.PlaySound ("pressbtn", false);
		ClosePopup (false);
	}

	public void HandleFail (string error) {
		Debug.Log (error);
	}
}
