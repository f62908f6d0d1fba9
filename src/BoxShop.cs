/*
 * Holds the data for a shop page: one list of records for ShopItemBar rows and one for BoxPackage
 * entries, both created empty so callers can add to them at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BoxShop:UIBase
{
  

    [System.Serializable]
    public class Data
    {
        public List<ShopItemBar.Data> listDataItem;
        public List<BoxPackage.Data> listDataItemBox;
       
        public Data()
        {
            listDataItem = new List<ShopItemBar.Data>(); 
            listDataItemBox = new List<BoxPackage.Data>();
        }
    }
   
   
}
