/*
 * Serializable list of items with a parallel list of amounts: the entry at position i in
 * listAmountItem is the amount for the entry at position i in listItem. GetAmountItem reads the
 * amount for an item id through that shared position.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataItemsEvolution
    {
        public string idItemsEvolutionCard;
        public List<DataItem> listItem;
        public List<int> listAmountItem;

        public DataItemsEvolution()
        {
            listItem = new List<DataItem>();
            listAmountItem = new List<int>();
        }

        public int GetAmountItem(string _id)
        {
            int amountItem = 0;
            int index = 0;
            // When no item matches the id, index stays 0 and the first amount is returned. When
            // listAmountItem is shorter than that position, the result is 0.
            for (int i = 0; i < listItem.Count; i++)
            {
                if (listItem[i].idItem == _id)
                {
                    index = i;
                    break;
                }
            }
            if (index < listAmountItem.Count)
            {
                amountItem = listAmountItem[index];
            }
            return amountItem;
        }
    }
}
