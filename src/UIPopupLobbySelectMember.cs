/*
 * Lobby popup that lists member slots and highlights the selected one. _Init reuses pooled slots,
 * or instantiates new ones from the memberSlot template, to match the data list. It then
 * highlights the slot whose id equals idSelect. Slot clicks return through a callback and are
 * raised as a string UnityEvent carrying the member id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopupLobbySelectMember : UIBase
	{
		[Serializable]
		public class Data
		{
			public List<MemberSlot.Data> listDataMemberSlot;

			public string idSelect;

			public Data()
			{
				this.listDataMemberSlot = new List<MemberSlot.Data>();
				this.idSelect = "";
			}
		}

		[Serializable]
		public class EventOnClick : UnityEvent<string>
		{
		}

		private UIPopupLobbySelectMember.Data data;

		public MemberSlot memberSlot;

		public UnityEvent OnClickInfo;

		public UnityEvent OnClickBackBtn;

		public UIPopupLobbySelectMember.EventOnClick OnClickMemberSlot;

		public RectTransform container;

		public List<MemberSlot> listMemberSlot;

		public Animator animBtn;

		public Animator animBox;


		public void _Init(UIPopupLobbySelectMember.Data _data)
		{
			this.data = _data;
			this.CheckPoolObj();
			this._CheckSelect();
		}

		/// <summary>
		/// Every pooled slot is hidden first, so slots beyond the data count stay hidden. For
		/// example, 4 pooled slots and 6 entries reuse all 4 and create 2 more.
		/// </summary>
		private void CheckPoolObj()
		{
			for (int i = 0; i < this.listMemberSlot.Count; i++)
			{
				this.listMemberSlot[i].gameObject.SetActive(false);
			}
			for (int j = 0; j < this.data.listDataMemberSlot.Count; j++)
			{
				if (j < this.listMemberSlot.Count)
				{
					this.listMemberSlot[j]._Init(this.data.listDataMemberSlot[j]);
					this.listMemberSlot[j].gameObject.SetActive(true);
				}
				else
				{
					this._CreateMemberSlot(this.data.listDataMemberSlot[j]);
				}
			}
		}

		/// <summary>
		/// The search does not stop at the first match, so every slot whose id equals idSelect is
		/// highlighted; if no id matches, none is highlighted.
		/// </summary>
		private void _CheckSelect()
		{
			for (int i = 0; i < this.listMemberSlot.Count; i++)
			{
				this.listMemberSlot[i].currentSelect = false;
				this.listMemberSlot[i]._SetSelect();
			}
			for (int j = 0; j < this.listMemberSlot.Count; j++)
			{
				if (this.listMemberSlot[j].data.idMember == this.data.idSelect)
				{
					this.listMemberSlot[j].currentSelect = true;
					this.listMemberSlot[j]._SetSelect();
				}
			}
		}

		/// <summary>
		/// The new slot spawns at the popup's position, and its local scale is reset to 1 after
		/// SetParent. The click callback is set only here, so a pooled slot keeps its callback when
		/// it is reused.
		/// </summary>
		private void _CreateMemberSlot(MemberSlot.Data _data)
		{
			MemberSlot memberSlot = UnityEngine.Object.Instantiate<MemberSlot>(this.memberSlot, base.transform.position, Quaternion.identity);
			memberSlot._Init(_data);
			memberSlot.transform.SetParent(this.container);
			memberSlot.transform.localScale = new Vector3(1f, 1f, 1f);
			memberSlot.actionHandleOnClick = new Action<string>(this._HandleOnclickMemberSlot);
			memberSlot.gameObject.SetActive(true);
			this.listMemberSlot.Add(memberSlot);
		}

		public override void OpenUI(Action _actionComplete = null)
		{
			base.OpenUI(_actionComplete);
			this.animBox.Play("AnimBoxMoveIn");
			this.animBtn.Play("BackButtonOpen");
			this.FinishOpenUI();
		}

		public override void CloseUI(Action _actionComplete = null)
		{
			base.CloseUI(_actionComplete);
			this.animBox.Play("AnimBoxMoveOut");
			this.animBtn.Play("BackButtonClose");
			this.FinishCloseUI();
		}

		public void _HandleOnClickInfo()
		{
			this.OnClickInfo.Invoke();
		}

		public void _HandleOnclickMemberSlot(string _idMember)
		{
			this.OnClickMemberSlot.Invoke(_idMember);
		}

		public void _HandleOnClickBackBtn()
		{
			this.OnClickBackBtn.Invoke();
		}
	}
