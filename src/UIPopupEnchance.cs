/*
 * Popup that confirms a skill enhancement. It shows member cards, the current and target skill
 * levels, the price, current and remaining money, and a confirm rate. _Init stores both data
 * objects, then fills the cards, the texts and the levels; all values are shown as given and none
 * is computed here. The buttons only raise UnityEvents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopupEnchance : UIBase
	{
		[Serializable]
		public class Data
		{
			public int CurrentSkillLevel;

			public int EnchanceSkillLevel;

			public int EnchancePrice;

			public int CurrentMoney;

			public int LeftMoney;

			public int ConfirmRate;

			public Data()
			{
				this.CurrentSkillLevel = 0;
				this.EnchanceSkillLevel = 0;
				this.EnchancePrice = 0;
				this.CurrentMoney = 0;
				this.LeftMoney = 0;
				this.ConfirmRate = 0;
			}
		}

		[Serializable]
		public class DataUiCard
		{
			public List<UICardMember.Data> ListDataUiCardMember;

			public DataUiCard()
			{
				this.ListDataUiCardMember = new List<UICardMember.Data>();
			}
		}

		public UIPopupEnchance.Data data;

		public UIPopupEnchance.DataUiCard datauicard;

		public List<UICardMember> UiCardMember;

		public Text CurrentSkillLevel;

		public Text EnchanceSkillLevel;

		public Text tEnchancePrice;

		public Text tCurrentMoney;

		public Text tLeftMoney;

		public Text tConfirmRate;

		public Animator AnimBox;

		public UnityEvent OnClickCancel;

		public UnityEvent OnClickConfirm;

		public UnityEvent OnClickBackBtn;


		public void _Init(UIPopupEnchance.Data _data, UIPopupEnchance.DataUiCard _datauicard)
		{
			this.data = _data;
			this.datauicard = _datauicard;
			this._SetUiCard();
			this._SetText();
			this._SetSkillLevel();
		}

		private void _SetUiCard()
		{
			// The loop runs to the data count, so UiCardMember must hold at least that many cards;
			// any extra cards are left as they were.
			for (int i = 0; i < this.datauicard.ListDataUiCardMember.Count; i++)
			{
				// Every card gets the default display and frame, with no points shown.
				this.UiCardMember[i].Init(this.datauicard.ListDataUiCardMember[i], UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
			}
		}

		private void _SetText()
		{
			// The price gets a leading minus, so 1200 shows -1,200; the rate is appended
			// unformatted, so 75 gives "Confirm (75%)".
			this.tEnchancePrice.text = "-" + this.data.EnchancePrice.ToString("N0");
			this.tCurrentMoney.text = this.data.CurrentMoney.ToString("N0");
			this.tLeftMoney.text = this.data.LeftMoney.ToString("N0");
			this.tConfirmRate.text = "Confirm (" + this.data.ConfirmRate + "%)";
		}

		private void _SetSkillLevel()
		{
			// Levels get a "Lv." prefix, so 3 shows as "Lv.3".
			this.CurrentSkillLevel.text = "Lv." + this.data.CurrentSkillLevel;
			this.EnchanceSkillLevel.text = "Lv." + this.data.EnchanceSkillLevel;
		}

		public override void OpenUI(Action _actionComplete = null)
		{
			// The animation starts and FinishOpenUI runs within the same call.
			base.OpenUI(_actionComplete);
			this.AnimBox.Play("AnimBoxMoveIn");
			this.FinishOpenUI();
		}

		public override void CloseUI(Action _actionComplete = null)
		{
			base.CloseUI(_actionComplete);
			this.AnimBox.Play("AnimBoxMoveOut");
			this.FinishCloseUI();
		}

		public void _HandleOnClickCancel()
		{
			this.OnClickCancel.Invoke();
		}

		public void _HandleOnClickConfirm()
		{
			this.OnClickConfirm.Invoke();
		}

		public void _HandleOnClickBackBtn()
		{
			this.OnClickBackBtn.Invoke();
		}
	}
