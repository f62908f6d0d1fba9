/*
 * Confirmation popup for spending coins or diamonds. Init fills the price, the current credit and
 * the remaining balance, and disables confirm when the price exceeds the credit. It then shows the
 * coin or diamond icons for the chosen TypeDisplay. Opening and closing play the popup animation,
 * and the confirm and cancel buttons only forward to UnityEvents.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopUpConfirmResource : UIBase
	{
		public enum TypeDisplay
		{
			coin,
			dimond
		}

		[Serializable]
		public class Data
		{
			public int _currentCredit;

			public int _price;

			public Data()
			{
				this._currentCredit = 0;
				this._price = 0;
			}
		}

		public UnityEvent OnclickConfirm;

		public UnityEvent OnclickCancel;

		public Animator AnimUiPopupConfirmResource;

		public Text txtCurrentCredit;

		public Text txtCreditBalance;

		public Text txtPrice;

		public Image coin1;

		public Image dimond1;

		public Image coin2;

		public Image dimond2;

		public Button btnConfirm;

		private UIPopUpConfirmResource.TypeDisplay typeDisplay;

		public UIPopUpConfirmResource.Data data;


		public void Init(UIPopUpConfirmResource.Data _data, UIPopUpConfirmResource.TypeDisplay _typeDisplay)
		{
			this.data = _data;
			this.typeDisplay = _typeDisplay;
			this.txtPrice.text = this.data._price.ToString("N0");
			this.txtCurrentCredit.text = this.data._currentCredit.ToString("N0");
			// The balance is not clamped: with credit 100 and price 250 it reads -150 while
			// confirm is disabled.
			this.txtCreditBalance.text = (this.data._currentCredit - this.data._price).ToString("N0");
			// A price equal to the credit is still allowed and leaves a balance of 0.
			if (this.data._price > this.data._currentCredit)
			{
				this.btnConfirm.interactable = false;
			}
			else
			{
				this.btnConfirm.interactable = true;
			}
			switch (this.typeDisplay)
			{
			case UIPopUpConfirmResource.TypeDisplay.coin:
				this.coin1.gameObject.SetActive(true);
				this.dimond1.gameObject.SetActive(false);
				this.coin2.gameObject.SetActive(true);
				this.dimond2.gameObject.SetActive(false);
				break;
			case UIPopUpConfirmResource.TypeDisplay.dimond:
				this.coin1.gameObject.SetActive(false);
				this.dimond1.gameObject.SetActive(true);
				this.coin2.gameObject.SetActive(false);
				this.dimond2.gameObject.SetActive(true);
				break;
			}
		}

		public override void OpenUI(Action _actionComplete = null)
		{
			base.OpenUI(_actionComplete);
			// FinishOpenUI runs straight after Play, without waiting for the animation to end.
			this.AnimUiPopupConfirmResource.Play("AnimOpen");
			this.FinishOpenUI();
		}

		public override void CloseUI(Action _actionComplete = null)
		{
			base.CloseUI(_actionComplete);
			this.AnimUiPopupConfirmResource.Play("AnimClose");
			this.FinishCloseUI();
		}

		public void HandleOnclickConfirm()
		{
			this.OnclickConfirm.Invoke();
		}

		public void HandleOnclickCancel()
		{
			this.OnclickCancel.Invoke();
		}
	}
