/*
 * Drives the shop page by highlighting one of six menu tabs and filling a scroll view with either
 * item bars or packages. Init hides every pooled entry, then shows either the vertical view for
 * listDataItem or the horizontal one for listDataItemBox. It records the chosen view in scrollUse,
 * which later parents any newly instantiated entries. Hidden entries are reactivated and
 * re-initialised in list order before new ones are created, so the pools only grow. Clicks from
 * tabs and from entries' buy buttons are forwarded as UnityEvents to listeners outside this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPageShop : UIBase
{
    [System.Serializable]
    public class EventOnButtonMenuClick : UnityEngine.Events.UnityEvent<int> { }
    /// <summary>
    /// Raised with the clicked tab index. This class does not call SelectMenu on a click, so the
    /// highlight only changes on the next Init.
    /// </summary>
    public EventOnButtonMenuClick OnButtonMenuClick;

    [System.Serializable]
    public class EventOnButtonBuyClick : UnityEngine.Events.UnityEvent<string> { }
    /// <summary>
    /// Both buy events share one UnityEvent&lt;string&gt; type and carry the id passed up by the
    /// item bar or package.
    /// </summary>
    public EventOnButtonBuyClick OnButtonBuyItemClick;
    public EventOnButtonBuyClick OnButtonBuyPackageClick;

    public enum eTypeBox
    {
        Item,
        Pack,
    }


    [System.Serializable]
    public class Data
    {
        public int selectIndex;
        public BoxShop.Data dataAllItem;

        public Data()
        {
            this.selectIndex = 0;
            this.dataAllItem = new BoxShop.Data();
        }
    }
    public Data dataUI;
    public ScrollRect viewVerticle;
    public ScrollRect viewHorizotal;
    public System.Collections.Generic.List<ShopItemBar> listItemInShop;
    public System.Collections.Generic.List<BoxPackage> listPackageInShop;
    public Sprite activeSprite;
    public Sprite unActiveSprite;
    public ShopItemBar item;
    public BoxPackage package;
    public ScrollRect scrollRect;

    public Image buttonDiamondImage;
    public Image buttonCoinImage;
    public Image buttonEnergyImage;
    public Image buttonItemImage;
    public Image buttonPackageImage;
    public Image buttonTreasureBoxImage;

    public Text diamonTxt;
    public Text coinTxt;
    public Text energyTxt;
    public Text itemTxt;
    public Text packageTxt;
    public Text treasureTxt;

    /// <summary>
    /// Holds the scroll view chosen by the last InitTypeItem or InitTypePack. CreateItem and
    /// CreatePackage parent new entries under its content.
    /// </summary>
    private ScrollRect scrollUse;
    public void Init(Data _data, eTypeBox _type)
    {
        dataUI = _data;
        // The tab highlight comes from dataUI.selectIndex, while the content type comes from
        // _type, so the two are set independently.
        SelectMenu(dataUI.selectIndex);
        // Every pooled entry is deactivated first, so the pool methods below reuse entries in list
        // order from index 0.
        for (int i = 0; i < listItemInShop.Count; i++)
        {
            listItemInShop[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < listPackageInShop.Count; i++)
        {
            listPackageInShop[i].gameObject.SetActive(false);
        }
        if (_type == eTypeBox.Item)
        {
            InitTypeItem();
        }
        else
        {
            InitTypePack();
        }
    }

    private void InitTypeItem()
    {
        viewHorizotal.gameObject.SetActive(false);
        // Only one of the two views is active at a time, and scrollUse must be set before the pool
        // runs because created entries are parented to it.
        scrollUse = viewVerticle;
        scrollUse.gameObject.SetActive(true);
        for (int i = 0; i < dataUI.dataAllItem.listDataItem.Count; i++)
        {
            itemPool(dataUI.dataAllItem.listDataItem[i]);
        }
    }

    private void InitTypePack()
    {
        viewVerticle.gameObject.SetActive(false);
        scrollUse = viewHorizotal;
        scrollUse.gameObject.SetActive(true);
        for(int i =0; i < dataUI.dataAllItem.listDataItemBox.Count; i++)
		{
            packagePool(dataUI.dataAllItem.listDataItemBox[i]);
		}
    }  

    

    /// <summary>
    /// Public, but it depends on scrollUse being assigned; before the first Init it is null and
    /// SetParent would fail.
    /// </summary>
    public void CreateItem(ShopItemBar.Data _data)
    {
        ShopItemBar temp = Instantiate(item);
        temp.Init(_data);
        // New bars report buy clicks through HandleOnButtonItemClick. Reused bars keep the handler
        // they got when created.
        temp.actionBuyItem = HandleOnButtonItemClick;
        temp.transform.SetParent(scrollUse.content.transform);
        // The bar is shrunk to 0.8 after parenting, while packages below stay at 1.
        temp.transform.localScale = new Vector2(0.8f, 0.8f);
        listItemInShop.Add(temp);
    }

    public void CreatePackage(BoxPackage.Data _data)
    {
        BoxPackage temp = Instantiate(package);
        temp.Init(_data);
        temp.actionBuyPackage = HandleOnButtonPackageClick;
        temp.transform.SetParent(scrollUse.content.transform);
        temp.transform.localScale = new Vector2(1f, 1f);
        listPackageInShop.Add(temp);
    }

    /// <summary>
    /// Finds the first inactive bar, activates it and re-initialises it, or creates a new one if
    /// every bar is active. For example, 3 pooled bars and 5 items reuse bars 0 to 2 and append 2
    /// new ones, so the list grows to 5.
    /// </summary>
    private void itemPool(ShopItemBar.Data _data)
    {
        bool havefalg = false;
        int index = 0;
        for (int i = 0; i < listItemInShop.Count; i++)
        {
            if (!listItemInShop[i].gameObject.activeSelf)
            {
                listItemInShop[i].gameObject.SetActive(true);
                havefalg = true;
                index = i;
                break;
            }
        }
        // index is only meaningful when havefalg is true; otherwise it stays 0 and is not used.
        if (havefalg)
        {
            listItemInShop[index].Init(_data);
        }
        else
        {
            CreateItem(_data);
        }
    }

    /// <summary>
    /// Same reuse-or-create rule as itemPool, applied to the package list.
    /// </summary>
    private void packagePool(BoxPackage.Data _data)
    {
        bool havefalg = false;
        int index = 0;
        for (int i = 0; i < listPackageInShop.Count; i++)
        {
            if (!listPackageInShop[i].gameObject.activeSelf)
            {
                listPackageInShop[i].gameObject.SetActive(true);
                havefalg = true;
                index = i;
                break;
            }
        }
        if (havefalg)
        {
            listPackageInShop[index].Init(_data);
        }
        else
        {
            CreatePackage(_data);
        }
    }

    /// <summary>
    /// Indexes 0 to 5 map to the diamond, coin, energy, item, package and treasure tabs. The
    /// selected tab gets activeSprite and white text, and every other tab gets unActiveSprite and
    /// black text.
    /// </summary>
    private void SelectMenu(int _selectIndex)
    {
        switch (_selectIndex)
        {
            case 0:
                buttonDiamondImage.sprite = activeSprite;
                buttonCoinImage.sprite = unActiveSprite;
                buttonEnergyImage.sprite = unActiveSprite;
                buttonItemImage.sprite = unActiveSprite;
                buttonPackageImage.sprite = unActiveSprite;
                buttonTreasureBoxImage.sprite = unActiveSprite;
                diamonTxt.color = Color.white;
                coinTxt.color = Color.black;
                energyTxt.color = Color.black;
                itemTxt.color = Color.black;
                packageTxt.color = Color.black;
                treasureTxt.color = Color.black;
                break;
            case 1:
                buttonCoinImage.sprite = activeSprite;
                buttonDiamondImage.sprite = unActiveSprite;
                buttonEnergyImage.sprite = unActiveSprite;
                buttonItemImage.sprite = unActiveSprite;
                buttonPackageImage.sprite = unActiveSprite;
                buttonTreasureBoxImage.sprite = unActiveSprite;
                diamonTxt.color = Color.black;
                coinTxt.color = Color.white;
                energyTxt.color = Color.black;
                itemTxt.color = Color.black;
                packageTxt.color = Color.black;
                treasureTxt.color = Color.black;
                break;
            case 2:
                buttonEnergyImage.sprite = activeSprite;
                buttonCoinImage.sprite = unActiveSprite;
                buttonDiamondImage.sprite = unActiveSprite;
                buttonItemImage.sprite = unActiveSprite;
                buttonPackageImage.sprite = unActiveSprite;
                buttonTreasureBoxImage.sprite = unActiveSprite;
                diamonTxt.color = Color.black;
                coinTxt.color = Color.black;
                energyTxt.color = Color.white;
                itemTxt.color = Color.black;
                packageTxt.color = Color.black;
                treasureTxt.color = Color.black;
                break;
            case 3:
                buttonItemImage.sprite = activeSprite;
                buttonCoinImage.sprite = unActiveSprite;
                buttonEnergyImage.sprite = unActiveSprite;
                buttonDiamondImage.sprite = unActiveSprite;
                buttonPackageImage.sprite = unActiveSprite;
                buttonTreasureBoxImage.sprite = unActiveSprite;
                diamonTxt.color = Color.black;
                coinTxt.color = Color.black;
                energyTxt.color = Color.black;
                itemTxt.color = Color.white;
                packageTxt.color = Color.black;
                treasureTxt.color = Color.black;
                break;
            // Cases 4 and 5 also write index 0 or 1 onto the package template, which is the object
            // CreatePackage instantiates.
            case 4:
                package.index = 0;
                buttonPackageImage.sprite = activeSprite;
                buttonCoinImage.sprite = unActiveSprite;
                buttonEnergyImage.sprite = unActiveSprite;
                buttonItemImage.sprite = unActiveSprite;
                buttonDiamondImage.sprite = unActiveSprite;
                buttonTreasureBoxImage.sprite = unActiveSprite;
                diamonTxt.color = Color.black;
                coinTxt.color = Color.black;
                energyTxt.color = Color.black;
                itemTxt.color = Color.black;
                packageTxt.color = Color.white;
                treasureTxt.color = Color.black;
                break;
            case 5:
                package.index = 1;
                buttonTreasureBoxImage.sprite = activeSprite;
                buttonCoinImage.sprite = unActiveSprite;
                buttonEnergyImage.sprite = unActiveSprite;
                buttonItemImage.sprite = unActiveSprite;
                buttonPackageImage.sprite = unActiveSprite;
                buttonDiamondImage.sprite = unActiveSprite;
                diamonTxt.color = Color.black;
                coinTxt.color = Color.black;
                energyTxt.color = Color.black;
                itemTxt.color = Color.black;
                packageTxt.color = Color.black;
                treasureTxt.color = Color.white;
                break;
            // Any other index only logs and leaves the previous tab styling as it was.
            default:
                Debug.Log("Out of Range");
                break;
        }
    }

    /// <summary>
    /// These handlers are the targets for inspector-wired buttons and for the entries' callbacks,
    /// and each one only raises the matching event.
    /// </summary>
    public void HandleOnMenuClick(int _selectIndex)
    {
        OnButtonMenuClick.Invoke(_selectIndex);
    }

    public void HandleOnButtonItemClick(string _id)
    {
        OnButtonBuyItemClick.Invoke(_id);
    }

    public void HandleOnButtonPackageClick(string _id)
    {
        OnButtonBuyPackageClick.Invoke(_id);
    }
    public Animator animUI;
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animUI.Play("open");
        // FinishOpenUI runs right after Play in the same call, not when the "open" clip ends;
        // CloseUI does the same with "close".
        FinishOpenUI();
    }
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animUI.Play("close");
        FinishCloseUI();
    }

}
