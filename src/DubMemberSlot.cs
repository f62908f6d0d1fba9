/*
 * Shows one dub member slot with its name, unlock price, lock state and a picture that arrives
 * later through a texture helper. _Init stores the data and shows the loading animation in place
 * of the picture. It also registers _HandleTexture2D, so the delivered texture replaces the
 * animation. The click handlers pass the member id to callbacks set by the owning list, and do
 * nothing when no callback is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DubMemberSlot : UIBase
	{
		[Serializable]
		public class Data
		{
			public string idMember;
			public string memberName;

			public UIBase.HelperTexture2D helperTexture2D;

			public bool LockOn;

			public int unlockPrice;

			public Data()
			{
				this.idMember = "0";
				this.memberName = "Default Name";
				this.helperTexture2D = new UIBase.HelperTexture2D();
				this.LockOn = true;
				this.unlockPrice = 0;
			}
		}

		public DubMemberSlot.Data data;

		public bool currentSelect;

		public Animator animSpLoad;

		public RawImage memberImg;

		public Text tmemberName;

		public Text tunlockPrice;

		public Image frameSelected;

		public GameObject unlockBtn;

		public Image lockImg;

		public Action<string> actionHandleOnClickPicture;

		public Action<string> actionHandleOnClickUnlock;


		public void _Init(DubMemberSlot.Data _data)
		{
			this.data = _data;
			this.animSpLoad.gameObject.SetActive(true);
			this.memberImg.gameObject.SetActive(false);
			this.data.helperTexture2D.SetActionTexture2D = new Action<Texture2D>(this._HandleTexture2D);
			this._SetText();
			this._SetLock();
		}

		private void _SetText()
		{
			// N0 adds group separators for the current culture, so 1500 shows as 1,500 under an
			// English culture.
			this.tunlockPrice.text = this.data.unlockPrice.ToString("N0");
			this.tmemberName.text = this.data.memberName;
		}

		/// <summary>
		/// Reads currentSelect, so callers set that field first and then call this to refresh the
		/// frame.
		/// </summary>
		public void _SetSelect()
		{
			this.frameSelected.enabled = this.currentSelect;
		}

		public void _HandleOnClickPicture()
		{
			if (this.actionHandleOnClickPicture != null)
			{
				this.actionHandleOnClickPicture(this.data.idMember);
			}
		}

		public void _HandleOnClickUnlock()
		{
			if (this.actionHandleOnClickUnlock != null)
			{
				this.actionHandleOnClickUnlock(this.data.idMember);
			}
		}

		public void _HandleTexture2D(Texture2D _texture2d)
		{
			this.animSpLoad.gameObject.SetActive(false);
			this.memberImg.texture = _texture2d;
			this.memberImg.gameObject.SetActive(true);
		}

		/// <summary>
		/// A locked slot shows the lock icon and the unlock button and disables the Button
		/// component on this same GameObject, which GetComponent expects to find.
		/// </summary>
		public void _SetLock()
		{
			if (this.data.LockOn)
			{
				this.lockImg.enabled = true;
				this.unlockBtn.SetActive(true);
				this.GetComponent<Button>().interactable = false;
			}
			else
			{
				this.lockImg.enabled = false;
				this.unlockBtn.SetActive(false);
				this.GetComponent<Button>().interactable = true;
			}
		}
	}
