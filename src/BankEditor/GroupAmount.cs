using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BankEditor
{
	public class GroupAmount : MonoBehaviour
	{
		public ItemAmountNote itemAmountNote;
		public List<ItemAmountNote> listItemAmountNote;

		/// <summary>
		/// Looks for a row by title and creates one only on the first use. A later _size is ignored
		/// for a row that already exists.
		/// </summary>
		public void SetAmount(string _title, int _amount, int _size = 36)
		{
			if (listItemAmountNote == null)
			{
				listItemAmountNote = new List<ItemAmountNote>();
			}
			bool isFind = false;
			for (int i = 0; i < listItemAmountNote.Count; i++)
			{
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
			// The new row is parented to this object and its scale is reset to one, so the layout
			// parent's scale does not shrink it.
			ItemAmountNote itemTemp = Instantiate(itemAmountNote, this.transform);
			itemTemp.transform.localScale = Vector3.one;
			itemTemp.Init(_title, _amount, _size);
			listItemAmountNote.Add(itemTemp);
		}


	}
	public class ItemAmountNote : MonoBehaviour
	{
		public Text txtTitle;
		public Text txtAmount;
		string titleItem;
		int amountItem;


		public string GetTitleItem
		{
			get
			{
				return titleItem;
			}
		}

		/// <summary>
		/// Font size applies to both the title and the amount.
		/// </summary>
		public void Init(string _title, int _amount, int _size = 36)
		{
			titleItem = _title;
			txtTitle.fontSize = _size;
			txtAmount.fontSize = _size;
			txtTitle.text = titleItem;
			SetAmount(_amount);
		}
		public void SetAmount(int _amount)
		{
			amountItem = _amount;
			txtAmount.text = amountItem.ToString();
		}
	}
}
