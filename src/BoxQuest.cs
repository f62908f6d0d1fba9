/*
 * Renders a single quest card: its reward item, name, detail text, and a current/max counter
 * colored by progress. Init enables the collect button only when the goal is met. It overlays a
 * complete box and tag when the quest is already collected. Clicking collect raises OnClickCollect
 * with the quest id for the owning page to handle.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxQuest : UIBase
{
    [System.Serializable]
    public class EventClick : UnityEngine.Events.UnityEvent<string>
    {

    }
    public EventClick OnClickCollect;
    [System.Serializable]
    

    public class Data
    {
        public ItemPrefab.Data dataItemPrefab;
        public string _idQuest;
        public string _questName;
        public int _currentQuest;
        public int _maxQuest;
        public string _detailQuest;
        public bool IsCollect;
        public Data()
        {
            _idQuest = "";
            dataItemPrefab = new ItemPrefab.Data();
            _questName = "";
            _currentQuest = 0;
            _maxQuest = 0;
            _detailQuest = "";
            IsCollect = false;
        }
    }
    public Image CompleteBox;
    public Image tagComplete;
    public Button btnCollect;
    public Text questName;
    public Text detailQuestText;
    public Text currentQuest;
    public Text maxQuest;
    public ItemPrefab itemPrefab;
    public Data data;

    public void Init(Data _data)
    {
        data = _data;
        itemPrefab.Init(data.dataItemPrefab);
        questName.text = data._questName;
        currentQuest.text = data._currentQuest.ToString("n0");
        maxQuest.text = "/" + data._maxQuest.ToString("n0");
        detailQuestText.text = data._detailQuest;


        // The two checks together cover every case. Below max, the count turns red and collect is
        // disabled. At or above max, the count turns green and collect is enabled. With max 0, a
        // count of 0 already counts as met, because 0 is not below 0.
        if (data._currentQuest < data._maxQuest)
        {
            currentQuest.color = new Color(1, 0, 0, 1);
            btnCollect.interactable = false;
        }
        if (data._currentQuest >= data._maxQuest)
        {
            currentQuest.color = new Color(0, 1, 0, 1);
            btnCollect.interactable = true;
        }

        //bool IsCollect
        if (data.IsCollect)
        {
            CompleteBox.gameObject.SetActive(true);
            tagComplete.gameObject.SetActive(true);
            return;
        }

        CompleteBox.gameObject.SetActive(false);
        tagComplete.gameObject.SetActive(false);
    }
    
    public void HandleOnClickCollect ()
    {
        OnClickCollect.Invoke(data._idQuest);
    }
}
