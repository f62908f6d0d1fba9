/*
 * Confirmation popup used both for upgrading and for selling a member, with the mode chosen by
 * TypeDisplay. Init fills an embedded member selection view with scaled-down cards and writes both
 * the sell and the upgrade figures. It then shows only the group of labels that matches the mode.
 * Opening and closing play the popup animation, and the cancel and confirm buttons just raise
 * UnityEvents.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_PopUpConfirmUpgradeMember : UIBase
	{
		public enum TypeDisplay
		{
			PopUpConfirmUpgrade,
			PopUpConfirmSell
		}

		[Serializable]
		public class Data
		{
			public int _currentPriceCardSell;

			public int _currentCoinSell;

			public int _nextCurrentCoinSell;

			public int _currentPriceCardUp;

			public int _currentCoinUp;

			public int _nextCurrentCoinUp;

			/// <summary>
			/// Passed to the embedded UIPopUpSelectMember view in Init.
			/// </summary>
			public UIPopUpSelectMember.Data dataPopUpSelectMember;

			public Data()
			{
				this._currentPriceCardSell = 0;
				this._currentCoinSell = 0;
				this._nextCurrentCoinSell = 0;
				this._currentPriceCardUp = 0;
				this._currentCoinUp = 0;
				this._nextCurrentCoinUp = 0;
				this.dataPopUpSelectMember = new UIPopUpSelectMember.Data();
			}
		}

		public UnityEvent OnclickCancle;

		public UnityEvent OnclickConfirm;

		public Text currentPriceCardSell;

		public Text currentCoinSell;

		public Text nextCurrentCoinSell;

		public Text currentPriceCardUp;

		public Text currentCoinUp;

		public Text nextCurrentCoinUp;

		public Text headTxtSell;

		public Text headTxtUp;

		public Text inBoxTextSell;

		public Text inBoxTextUp;

		public Animator animPopUpConfirmUpgradeMember;

		/// <summary>
		/// Private and set only by Init, so the mode cannot be chosen in the inspector.
		/// </summary>
		private UI_PopUpConfirmUpgradeMember.TypeDisplay typeDisplay;

		/// <summary>
		/// Scene reference to the embedded member view, which must be assigned before Init is
		/// called.
		/// </summary>
		public UIPopUpSelectMember uiPopUpSelectMemberInit;

		public UI_PopUpConfirmUpgradeMember.Data data;


		public void Init(UI_PopUpConfirmUpgradeMember.Data _data, UI_PopUpConfirmUpgradeMember.TypeDisplay _typeDisplay)
		{
			this.typeDisplay = _typeDisplay;
			this.data = _data;
			// sizeCards is set before Init is called on the embedded view, so that Init runs with
			// 0.6 already in place.
			this.uiPopUpSelectMemberInit.sizeCards = 0.6f;
			this.uiPopUpSelectMemberInit.Init(this.data.dataPopUpSelectMember, UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
			// Both groups are filled in either mode; the sell figure shows a gain with a plus sign
			// and the upgrade figure a cost with a minus, so 500 gives +500 or -500.
			this.currentPriceCardSell.text = "+" + this.data._currentPriceCardSell.ToString("N0");
			this.currentCoinSell.text = this.data._currentCoinSell.ToString("N0");
			this.nextCurrentCoinSell.text = this.data._nextCurrentCoinSell.ToString("N0");
			this.currentPriceCardUp.text = "-" + this.data._currentPriceCardUp.ToString("N0");
			this.currentCoinUp.text = this.data._currentCoinUp.ToString("N0");
			this.nextCurrentCoinUp.text = this.data._nextCurrentCoinUp.ToString("N0");
			// Each mode enables its own five labels and disables the other five, so switching
			// modes on a reused popup needs no separate reset.
			switch (this.typeDisplay)
			{
			case UI_PopUpConfirmUpgradeMember.TypeDisplay.PopUpConfirmUpgrade:
				this.currentPriceCardSell.gameObject.SetActive(false);
				this.currentCoinSell.gameObject.SetActive(false);
				this.nextCurrentCoinSell.gameObject.SetActive(false);
				this.headTxtSell.gameObject.SetActive(false);
				this.inBoxTextSell.gameObject.SetActive(false);
				this.currentPriceCardUp.gameObject.SetActive(true);
				this.currentCoinUp.gameObject.SetActive(true);
				this.nextCurrentCoinUp.gameObject.SetActive(true);
				this.headTxtUp.gameObject.SetActive(true);
				this.inBoxTextUp.gameObject.SetActive(true);
				break;
			case UI_PopUpConfirmUpgradeMember.TypeDisplay.PopUpConfirmSell:
				this.currentPriceCardSell.gameObject.SetActive(true);
				this.currentCoinSell.gameObject.SetActive(true);
				this.nextCurrentCoinSell.gameObject.SetActive(true);
				this.headTxtSell.gameObject.SetActive(true);
				this.inBoxTextSell.gameObject.SetActive(true);
				this.currentPriceCardUp.gameObject.SetActive(false);
				this.currentCoinUp.gameObject.SetActive(false);
				this.nextCurrentCoinUp.gameObject.SetActive(false);
				this.headTxtUp.gameObject.SetActive(false);
				this.inBoxTextUp.gameObject.SetActive(false);
				break;
			}
		}

		public void HandleOnclickCancle()
		{
			this.OnclickCancle.Invoke();
		}

		public void HandleOnclickConfirm()
		{
			this.OnclickConfirm.Invoke();
		}

		public override void OpenUI(Action _actionComplete = null)
		{
			base.OpenUI(_actionComplete);
			// FinishOpenUI follows Play directly, without waiting for the animation to finish.
			this.animPopUpConfirmUpgradeMember.Play("AnimOpen");
			this.FinishOpenUI();
		}

		public override void CloseUI(Action _actionComplete = null)
		{
			base.CloseUI(_actionComplete);
			this.animPopUpConfirmUpgradeMember.Play("AnimClose");
			this.FinishCloseUI();
		}
	}
