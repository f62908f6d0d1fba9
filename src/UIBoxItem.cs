/*
 * Shows one UIItem card under boxItem for each UIItem.Data, reusing card objects across calls and
 * instantiating prefabItem only when the list grows. Init hides every existing card, then
 * UpdateCard fills and re-shows the first N cards for N entries, so any leftover cards stay
 * hidden. Each created card routes its click to HandleSelect, which re-raises the id on OnClick.
 * Start runs Init with the serialized data, and Init can be called again later.
 */
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine;


public class UIBoxItem : MonoBehaviour
{
    public EventClick OnClick;
    public Data data;
    private List<UIItem> listUiItem;
    public GameObject prefabItem;
    public GameObject boxItem;
    public float sizeItem;

    void Start()
    {
        Init(data);
    }

    // Update is called once per frame
    void Update()
    {

    }
    [System.Serializable]
    public class EventClick : UnityEvent<string>
    {
    }
    [System.Serializable]
    public class Data

    {
        public List<UIItem.Data> listdataItem;
        

        public Data()
        {
            listdataItem = new List<UIItem.Data>();
        }


    }


    public void Init(Data _data)
    {
        data = _data;
        if (listUiItem == null)
        {
            listUiItem = new List<UIItem>();
        }
       


        for (int i = 0; i < listUiItem.Count; i++)
        {
            listUiItem[i].gameObject.SetActive(false);
        }
        UpdateCard(data.listdataItem);
    }

    void CreateCard(UIItem.Data _dataItem)
    {
        GameObject item = Instantiate(prefabItem, new Vector3(0, 0, 0), Quaternion.identity);
        UIItem cs = item.GetComponent<UIItem>();
        listUiItem.Add(cs);
        item.transform.SetParent(this.boxItem.transform);
        // This is set after SetParent, which keeps world scale by default, so the final local
        // scale is exactly sizeItem on x and y.
        item.GetComponent<RectTransform>().localScale = new Vector3(sizeItem, sizeItem, 1);
        // Clearing first leaves the card with only the HandleSelect listener added next.
        cs.OnClickMouseDown.RemoveAllListeners();
       
        cs.OnClickMouseDown.AddListener(HandleSelect);
        cs.Init(_dataItem);
        cs.gameObject.SetActive(true);
    }
    void UpdateCard(List<UIItem.Data> _listDataCard)
    {
        data.listdataItem = _listDataCard;
        // Example: with 5 existing cards and 3 entries, cards 0-2 are re-initialized and shown and
        // cards 3-4 stay hidden from Init. With 7 entries, two new cards are created.
        for (int i = 0; i < data.listdataItem.Count; i++)
        {
            if (i < listUiItem.Count)
            {

                listUiItem[i].Init(data.listdataItem[i]);
                listUiItem[i].gameObject.SetActive(true);
            }
            else
            {
                CreateCard(data.listdataItem[i]);
            }
        }
      
    }

    public void HandleSelect(string _PlayerCardId)
    {
        OnClick.Invoke(_PlayerCardId);
    }

}
