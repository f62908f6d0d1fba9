/*
 * Owns four child panels: album selection, event detail, song selection and speed selection. Each
 * Init method stores the given data on this page and passes that same object to its panel.
 * SetSpeed forwards a speed index straight to the speed panel. Open and close play a matching
 * animation on the speed, detail and song panels between the base UIBase call and the finish call.
 * The Handle methods only re-raise page events with the values they receive: album ids, level and
 * song id pairs, speeds and button presses.
 */
using UnityEngine.Events;
using UnityEngine;

public class UIPageEvent : UIBase
{
    public EventClickSpeed OnSelectSpeed;
    public EventClickLevel OnSelectMusic;
    public EventClick OnSelectAlbum;
    public UnityEvent OnClickPlusEnergy;
    public UnityEvent OnClickRanking;
    public UnityEvent OnClickReward;
    public UnityEvent OnClickGetRewards;
    public UI_SelectAlbum.Data data;
    public UIEventDetail.Data dataEventDetail;
    public UISelectSongEvent.Data dataMusic;
    public UI_SelectSpeed.Data dataSpeed;
    public UI_SelectAlbum uiSelectAlbum;
    public UIEventDetail uiEventDetail;
    public UISelectSongEvent uiSelectMusic;
    public UI_SelectSpeed uiSelectSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Groups one data record per panel plus a page name. The page's own fields hold these records
    /// separately, and the Init methods take them one at a time.
    /// </summary>
    [System.Serializable]
    public class Data{
        public UI_SelectAlbum.Data dataSelectAlbum;
        public UIEventDetail.Data dataEventDetail;
        public UISelectSongEvent.Data dataSelectMusic;
        public UI_SelectSpeed.Data dataSelectSpeed;
        public string NamePage;
        public Data(){
            dataSelectAlbum = new UI_SelectAlbum.Data();
            dataEventDetail = new UIEventDetail.Data();
            dataSelectMusic = new UISelectSongEvent.Data();
            dataSelectSpeed = new UI_SelectSpeed.Data();
            NamePage = "";
        }
            
    }

    public void Init(UI_SelectAlbum.Data _data)
    {
        data = _data;
        uiSelectAlbum.Init(data);
    }

    public void InitEventDetail(UIEventDetail.Data _dataEventDetail)
    {
        dataEventDetail = _dataEventDetail;
        uiEventDetail.Init(dataEventDetail);
    }

    public void InitSelectMusic(UISelectSongEvent.Data _dataMusic)
    {
        dataMusic = _dataMusic;
        uiSelectMusic.Init(dataMusic);
    }

    /// <summary>
    /// Feeds the speed selection panel with UI_SelectSpeed data and keeps a reference in dataSpeed.
    /// </summary>
    public void InitEnergy(UI_SelectSpeed.Data _dataSpeed)
    {
        dataSpeed = _dataSpeed;
        uiSelectSpeed.Init(dataSpeed);
    }

    /// <summary>
    /// No range check happens here, and the index goes to the speed panel as given.
    /// </summary>
    public void SetSpeed(int _index)
    {
        uiSelectSpeed.SetSpeed(_index);
    }
    public override void OpenUI(System.Action _actionComplete = null)
    {

        base.OpenUI(_actionComplete);
        // Each of these three panels needs its own Animator. The album panel gets no animation in
        // open or close.
        uiSelectSpeed.GetComponent<Animator>().Play("SelectSpeedAnimOpen");
        uiEventDetail.GetComponent<Animator>().Play("UIEventDetailOpen");
        uiSelectMusic.GetComponent<Animator>().Play("SelectMusicAnimOpen");
        FinishOpenUI();
    }
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        uiSelectSpeed.GetComponent<Animator>().Play("SelectSpeedAnimClose");
        uiEventDetail.GetComponent<Animator>().Play("UIEventDetailClose");
        uiSelectMusic.GetComponent<Animator>().Play("SelectMusicAnimClose");
        FinishCloseUI();
    }

    [System.Serializable]
    public class EventClickSpeed : UnityEvent<int>{
    }

    [System.Serializable]
    public class EventClickLevel : UnityEvent<int,string>{
    }
        [System.Serializable]
    public class EventClick : UnityEvent<string>{
    }
 
    public void HandleSelectAlbum(string _IdAlbumSelect){
        OnSelectAlbum.Invoke(_IdAlbumSelect);
    }
    public void HandleSelectSong(int _Level,string _IdMusic){
        OnSelectMusic.Invoke(_Level,_IdMusic);
    }
    public void HandleSelectRanking(){
        OnClickRanking.Invoke();
    }
    public void HandleClickReward(){
        OnClickReward.Invoke();
    }

    public void HandleSpeed(int _Speed){
        OnSelectSpeed.Invoke(_Speed);
    }
    public void HandleClickPlus(){
        OnClickPlusEnergy.Invoke();
    }

    public void HandleClickGetRewards(){
        OnClickGetRewards.Invoke();
    }
}
