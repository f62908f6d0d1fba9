/*
 * Shows a popup with a text message and a button layout chosen by display type. Call Init before
 * opening so the text and buttons are set. OpenUI and CloseUI play the open or close animation
 * state, then call the finish step straight away without waiting for the clip. The confirm and
 * cancel handlers raise their UnityEvents.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class UIPopupMessageBox : UIBase
{
	public enum TypeDisplay
	{
		confirm,
		show
	}

	[Serializable]
	public class Data
	{
		public string _txtMessageBox;
		public Data()
		{
			_txtMessageBox = "";
		}
	}

	public UnityEvent OnclickConfirm;
	public UnityEvent OnclickCancel;
	public Animator AnimUiPopupMessageBox;
	public Text txtMessageBox;
	public Button btnOK;
	public Button btnCancel;
	public Button BtnOk2;
	private TypeDisplay typeDisplay = TypeDisplay.confirm;
	public Data data;

	public void Init(Data _data, TypeDisplay _typeDisplay)
	{
		data = _data;
		typeDisplay = _typeDisplay;
		txtMessageBox.text = data._txtMessageBox;
		// Confirm shows btnOK with btnCancel; show leaves only BtnOk2 visible.
		switch(typeDisplay)
		{
			case TypeDisplay.confirm:
				btnOK.gameObject.SetActive(true);
				BtnOk2.gameObject.SetActive(false);
				btnCancel.gameObject.SetActive(true);
				break;
			case TypeDisplay.show:
				btnOK.gameObject.SetActive(false);
				BtnOk2.gameObject.SetActive(true);
				btnCancel.gameObject.SetActive(false);
				break;
		}
	}

	public override void OpenUI(Action _actionComplete = null)
	{
		base.OpenUI(_actionComplete);
		AnimUiPopupMessageBox.Play("AnimOpen");

		// Runs in the same call as Play, so it does not wait for the animation to end.
		FinishOpenUI();
	}

	public override void CloseUI(Action _actionComplete = null)
	{
		base.CloseUI(_actionComplete);
		AnimUiPopupMessageBox.Play("AnimClose");
		FinishCloseUI();
	}

	public void HandleOnclickConfirm()
	{
		OnclickConfirm.Invoke();
	}

	public void HandleOnclickCancel()
	{
		OnclickCancel.Invoke();
	}
}
