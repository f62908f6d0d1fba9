/*
 * Displays one achievement entry. Init copies a Data record into two text labels and a current/max
 * counter, then chooses which of the counter, the collect button and the complete tag are visible.
 * Pressing collect sends the entry's id through OnClickCollect, so a list that owns many boxes can
 * handle collection by id.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxArchivement : UIBase
{
    [System.Serializable]
    public class EventClick : UnityEngine.Events.UnityEvent<string>
    {

    }

    public EventClick OnClickCollect;

    public Text archievementEng;
    public Text archievementThai;
    public Text currentArchivemrnt;
    public Text maxtArchivemrnt;
    public Image tagComplete;
    public Button collect;


    public GameObject maxAndCurrent;
    [System.Serializable]
    public class Data
    {
        public string _idArchievement;
        public string _archievementEng;
        public string _archievementThai;
        public int _currentArchivemrnt;
        public int _maxtArchivemrnt;
        public bool IsCollect;
        public Data()
        {
            _idArchievement = "";
            _archievementEng = "";
            _archievementThai = "";
            _currentArchivemrnt = 0;
            _maxtArchivemrnt = 0;
            IsCollect = false;
        }
    }
    public Data data;
    /// <summary>
    /// Visibility is set in two passes. Progress comes first: the counter shows while current is
    /// below max, and the collect button shows once max is reached. IsCollect comes second and
    /// decides the tag. For example, 3 of 5 shows the counter, 5 of 5 shows the button, and a
    /// collected 5 of 5 shows both the button and the tag.
    /// </summary>
    public void Init(Data _data)
    {
        data = _data;
        Debug.Log("DataBoxAch : " + data.IsCollect.ToString());
        archievementEng.text = data._archievementEng;
        archievementThai.text = data._archievementThai;

        currentArchivemrnt.text = data._currentArchivemrnt.ToString("N0");
        maxtArchivemrnt.text = "/ " +  data._maxtArchivemrnt.ToString("N0");
        if (data._currentArchivemrnt < data._maxtArchivemrnt)
        {
            maxAndCurrent.gameObject.SetActive(true);
            collect.gameObject.SetActive(false);
            tagComplete.gameObject.SetActive(false);
        }
        else
        {
            maxAndCurrent.gameObject.SetActive(false);
            collect.gameObject.SetActive(true);
            tagComplete.gameObject.SetActive(false);
        }

        if (data.IsCollect)
        {
            tagComplete.gameObject.SetActive(true);
            return;
        }
         tagComplete.gameObject.SetActive(false);

    }
    
    public void HandleOnClickCollect ()
    {
        OnClickCollect.Invoke(data._idArchievement);
    }

    
}
