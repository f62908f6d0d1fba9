/*
 * Keeps one ItemAmountNote per title under this object: SetAmount updates the first entry whose
 * title matches, or instantiates a new one from the itemAmountNote template when no title matches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BankEditor
{
	public class GroupAmount : MonoBehaviour
	{
		public ItemAmountNote itemAmountNote;
		public List<ItemAmountNote> listItemAmountNote;

		public void SetAmount(string _title, int _amount, int _size = 36)
		{
			if (listItemAmountNote == null)
			{
				listItemAmountNote = new List<ItemAmountNote>();
			}
			bool isFind = false;
			for (int i = 0; i < listItemAmountNote.Count; i++)
			{
				// Only the amount of an existing entry changes; _size is used only when a new
				// entry is created.
				if (listItemAmountNote[i].GetTitleItem == _title)
				{
					listItemAmountNote[i].SetAmount(_amount);
					isFind = true;
					break;
				}
			}
			if (!isFind)
			{
				CreateItem(_title, _amount, _size);
			}
		}
		void CreateItem(string _title, int _amount, int _size = 36)
		{
			ItemAmountNote itemTemp = Instantiate(itemAmountNote, this.transform);
			itemTemp.transform.localScale = Vector3.one;
			itemTemp.Init(_title, _amount, _size);
			listItemAmountNote.Add(itemTemp);
		}


	}
}
