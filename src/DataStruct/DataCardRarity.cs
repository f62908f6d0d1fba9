/*
 * Serializable rarity record with an id, a name, an order index, a drop rate and a price.
 */
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataCardRarity
    {
        public string idCardRarity;
        public string nameRarity;
        public int indexRarity;
        public float rateDrop;
        public int price; 
    }
}
