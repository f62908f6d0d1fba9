/*
 * Event song list. Init either shows the finished state with a reward button or fills a scroll
 * view with one UIMusicEvent row per song. Rows are pooled in listMusic: when there are more songs
 * than rows the whole pool is destroyed and rebuilt, otherwise the existing rows are refreshed and
 * any extra rows hidden. Each row's live click is forwarded as OnClick with a level and a song id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UISelectSongEvent : MonoBehaviour
{
    [Serializable]
    public class EventClickLevel : UnityEvent<Int32, String> { }
    public EventClickLevel OnClick;
    public UnityEvent OnClickBtnGetRewards;

    [Serializable]
    public class Data
    {
        public Boolean isFinish;
        public Boolean isGetRewards;
        public List<UIMusicEvent.Data> listdataMusic;

        public Data()
        {
            listdataMusic = new List<UIMusicEvent.Data>();
        }
    }
    public Data data;
    public List<UIMusicEvent> listMusic;

    public GameObject PrefabMusic;
    public ScrollRect BoxMusic;
    public Button btnGetRewards;
    public Text strFinish;
    public Text txtGetRewards;
    public Sprite[] spBtnGetRewards;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Init(Data _data)
    {
        data = _data;
        // When finished, the song list is hidden and the finish text and reward button are shown;
        // otherwise the reverse.
        BoxMusic.gameObject.SetActive(!data.isFinish);
        strFinish.gameObject.SetActive(data.isFinish);
        btnGetRewards.gameObject.SetActive(data.isFinish);
        if (data.isFinish)
        {
            // The reward button is clickable only while rewards are unclaimed. Claimed rewards use
            // sprite 0 with gray text, unclaimed ones sprite 1 with white text.
            btnGetRewards.interactable = !data.isGetRewards;
            if (data.isGetRewards)
            {
                btnGetRewards.GetComponent<Image>().sprite = spBtnGetRewards[0];
                txtGetRewards.color = Color.gray;
            }
            else
            {
                btnGetRewards.GetComponent<Image>().sprite = spBtnGetRewards[1];
                txtGetRewards.color = Color.white;
            }
        }
        else
        {
            // With fewer rows than songs, every row is destroyed and the full set is built anew,
            // so 2 rows and 5 songs gives 5 new rows.
            if (listMusic.Count < _data.listdataMusic.Count)
            {
                foreach (UIMusicEvent _ObjMuiscEvent in listMusic)
                {
                    Destroy(_ObjMuiscEvent.gameObject);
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
    }
    /// <summary>
    /// Loops over data.listdataMusic, which Init has set to the same list that is passed as _data.
    /// </summary>
    void CreateMusic(List<UIMusicEvent.Data> _data)
    {
        for (int i = 0; i < data.listdataMusic.Count; i++)
        {
            GameObject _MusicObj = Instantiate(PrefabMusic, new Vector3(0, 0, 0), Quaternion.identity);
            UIMusicEvent _MusicEvent = _MusicObj.GetComponent<UIMusicEvent>();
            listMusic.Add(_MusicEvent);
            // Places the row under the scroll content, then resets its scale to one.
            _MusicObj.transform.SetParent(BoxMusic.content.transform);
            _MusicObj.transform.localScale = Vector3.one;
            // Clearing the listeners first leaves HandleSelectMusic as the only handler on the
            // row.
            _MusicEvent.OnClickLive.RemoveAllListeners();
            _MusicEvent.OnClickLive.AddListener(HandleSelectMusic);
            _MusicEvent.Init(data.listdataMusic[i]);
            _MusicEvent.gameObject.SetActive(true);
        }
    }
    void UpdateMusic(List<UIMusicEvent.Data> _data)
    {
        // Row i is initialised with _data[i] and shown on each pass where j >= i, and hidden where
        // j < i, so the last pass decides its state. With 5 rows and 3 songs, rows 0 to 2 end up
        // shown with songs 0 to 2 and rows 3 and 4 hidden. An empty list leaves every row as it
        // was.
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
                    listMusic[i].Init(_data[i]);
                    listMusic[i].gameObject.SetActive(true);
                }
            }
        }
    }

    public void HandleSelectMusic(Int32 _Level, String _IdMusic)
    {
        OnClick.Invoke(_Level, _IdMusic);
    }

    public void HandleBtnGetRewards()
    {
        OnClickBtnGetRewards.Invoke();
    }
}
