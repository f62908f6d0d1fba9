/*
 * Shows one lobby member slot with a name, a lock state, a picture delivered later through a
 * texture helper, and counts and icons for four asset kinds. _Init stores the data and shows the
 * loading animation. It registers _HandleTexture2D for the picture, then fills the name, lock
 * state and asset displays in that order. A click passes the member id to a callback set by the
 * owning list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MemberSlot : UIBase
	{
		[Serializable]
		public class Data
		{
			public string idMember;
			public string memberName;
			public int assetVoice;
			public int assetMotion;
			public int assetVictory;
			public int assetGreeting;

			public UIBase.HelperTexture2D helperTexture2D;

			public bool LockOn;

			public Data()
			{
				this.idMember = "0";
				this.memberName = "Default Name";
				this.helperTexture2D = new UIBase.HelperTexture2D();
				this.LockOn = true;
			}
		}

		public Action<string> actionHandleOnClick;

		public bool currentSelect;

		public MemberSlot.Data data;

		public Animator animSpLoad;

		public RawImage memberImg;

		public Text memberName;

		public Image frameDefault;

		public Image frameSelected;

		public Image lockImg;

		public RawImage[] iconAssets;

		public Text[] txtAssets;


		public Sprite[] spVoices;

		public Sprite[] spMotions;

		public Sprite[] spVictorys;

		public Sprite[] spGreetings;
		
		public void _Init(MemberSlot.Data _data)
		{
			this.data = _data;
			this.animSpLoad.gameObject.SetActive(true);
			this.memberImg.gameObject.SetActive(false);
			this.data.helperTexture2D.SetActionTexture2D = new Action<Texture2D>(this._HandleTexture2D);
			this._SetText();
			this._SetLock();
			CheckAsset();
		}

		/// <summary>
		/// Only three counts get text, so txtAssets needs at least three entries; a zero or
		/// negative count shows a dash, so assetVoice 0 shows "-" and 7 shows "7".
		/// </summary>
		private void CheckAsset()
		{
			if(data.assetVoice<=0)
			txtAssets[0].text = "-" ;
			else
				txtAssets[0].text = data.assetVoice.ToString();

			if(data.assetMotion<=0)
				txtAssets[1].text = "-" ;
			else
				txtAssets[1].text = data.assetMotion.ToString();
			
			if(data.assetVictory<=0)
				txtAssets[2].text = "-" ;
			else
				txtAssets[2].text = data.assetVictory.ToString();

			// Each icon uses sprite index 1 once its count reaches a threshold and index 0 below
			// it: 5 for voice and victory, 3 for motion, 1 for greeting. For example, assetMotion
			// 3 gives spMotions[1] and 2 gives spMotions[0].
			for(int i=0;i<iconAssets.Length;i++)
			{
				Texture2D texture2d=null;
				// An index past 3 matches no case and leaves that icon with a null texture.
				switch (i)
				{
					case 0:
					if(data.assetVoice>=5)
					{
						texture2d = spVoices[1].texture;
					}
					else
					{
						texture2d = spVoices[0].texture;
					}
				
					break;

					case 1:
					if(data.assetMotion>=3)
					{
						texture2d = spMotions[1].texture;
					}
					else
					{
						texture2d = spMotions[0].texture;
					}
					break;

					case 2:
					if(data.assetVictory>=5)
					{
						texture2d = spVictorys[1].texture;
					}
					else
					{
						texture2d = spVictorys[0].texture;
					}
					break;

					case 3:
					if(data.assetGreeting>=1)
					{
						texture2d = spGreetings[1].texture;
					}
					else
					{
						texture2d = spGreetings[0].texture;
					}
					break;
				}
				iconAssets[i].texture = texture2d;
			}

			
		}

		private void _SetText()
		{
			this.memberName.text = this.data.memberName;
		}

		public void _SetSelect()
		{
			// Toggles the two frames so that exactly one of them is enabled.
			if (this.currentSelect)
			{
				this.frameSelected.enabled = true;
				this.frameDefault.enabled = false;
			}
			else
			{
				this.frameSelected.enabled = false;
				this.frameDefault.enabled = true;
			}
		}

		public void _HandleOnClick()
		{
			if (this.actionHandleOnClick != null)
			{
				this.actionHandleOnClick(this.data.idMember);
			}
		}

		public void _HandleTexture2D(Texture2D _texture2d)
		{
			this.animSpLoad.gameObject.SetActive(false);
			this.memberImg.texture = _texture2d;
			this.memberImg.gameObject.SetActive(true);
		}

		/// <summary>
		/// A locked slot also greys out the picture and disables the Button on this GameObject, so
		/// that component must be present.
		/// </summary>
		public void _SetLock()
		{
			if (this.data.LockOn)
			{
				this.lockImg.enabled = true;
				this.memberImg.color = Color.gray;
				this.GetComponent<Button>().interactable = false;
			}
			else
			{
				this.lockImg.enabled = false;
				this.memberImg.color = Color.white;
				this.GetComponent<Button>().interactable = true;
			}
		}
	}
