/*
 * Fills the song panel for one album and shows one of three views chosen by Data.SelectView: 0 is
 * the scrollable song list, 1 is a lock view with a target star count, and 2 is a challenge view
 * with bonus gates and an energy cost. The album name, challenge detail and star counts are
 * written whatever the view. In view 0, entries are rebuilt from the prefab only when there are
 * fewer than the songs to show; otherwise the existing ones are reused through UpdateMusic. Each
 * created entry's click events are wired to the Handle methods, which re-raise them through this
 * panel's events with the same level and music id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UI_SelectMusic : MonoBehaviour 
{
    [System.Serializable]
    public class EventClickLevel : UnityEvent<int, string> { }

    [System.Serializable]
    public class EventClick : UnityEvent<string> { }

    /// <summary>
    /// OnClick carries the live-play click, OnClickLevel the difficulty clicks, and the other two
    /// the achievement and ranking clicks, all as level plus music id.
    /// </summary>
    public EventClickLevel OnClickLevel,OnClick,OnClickAm,OnClickRanking;
    public UnityEvent OnClickLive;

    [System.Serializable]
    public class Data
    {
        /// <summary>
        /// Only 0, 1 and 2 change which objects are active; any other value leaves the previous
        /// view as it was.
        /// </summary>
        public int SelectView;

        public string NameAlbum;
        public int CurrentStar;
        public int MaxStar;

        public int TargetStar;

        public string NameMusicChallenge;
        public string detailChallenge;
        public int bonusRed;
        public int bonusBlue;
        public int bonusGreen;

        public int EnergyUse;
        public List<UI_Music.Data> listdataMusic;


        public Data()
        {
            SelectView = 0;
            listdataMusic = new List<UI_Music.Data>();

            NameAlbum = "";
            detailChallenge = "";
            CurrentStar = 0;
            MaxStar = 0;

            TargetStar = 0;
            NameMusicChallenge = "";
            EnergyUse = 0;
        }
    }
    public Data data;

    public GameObject objStar;
    public List<UI_Music> listMusic;
    public GameObject PrefabMusic;
    public GameObject BoxMusic;
    public Text TxtNameAlbum, TxtCurrentStar, TxtMaxStar;
    public Text TxtTargetStar,TxtNameMusicChallenge,TxtDetailChallenge;
    public Image GateRed, GateBlue, GateGreen;
    public Text TxtEnergyUse;
    public GameObject objScrollview,objLock,objChallenge;

    private float perRed, perGreen;

    void Start () {

    }

    void Update () {
    }

    public void Init(Data _data)
    {
        data = _data;
        TxtNameAlbum.text = _data.NameAlbum;

        TxtDetailChallenge.text = _data.detailChallenge;
        TxtCurrentStar.text = _data.CurrentStar.ToString();
        // Shown with a slash prefix, for example "/ 30", next to the current star text.
        TxtMaxStar.text = "/ " + _data.MaxStar.ToString();

        if (data.SelectView == 0)
        {
            objScrollview.SetActive(true);
            objLock.SetActive(false);
            objChallenge.SetActive(false);
            objStar.SetActive(true);
            // Entries are rebuilt only when there are too few; an equal or larger pool is reused,
            // and UpdateMusic hides the extras.
            if (listMusic.Count < _data.listdataMusic.Count)
            {
                foreach (var item in listMusic)
                {
                    Destroy(item.gameObject);
                }
                listMusic.Clear();
                data = _data;
                CreateMusic(_data.listdataMusic);
            }
            else if (listMusic.Count >= data.listdataMusic.Count)
            {
                UpdateMusic(_data.listdataMusic);
            }
        }
        else if (data.SelectView == 1)
        {
            objLock.SetActive(true);
            objChallenge.SetActive(false);
            objScrollview.SetActive(false);
            objStar.SetActive(false);
            // The lock view shows only the target star count; the song list and star display are
            // hidden.
            TxtTargetStar.text = data.TargetStar.ToString();

        }else if (data.SelectView == 2)
        {
            objLock.SetActive(false);
            objChallenge.SetActive(true);
            objScrollview.SetActive(false);
            objStar.SetActive(false);

            TxtNameMusicChallenge.text = data.NameMusicChallenge;
            // Each gate is shown only when its bonus is above zero.
            GateRed.gameObject.SetActive(data.bonusRed > 0);
            GateBlue.gameObject.SetActive(data.bonusBlue > 0);
            GateGreen.gameObject.SetActive(data.bonusGreen > 0);

            TxtEnergyUse.text = data.EnergyUse.ToString();
        }
    }
    
    private void CreateMusic(List<UI_Music.Data> _data)
    {
        // Iterates the data field, which Init has set to the same list passed in.
        for (int i = 0; i < data.listdataMusic.Count; i++)
        {
            GameObject spawnObj = Instantiate(PrefabMusic, new Vector3(0, 0, 0), Quaternion.identity);
            UI_Music newObj = spawnObj.GetComponent<UI_Music>();
            listMusic.Add(newObj);
            spawnObj.transform.SetParent(BoxMusic.transform);
            spawnObj.transform.localScale = Vector3.one;

            // Clearing before adding keeps one script listener per event. RemoveAllListeners does
            // not touch listeners set in the Inspector.
            newObj.OnClickEasy.RemoveAllListeners();
            // All five difficulty buttons share one handler; the level argument tells them apart.
            newObj.OnClickEasy.AddListener(HandleSelectLevel);
            newObj.OnClickNormal.RemoveAllListeners();
            newObj.OnClickNormal.AddListener(HandleSelectLevel);
            newObj.OnClickHard.RemoveAllListeners();
            newObj.OnClickHard.AddListener(HandleSelectLevel);
            newObj.OnClickExpert.RemoveAllListeners();
            newObj.OnClickExpert.AddListener(HandleSelectLevel);
            newObj.OnClickMV.RemoveAllListeners();
            newObj.OnClickMV.AddListener(HandleSelectLevel);

            newObj.OnClickLive.RemoveAllListeners();
            // The entry's live click goes to HandleSelectMusic, which raises OnClick.
            newObj.OnClickLive.AddListener(HandleSelectMusic);
            newObj.OnClickAchievement.RemoveAllListeners();
            newObj.OnClickAchievement.AddListener(HandleClickAm);
            newObj.OnClickRanking.RemoveAllListeners();
            newObj.OnClickRanking.AddListener(HandleClickRanking);

            newObj.Init(data.listdataMusic[i]);
            newObj.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The last pass of the inner loop decides each entry: entries with index below the data count
    /// are initialised and shown, and the rest are hidden. With 5 entries and 3 songs, entries 0–2
    /// are shown and 3–4 hidden. An empty list changes nothing.
    /// </summary>
    private void UpdateMusic(List<UI_Music.Data> _data)
    {
        for (int i = 0; i < listMusic.Count; i++)
        {
            for (int j = 0; j < _data.Count; j++)
            {
                if (i > j)
                {
                    listMusic[i].gameObject.SetActive(false);
                }
                else
                {
                    // Safe to index here because i ≤ j < _data.Count.
                    listMusic[i].Init(_data[i]);
                    listMusic[i].gameObject.SetActive(true);
                }
            }
        }
    }

    public void HandleSelectMusic(int _Level, string _IdMusic)
    {
        OnClick.Invoke(_Level,_IdMusic);
    }
    public void HandleClickAm(int _Level, string _IdMusic)
    {
        OnClickAm.Invoke(_Level, _IdMusic);
    }
    public void HandleClickRanking(int _Level, string _IdMusic)
    {
        OnClickRanking.Invoke(_Level, _IdMusic);
    }
    public void HandleSelectLevel(int _Level, string _IdMusic)
    {
        OnClickLevel.Invoke(_Level, _IdMusic);
    }
    public void OnclickLiveDown()
    {
        OnClickLive.Invoke();
    }
}
