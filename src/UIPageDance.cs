/*
 * Relays data and clicks between the outer code and three child panels for albums, songs and
 * speed/energy. Init, InitSelectMusic and InitEnergy store the given data, then pass it to the
 * matching child's Init. The Handle methods re-raise child clicks through this page's own
 * UnityEvents with the same arguments. OpenUI and CloseUI run the base behaviour first, then start
 * the open or close animation on the speed and music panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPageDance : UIBase {
    [System.Serializable]
    public class EventClickSpeed : UnityEvent<int> { }

    [System.Serializable]
    public class EventClickLevel : UnityEvent<int, string> { }

    [System.Serializable]
    public class EventClick : UnityEvent<string> { }

    public EventClickSpeed OnSelectSpeed;
    /// <summary>
    /// These four events all carry a level and a music id, the same (int, string) shape as the song
    /// panel's click events they are fed from.
    /// </summary>
    public EventClickLevel OnSelectLevel, OnSelectMusic, OnClickAchievement, OnClickRanking;
    public EventClick OnSelectAlbum;

    public UnityEvent OnClickLiveLock;
    public UnityEvent OnClickPlusEnergy;

    [System.Serializable]
    public class Data
    {
        public UI_SelectAlbum.Data dataSelectAlbum;
        public UI_SelectMusic.Data dataSelectMusic;
        public UI_SelectSpeed.Data dataSelectSpeed;

        public string NamePage;

        /// <summary>
        /// Creates empty child data so a new instance has no null sections.
        /// </summary>
        public Data()
        {
            dataSelectAlbum = new UI_SelectAlbum.Data();
            dataSelectMusic = new UI_SelectMusic.Data();
            dataSelectSpeed = new UI_SelectSpeed.Data();
            NamePage = "";
        }
    }

    public UI_SelectAlbum.Data data;
    public UI_SelectMusic.Data dataMusic;
    public UI_SelectSpeed.Data dataSpeed;
    public UI_SelectAlbum uiSelectAlbum;
    public UI_SelectMusic uiSelectMusic;
    public UI_SelectSpeed uiSelectSpeed;
    void Start () {
		
	}	
	void Update () {
		
	}

    public void Init(UI_SelectAlbum.Data _data)
    {
        data = _data;
        uiSelectAlbum.Init(data);
    }
    public void InitSelectMusic(UI_SelectMusic.Data _dataMusic)
    {
        dataMusic = _dataMusic;
        uiSelectMusic.Init(dataMusic);
    }

    public void AnimBoxSelectMusic()
    {
        // Needs an Animator on the song panel with a state named "shuffle"; with no Animator,
        // GetComponent returns null and Play throws.
        uiSelectMusic.GetComponent<Animator>().Play("shuffle");
    }
    public void InitEnergy(UI_SelectSpeed.Data _dataSpeed)
    {
        dataSpeed = _dataSpeed;
        uiSelectSpeed.Init(dataSpeed);
    }

    public void SetSpeed(int _index)
    {
        uiSelectSpeed.SetSpeed(_index);
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        // The state names must exist on each child's Animator controller, or Play finds no state.
        uiSelectSpeed.GetComponent<Animator>().Play("SelectSpeedAnimOpen");
        uiSelectMusic.GetComponent<Animator>().Play("SelectMusicAnimOpen");
        
        // Runs in the same call that starts the clips, so it does not wait for the animations to
        // finish.
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        uiSelectSpeed.GetComponent<Animator>().Play("SelectSpeedAnimClose");
        uiSelectMusic.GetComponent<Animator>().Play("SelectMusicAnimClose");

        FinishCloseUI();
    }
    public void HandleSelectAlbum(string _IdAlbumSelect)
    {
        OnSelectAlbum.Invoke(_IdAlbumSelect);
    }
    public void HandleSelectSong(int _Level, string _IdMusic)
    {
        OnSelectMusic.Invoke(_Level, _IdMusic);
    }
    public void HandleSelectLevel(int _Level, string _IdMusic)
    {
        OnSelectLevel.Invoke(_Level, _IdMusic);
    }
    public void HandleClickAm(int _Level, string _IdMusic)
    {
        OnClickAchievement.Invoke(_Level, _IdMusic);
    }
    public void HandleClickRanking(int _Level, string _IdMusic)
    {
        OnClickRanking.Invoke(_Level, _IdMusic);
    }
    public void HandleSpeed(int _Speed)
    {
        // The value arrives already cut to an int by the speed panel's slider handler.
        OnSelectSpeed.Invoke(_Speed);
    }

    public void HandleClickLiveLock()
    {
        OnClickLiveLock.Invoke();
    }
    public void HandleClickPlus()
    {
        OnClickPlusEnergy.Invoke();
    }
}
