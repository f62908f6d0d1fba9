/*
 * Shows the skill reward result for a song. Init sets a level badge from indexLevel and the song
 * name, then fills three BoxScoreAchievement panels for score, combo and clear records. Open and
 * close play animator states, and the OK handler forwards an id to listeners.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIPageSkillReward : UIBase
{
    [System.Serializable]
    public class EventMouseDown : UnityEngine.Events.UnityEvent<string> { }

    [System.Serializable]
    public class Data
    {
        public int                  indexLevel;
        public string               nameSong;
        public BoxScoreAchievement.Data dataScore;
        public BoxScoreAchievement.Data dataCombo;
        public BoxScoreAchievement.Data dataClear;
        
        /// <summary>
        /// Each new BoxScoreAchievement.Data leaves typeBox at its default SCORE, so all three
        /// boxes show the SCORE header unless the caller sets typeBox.
        /// </summary>
        public Data()
        {
            indexLevel  =   0;
            nameSong    =   "";
            dataScore   =   new BoxScoreAchievement.Data();
            dataCombo   =   new BoxScoreAchievement.Data();
            dataClear   =   new BoxScoreAchievement.Data();
        }
    }

    public EventMouseDown OnclickOk;
    public Animator AnimSkillReward;
    public Sprite[] spLevels;
    public Image imgLevel;
    public Text   txtNameSong;
    public BoxScoreAchievement  boxScore;
    public BoxScoreAchievement  boxCombo;
    public BoxScoreAchievement  boxClear;
    public Data data;
    public void Init(Data _data)
	{
        data            =   _data;
        // indexLevel indexes spLevels directly, so it must lie within that array.
        imgLevel.sprite =   spLevels[data.indexLevel];
        txtNameSong.text    =   data.nameSong;
        boxScore.Init(data.dataScore);
        boxCombo.Init(data.dataCombo);
        boxClear.Init(data.dataClear);
	}
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimSkillReward.Play("AnimOpen");
        FinishOpenUI();
    }
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimSkillReward.Play("AnimClose");
        FinishCloseUI();
    }
    public void HandleOnclickOk(string _id)
    {
        OnclickOk.Invoke(_id);
    }
}
