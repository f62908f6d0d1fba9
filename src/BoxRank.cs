/*
 * Fills one reward-rank row: a rank label, a color-specific sprite and a pooled set of item icons.
 * Init formats the rank range and chooses the sprite and which of the text, clear and rank images
 * to show by color. It then hides every pooled item. UpdateBoxItem reuses pooled items by index
 * and instantiates more only when the data holds more entries than the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoxRank : UIBase

{
    public List<ItemPrefab> listObjBoxItem;
    public ItemPrefab prefabBoxItem;
    public GameObject item;

    public List<Sprite> rank;
    public Image imgRank;
    public Image imgBoxRank;
    public Image imgBoxClear;

    public Image _rank;
    public Image clear;
    public Text textRank;
    /// <summary>
    /// Stored by Init; it selects the sprite and the clear/rank visibility.
    /// </summary>
    eTypeColor typeColor;

    public Data data;

    [Serializable]
    public class Data
    {
        public List<ItemPrefab.Data> listDataBoxItem = new List<ItemPrefab.Data>();
        /// <summary>
        /// First rank of the range; _lengthRank extends it, and 0 means a single rank.
        /// </summary>
        public int _numRank = 0;
        public int _lengthRank = 0;
    }

    public void Init(Data _data, eTypeColor _eTypeColor)
    {
        data = _data;
        typeColor = _eTypeColor;

        // With _numRank 4 and _lengthRank 5 this shows "4  -  9"; "N0" also adds group separators,
        // e.g. 1000 becomes "1,000".
        var _strRank = data._numRank.ToString("N0");
        if (data._lengthRank > 0)
        {
            _strRank += "  -  " + (data._numRank + data._lengthRank).ToString("N0");
        }
        textRank.text = _strRank;
        // Pink marks the cleared row: it uses rank[0], hides the rank text and image, and shows
        // the clear image. The other colors use rank[1] to rank[3], so the list needs four
        // sprites.
        if (typeColor == eTypeColor.pink)
        {
            imgRank.sprite = rank[0];
            textRank.gameObject.SetActive(false);
            clear.gameObject.SetActive(true);
            _rank.gameObject.SetActive(false);
        }
        else
        {
            textRank.gameObject.SetActive(true);
            clear.gameObject.SetActive(false);
            _rank.gameObject.SetActive(true);
            if (typeColor == eTypeColor.Yellow)
            {
                imgRank.sprite = rank[1];
            }
            else if (typeColor == eTypeColor.green)
            {
                imgRank.sprite = rank[2];
            }
            else if (typeColor == eTypeColor.white)
            {
                imgRank.sprite = rank[3];
            }
        }

        // Hides all old items first, so items from a previous Init that the new data does not
        // cover stay hidden.
        if (listObjBoxItem == null)
            listObjBoxItem = new List<ItemPrefab>();
        else
        {
            for (int i = 0; i < listObjBoxItem.Count; i++)
            {
                listObjBoxItem[i].gameObject.SetActive(false);
            }
        }
        UpdateBoxItem(data.listDataBoxItem);

    }

    void UpdateBoxItem(List<ItemPrefab.Data> _listDataBoxItem)
    {
        // The list is the one already in data, so this assignment leaves it unchanged.
        data.listDataBoxItem = _listDataBoxItem;
        for (int i = 0; i < data.listDataBoxItem.Count; i++)
        {
            // Slots that already exist are re-initialized and shown; any extra data is built by
            // CreateBoxRanking.
            if (i < listObjBoxItem.Count)
            {
                listObjBoxItem[i].Init(data.listDataBoxItem[i]);
                listObjBoxItem[i].gameObject.SetActive(true);
            }
            else
                CreateBoxRanking(data.listDataBoxItem[i]);
        }
    }


    void CreateBoxRanking(ItemPrefab.Data _dataBoxItem)
    {
        // New items go under the item container at half scale and are added to the pool, so the
        // next Init reuses them.
        ItemPrefab _objBoxItem = Instantiate(prefabBoxItem);
        _objBoxItem.transform.SetParent(item.transform);
        _objBoxItem.transform.position = Vector3.zero;
        _objBoxItem.SetItemScale(0.5f);
        _objBoxItem.Init(_dataBoxItem);
        listObjBoxItem.Add(_objBoxItem);
    }

    /// <summary>
    /// Members in the order Init indexes the rank sprites: pink 0, Yellow 1, green 2, white 3.
    /// </summary>
    public enum eTypeColor
    {
        pink,
        Yellow,
        green,
        white
    }






}
