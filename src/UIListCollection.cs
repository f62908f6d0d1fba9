/*
 * Shows a scrollable list of collection entries and highlights the one the user picks. Init resets
 * every pooled ItemCollection row to default colours and hides it. UpdateBoxCollection then reuses
 * rows by index and clones the ItemCollection template only when there are more entries than
 * pooled rows, so the pool only grows. HandleOnclickCollection recolours rows by matching ids
 * against data.listDataBoxCollection, which relies on row i showing entry i, and then passes the
 * id on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UIListCollection : UIBase
{
    [Serializable]
    public class EventClickCollection : UnityEvent<string> { }

    [Serializable]
    public class Data
    {
        public int typeCollection;

        public List<ItemCollection.Data> listDataBoxCollection;

        public Data()
        {
            typeCollection = 0;
            listDataBoxCollection = new List<ItemCollection.Data>();
        }
    }

    public EventClickCollection OnclickCollection;
    public Button BtnCollection;

    /// <summary>
    /// Pool of created rows; after Init, row i shows data.listDataBoxCollection[i] and rows past
    /// the data count stay hidden.
    /// </summary>
    public List<ItemCollection> listObjBoxCollection;

    public ScrollRect scollRect;
    /// <summary>
    /// Template cloned for new rows; Init also initialises this instance directly with
    /// dataBoxCollection.
    /// </summary>
    public ItemCollection ItemCollection;
    public Animator AnimUIListBoxCollection;

    public ItemCollection.Data dataBoxCollection;
    public Data data;

    public void Init(Data _data, ItemCollection.TypeDisplay _type)
    {
        data = _data;
        ItemCollection.Init( dataBoxCollection, _type);

        // Resetting every row first keeps rows beyond a shorter new list hidden and stops an
        // earlier highlight from carrying over.
        if (listObjBoxCollection == null)
        {
            listObjBoxCollection = new List<ItemCollection>();
        }
        else
        {
            for (int i = 0; i < listObjBoxCollection.Count; i++)
            {
                listObjBoxCollection[i].txtName.color = new Color(0, 0, 0);
                listObjBoxCollection[i].BtnCollection.image.color = new Color(1, 1, 1);
                listObjBoxCollection[i].gameObject.SetActive(false);
            }
        }

        UpdateBoxCollection(data.listDataBoxCollection,_type);
    }


    void UpdateBoxCollection(List<ItemCollection.Data> _listDataBoxCollection , ItemCollection.TypeDisplay _typeCollection)
    {
        data.listDataBoxCollection = _listDataBoxCollection;
        for(int i=0; i< data.listDataBoxCollection.Count; i++)
        {
            // Example: with 3 pooled rows and 5 entries, rows 0 to 2 are re-initialised and shown,
            // and entries 3 and 4 get new rows.
            if(i < listObjBoxCollection.Count)
            {
                listObjBoxCollection[i].Init(data.listDataBoxCollection[i], _typeCollection);
                listObjBoxCollection[i].gameObject.SetActive(true);

            }
            else
            {
                CreateBoxCollection(data.listDataBoxCollection[i], _typeCollection);
            }
        }
    }

    void CreateBoxCollection(ItemCollection.Data _dataBoxCollection , ItemCollection.TypeDisplay _typeCollection)
    {
        ItemCollection itembox = Instantiate(ItemCollection);
        // Parenting under the scroll view's content places the row in the scrolled area;
        // localScale is set back to one so the row keeps unit scale under its new parent.
        itembox.transform.SetParent(scollRect.content);
        itembox.transform.localScale = Vector3.one;
        itembox.Init(_dataBoxCollection,_typeCollection);
        listObjBoxCollection.Add(itembox);
        itembox.gameObject.SetActive(true);
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimUIListBoxCollection.Play("AnimOpen");

        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimUIListBoxCollection.Play("AnimClose");

        FinishCloseUI();
    }

    public void HandleOnclickCollection(string _id)
    {
        for (int i = 0; i < listObjBoxCollection.Count; i++)
        {
            // Rows past the data count are hidden leftovers, so they are skipped and keep their
            // reset colours.
            if (i < data.listDataBoxCollection.Count)
            {
                if (_id == data.listDataBoxCollection[i].idItemCollection)
                {
                    listObjBoxCollection[i].txtName.color = new Color(1, 1, 1);
                    listObjBoxCollection[i].BtnCollection.image.color = new Color(0.95f, 0.32f, 0.49f);
                }
                else
                {
                    listObjBoxCollection[i].txtName.color = new Color(0, 0, 0);
                    listObjBoxCollection[i].BtnCollection.image.color = new Color(1, 1, 1);
                }
            }
            
        }
        OnclickCollection.Invoke(_id);
    }
}
