/*
 * Shows one title and one integer amount in two Text labels that share one font size; Init fills
 * both, SetAmount later redraws only the amount, and GetTitleItem returns the title.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BankEditor
{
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
