/*
 * Serializable evolution recipe. It keeps a list of items per star level, plus one extra item
 * whose amount per star is stored in listAmountExtraItem. GetDataItemsEvolution builds a new
 * combined list of items and amounts for one star level.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataEvolutionCard
    {
        public string idEvolutionCard;
        public List<DataItemsEvolution> listItemsEvolution;
        public DataItem dataItem;
        public List<int> listAmountExtraItem;

        public DataEvolutionCard()
        {
            listItemsEvolution = new List<DataItemsEvolution>();
            listAmountExtraItem = new List<int>();
        }

        public DataItemsEvolution GetDataItemsEvolution(int _star)
        {
            DataItemsEvolution tempDataItemsEvolution = new DataItemsEvolution();
            // Star levels are 1-based, so star 1 reads entry 0 of both lists.
            int index = _star - 1;
            if (index < listItemsEvolution.Count)
            {
                tempDataItemsEvolution.idItemsEvolutionCard = listItemsEvolution[index].idItemsEvolutionCard;
                for (int i = 0; i < listItemsEvolution[index].listItem.Count; i++)
                {
                    tempDataItemsEvolution.listItem.Add(listItemsEvolution[index].listItem[i]);
                    // Amounts are looked up by item id through GetAmountItem and kept parallel to
                    // listItem in the result.
                    tempDataItemsEvolution.listAmountItem.Add(listItemsEvolution[index].GetAmountItem(listItemsEvolution[index].listItem[i].idItem));
                }
            }
            // The extra item is appended last when an amount exists for that star. Example: with
            // amounts {5, 10}, star 2 adds dataItem with amount 10. A star past both lists yields
            // an empty result.
            if (index < listAmountExtraItem.Count)
            {
                tempDataItemsEvolution.listItem.Add(dataItem);
                tempDataItemsEvolution.listAmountItem.Add(listAmountExtraItem[index]);
            }

            return tempDataItemsEvolution;
        }
    }
}
