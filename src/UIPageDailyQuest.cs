/*
 * Shows the daily quest page: an overall reward item, three fixed BoxQuest cards, and a total
 * current/max counter. Init passes each nested data object to its matching child, then colors the
 * total count red while below max and green once it is reached. HandleOnClickCollect re-raises a
 * quest id on this page's OnClickCollect, so it can serve as the target for the boxes' collect
 * events.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPageDailyQuest : UIBase
{
    [System.Serializable]
    public class EventClick : UnityEngine.Events.UnityEvent<string>
    {
        
    }
    [System.Serializable]
    public class Data
    {
        public ItemPrefab.Data dataItemPrefab;
        public BoxQuest.Data _dataBoxQuest1;
        public BoxQuest.Data _dataBoxQuest2;
        public BoxQuest.Data _dataBoxQuest3;
        public int _currentQuest;
        public int _maxQuest;
        public Data()
        {
            dataItemPrefab = new ItemPrefab.Data();
            _dataBoxQuest1 = new BoxQuest.Data();
            _dataBoxQuest2 = new BoxQuest.Data();
            _dataBoxQuest3 = new BoxQuest.Data();
            _currentQuest = 0;
            _maxQuest = 0;
        }
    }
    public EventClick OnClickCollect;
    public Animator animUIPageDailyQuest;
    public Text currentQuest;
    public Text maxQuest;
    public ItemPrefab itemPrefab;
    public BoxQuest boxQuest1;
    public BoxQuest boxQuest2;
    public BoxQuest boxQuest3;
    public Data data;

    /// <summary>
    /// Each child gets its own nested object, so the nested entries must not be null. A freshly
    /// constructed Data gives every child empty text and 0 of 0, which shows green here, since 0 is
    /// not below 0.
    /// </summary>
    public void Init (Data _data)
    {
        data = _data;
        itemPrefab.Init(data.dataItemPrefab);
        boxQuest1.Init(data._dataBoxQuest1);
        boxQuest2.Init(data._dataBoxQuest2);
        boxQuest3.Init(data._dataBoxQuest3);

        currentQuest.text = data._currentQuest.ToString("n0");
        maxQuest.text = "/" + data._maxQuest.ToString("n0");

        if (data._currentQuest < data._maxQuest)
        {
            currentQuest.color = new Color(1, 0, 0, 1);
        }
        if (data._currentQuest >= data._maxQuest)
        {
            currentQuest.color = new Color(0, 1, 0, 1);
        }

        
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animUIPageDailyQuest.Play("AnimOpen");
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animUIPageDailyQuest.Play("AnimClose");
        FinishCloseUI();
    }

    public void HandleOnClickCollect (string _idQuest)
    {
        OnClickCollect.Invoke(_idQuest);
    }
}
