/*
 * Popup that lists dub member slots beside a default item, with one entry marked as selected.
 * _Init stores the data, reuses or creates slot objects to match the data list, then updates the
 * selection from idSelect. Slot clicks come back through callbacks and are raised as string
 * UnityEvents that carry the member id. The info and back buttons raise plain events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopupDubGamePlay : UIBase
	{
		[Serializable]
		public class Data
		{
			public List<DubMemberSlot.Data> listDataDubMemberSlot;

			public string idSelect;

			public Data()
			{
				this.listDataDubMemberSlot = new List<DubMemberSlot.Data>();
				this.idSelect = "";
			}
		}

		[Serializable]
		public class EventOnClick : UnityEvent<string>
		{
		}

		private UIPopupDubGamePlay.Data data;

		public DubMemberSlot dubMemberSlot;

		public DubItemDefault dubItemDefault;

		public UnityEvent OnClickInfo;

		public UnityEvent OnClickBackBtn;

		public UIPopupDubGamePlay.EventOnClick OnClickDubMemberSlotPicture;

		public UIPopupDubGamePlay.EventOnClick OnClickDubMemberSlotUnlock;

		public RectTransform container;

		public List<DubMemberSlot> listDubMemberSlot;

		public Animator animDubBox;

		public Animator animBtn;


		public void _Init(UIPopupDubGamePlay.Data _data)
		{
			this.data = _data;
			this.CheckPoolObj();
			this._CheckSelect();
		}

		/// <summary>
		/// Hides every pooled slot, then reinitialises and shows one slot per data entry, creating
		/// new ones only when the data outgrows the pool. For example, 5 pooled slots and 3 entries
		/// leave slots 3 and 4 hidden.
		/// </summary>
		private void CheckPoolObj()
		{
			for (int i = 0; i < this.listDubMemberSlot.Count; i++)
			{
				this.listDubMemberSlot[i].gameObject.SetActive(false);
			}
			for (int j = 0; j < this.data.listDataDubMemberSlot.Count; j++)
			{
				if (j < this.listDubMemberSlot.Count)
				{
					// A reused slot keeps the click callbacks it got when it was created here; a
					// slot that entered the list any other way gets no callbacks from this loop.
					this.listDubMemberSlot[j]._Init(this.data.listDataDubMemberSlot[j]);
					this.listDubMemberSlot[j].gameObject.SetActive(true);
				}
				else
				{
					this._CreateMemberSlot(this.data.listDataDubMemberSlot[j]);
				}
			}
		}

		private void _CreateMemberSlot(DubMemberSlot.Data _data)
		{
			// The slot spawns at this popup's position, is parented to the container, then has its
			// scale reset, because reparenting keeps world scale and can leave a different local
			// scale.
			DubMemberSlot dubMemberSlot = UnityEngine.Object.Instantiate<DubMemberSlot>(this.dubMemberSlot, base.transform.position, Quaternion.identity);
			dubMemberSlot._Init(_data);
			dubMemberSlot.transform.SetParent(this.container);
			dubMemberSlot.transform.localScale = new Vector3(1f, 1f, 1f);
			dubMemberSlot.actionHandleOnClickPicture = new Action<string>(this._HandleOnclickDubMemberSlot);
			dubMemberSlot.actionHandleOnClickUnlock = new Action<string>(this._HandleOnClickDubMemberSlotUnlock);
			dubMemberSlot.gameObject.SetActive(true);
			this.listDubMemberSlot.Add(dubMemberSlot);
		}

		/// <summary>
		/// Starts with the default item selected and every slot cleared. It then selects the first
		/// slot whose id equals idSelect and deselects the default item; when no id matches, the
		/// default stays selected.
		/// </summary>
		private void _CheckSelect()
		{
			this.dubItemDefault._SetSelect(true);
			for (int i = 0; i < this.listDubMemberSlot.Count; i++)
			{
				this.listDubMemberSlot[i].currentSelect = false;
				this.listDubMemberSlot[i]._SetSelect();
			}
			for (int j = 0; j < this.listDubMemberSlot.Count; j++)
			{
				if (this.listDubMemberSlot[j].data.idMember == this.data.idSelect)
				{
					this.listDubMemberSlot[j].currentSelect = true;
					this.listDubMemberSlot[j]._SetSelect();
					this.dubItemDefault._SetSelect(false);
					break;
				}
			}
		}

		public override void OpenUI(Action _actionComplete = null)
		{
			base.OpenUI(_actionComplete);
			this.animDubBox.Play("AnimDubBoxMoveIn");
			this.animBtn.Play("BackButtonOpen");
			this.FinishOpenUI();
		}

		public override void CloseUI(Action _actionComplete = null)
		{
			base.CloseUI(_actionComplete);
			this.animDubBox.Play("AnimDubBoxMoveOut");
			this.animBtn.Play("BackButtonClose");
			this.FinishCloseUI();
		}

		public void _HandleOnClickInfo()
		{
			this.OnClickInfo.Invoke();
		}

		public void _HandleOnclickDubMemberSlot(string _idMember)
		{
			this.OnClickDubMemberSlotPicture.Invoke(_idMember);
		}

		public void _HandleOnClickDubMemberSlotUnlock(string _idMember)
		{
			this.OnClickDubMemberSlotUnlock.Invoke(_idMember);
		}

		public void _HandleOnClickBackBtn()
		{
			this.OnClickBackBtn.Invoke();
		}
	}
