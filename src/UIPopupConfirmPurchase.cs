/*
 * Purchase confirmation popup that shows an unlock price, current and remaining diamonds, and a
 * background name and image. _Init copies the numbers as given, so the remainder comes from the
 * caller and is not computed here. It also registers _HandleTexture2D on the data's texture
 * helper, so the background image appears once the helper delivers it. Confirm, cancel and back
 * buttons only raise UnityEvents.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupConfirmPurchase : UIBase
	{
		[Serializable]
		public class Data
		{
			public int unlockPrice;
			public int currentDiamond;
			public int leftDiamond;
			public string bgName;
			public UIBase.HelperTexture2D helperTexture2D;

			public Data()
			{
				this.unlockPrice = 0;
				this.currentDiamond = 0;
				this.leftDiamond = 0;
				this.bgName = "Default Name";
				this.helperTexture2D = new UIBase.HelperTexture2D();
			}
		}

		public UIPopupConfirmPurchase.Data data;

		public UnityEngine.Events.UnityEvent onClickConfirm;

		public UnityEngine.Events.UnityEvent onClickCancel;

		public UnityEngine.Events.UnityEvent onClickBackBtn;

		public Text tUnlockPrice;

		public Text tCurrentDiamond;

		public Text tLeftDiamond;

		public Text bgName;

		public RawImage bgImg;

		public Animator animBox;


		public void _Init(UIPopupConfirmPurchase.Data _data)
		{
			this.data = _data;
			this._SetText();
			// Text is filled before the texture callback is registered; bgImg keeps its old
			// texture until the helper delivers a new one.
			this.data.helperTexture2D.SetActionTexture2D = new Action<Texture2D>(this._HandleTexture2D);
		}

		private void _SetText()
		{
			this.tUnlockPrice.text = this.data.unlockPrice.ToString("N0");
			this.tCurrentDiamond.text = this.data.currentDiamond.ToString("N0");
			this.tLeftDiamond.text = this.data.leftDiamond.ToString("N0");
			// A null name becomes an empty label instead of passing null to the Text.
			this.bgName.text = this.data.bgName ?? "";
		}

		public override void OpenUI(Action _actionComplete = null)
		{
			base.OpenUI(_actionComplete);
			this.animBox.Play("AnimBoxMoveIn");
			this.FinishOpenUI();
		}

		public override void CloseUI(Action _actionComplete = null)
		{
			base.CloseUI(_actionComplete);
			this.animBox.Play("AnimBoxMoveOut");
			this.FinishCloseUI();
		}

		public void _HandleTexture2D(Texture2D _texture2d)
		{
			this.bgImg.texture = _texture2d;
		}

		public void _HandleOnClickConfirm()
		{
			this.onClickConfirm.Invoke();
		}

		public void _HandleOnClickCancel()
		{
			this.onClickCancel.Invoke();
		}

		public void _HandleOnClickBackBtn()
		{
			this.onClickBackBtn.Invoke();
		}
	}
