/*
 * Fills the event detail panel's text fields from a Data record and re-raises its ranking and
 * reward button presses as parameterless events.
 */
using UnityEngine.Events;
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIEventDetail : MonoBehaviour
{
    public UnityEvent OnClickRanking;
    public UnityEvent OnClickReward;
    public Data data;
    public Text txtNameEvent;
    public Text txtDetailEvent;
    public Text txtRanking;
    public Text txtScore;
    public Text txtDate;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    [Serializable]
    public class Data{
        public string NameEvent;
        public string DetailEvent;
        public int Ranking;
        public int Score;
        public DateTime Date;
        public Data(){
            NameEvent="";
            DetailEvent="";
            Ranking=0;
            Score=0;
            // new DateTime() equals DateTime.MinValue, so an unset Date still formats without
            // error.
            Date=new DateTime();
        }
    }

    public void Init(Data _data)
    {
        data = _data;
        txtNameEvent.text = data.NameEvent;
        txtDetailEvent.text = data.DetailEvent;
        // "g" gives the current culture's short date followed by its short time.
        txtDate.text = data.Date.ToString("g");
        // Zero or a negative value counts as no ranking and shows a dash. Positive values use
        // "n0", so 1234 becomes "1,234" in an English culture.
        if (data.Ranking<=0)
        {
            txtRanking.text = "-";
        }
        else
        {
            txtRanking.text = data.Ranking.ToString("n0");
        }
        // Score follows the same rule, so 0 shows "-".
        if (data.Score<=0)
        {
            txtScore.text = "-";
        }
        else
        {
            txtScore.text = data.Score.ToString("n0"); ;
        }
    }

    public void OnClickRank(){
        OnClickRanking.Invoke();
    }

    public void OnClickRew(){
        OnClickReward.Invoke();
    }
   
}
