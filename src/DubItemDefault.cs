/*
 * Marks a default choice with a selection frame and reports a click through a string UnityEvent,
 * which HandleOnClickPicture invokes with an empty argument.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DubItemDefault : MonoBehaviour
	{
		[Serializable]
		public class EventSelect : UnityEvent<string>
		{
		}

		public DubItemDefault.EventSelect OnSelectItem;

		public bool currentSelect;

		public Image frameSelected;


		public void _SetSelect(bool _isSelect)
		{
			this.currentSelect = _isSelect;
			this.frameSelected.enabled = this.currentSelect;
		}

		public void HandleOnClickPicture()
		{
			this.OnSelectItem.Invoke("");
		}
	}
