/*
 * Combines a right-hand item box, a bottom item box and a crafting panel, and feeds each from its
 * own part of the page Data. Start pushes the serialized Data into all three. Init, InitBoxBot and
 * InitSpItem each replace one part and re-initialize only that child. The handler methods do no
 * work of their own: each re-raises a page-level event for item picks, un-picks, choose, clear,
 * craft or back.
 */
using UnityEngine.Events;
using UnityEngine;

public class UIPageCaftItem : UIBase
{
    public EventClick OnClickItem;
    public EventClick OnUnClickItem;
    public UnityEvent OnClickChoose;
    public UnityEvent OnClickClear;
    public UnityEvent OnClickCraft;
    public UnityEvent OnClickBack;
    
    public Data data;
    public BoxRight uiboxRight;
    public BoxBot uiboxBot;
    public UISpCraft uiSpCraft;


  
    void Start()
    {
        Init(data.dataBoxRight);
        InitBoxBot(data.dataBoxBot);
        InitSpItem(data.dataSpCraft);
    }
    [System.Serializable]
    public class EventClick : UnityEvent<string>
   
    {
    }
    [System.Serializable]
    public class Data
    {
        public BoxRight.Data dataBoxRight;
        public BoxBot.Data dataBoxBot;
        public UISpCraft.Data dataSpCraft;
     

        public Data()
        {
            dataBoxRight = new BoxRight.Data();
            dataBoxBot = new BoxBot.Data();
            dataSpCraft = new UISpCraft.Data();
           
        }
    }
    public void Init(BoxRight.Data _data)
    {
        // The data is stored before it is forwarded, so data.dataBoxRight is the same object the
        // child box now holds.
        data.dataBoxRight = _data;
        uiboxRight.Init(data.dataBoxRight);
    }
    public void InitBoxBot(BoxBot.Data _data)
    {
        data.dataBoxBot = _data;
        uiboxBot.Init(data.dataBoxBot);
    }
    public void InitSpItem(UISpCraft.Data _data)
    {
        data.dataSpCraft = _data;
        uiSpCraft.Init(data.dataSpCraft);
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {

        base.OpenUI(_actionComplete);
        // An Animator must sit on this GameObject. Otherwise GetComponent returns null and Play
        // throws before FinishOpenUI runs.
        GetComponent<Animator>().Play("UiCraftItemOpen");
        FinishOpenUI();
    }
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        // This uses the same Animator lookup as OpenUI, so a missing Animator stops CloseUI before
        // FinishCloseUI.
        GetComponent<Animator>().Play("UiCraftItemClose");
        FinishCloseUI();
    }

    public void HandleClickItem( string _idItem)
    {
        OnClickItem.Invoke(_idItem);
    }
    public void HandleClickUnChooseItem( string _idItem)
    {
        OnUnClickItem.Invoke(_idItem);
    }
    public void HandleClickChooseItem()
    {
        OnClickChoose.Invoke();
    }
    public void OnClickClearBtn()
    {
        OnClickClear.Invoke();
    }
    public void OnClickCraftBtn()
    {
        OnClickCraft.Invoke();
    }
    public void OnClickBackBtn()
    {
        OnClickBack.Invoke();
    }
}
