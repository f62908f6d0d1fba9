/*
 * Shows a popup wrapping a UIBoxItem together with current and maximum item counts. Init passes
 * the box data straight to uiboxItem and prints both counts. Choosing an item forwards its id
 * through OnClickItem. OpenUI and CloseUI play clips on the popup's own Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PopUpItemCraft : UIBase
{
    #region Data
    [System.Serializable]
    public class EventClick : UnityEngine.Events.UnityEvent<string>
    {
    }
    
    [System.Serializable]
    public class Data
    {
        public UIBoxItem.Data dataBoxItem;
        public int CurrentItem;
        public int MaxItem;

        public Data()
        {
            dataBoxItem = new UIBoxItem.Data();
            CurrentItem = 0;
            MaxItem = 0;
        }
    }
    #endregion

    public EventClick OnClickItem;

    public Dropdown sort;

    public UIBoxItem uiboxItem;
    public Data data;

    public Text txtCurrentItem;
    public Text txtMaxItem;


    void Start()
    {

    }

    void Update()
    {

    }

    public void Init(Data _data)
    {
        data = _data;
        uiboxItem.Init(data.dataBoxItem);
        txtCurrentItem.text = data.CurrentItem.ToString();
        // Both counts are written as plain numbers, with no separator or prefix.
        txtMaxItem.text = data.MaxItem.ToString();
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        this.GetComponent<Animator>().Play("UiSelectItemOpen");
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        this.GetComponent<Animator>().Play("UiSelectItemClose");
        FinishCloseUI();
    }

    public void HandleClickChooseItem(string _idItem)
    {
        OnClickItem.Invoke(_idItem);
    }


}
