/*
 * Shows one quest's name and its current and max counts, and fills in the quest icon once a
 * texture arrives. Init gives the data's HelperTexture2D the HandleTexture2D method as its
 * callback and hides the icon. In the code here, the image becomes visible only in that callback.
 */
using UnityEngine;
using UnityEngine.UI;
//เอาไว้ทำ UIPageDailyQuast
public class BoxQueat : UIBase
{
    [System.Serializable]
    public class EventClick : UnityEngine.Events.UnityEvent<string>
    {

    }

    public EventClick OnClickCollect;


    [System.Serializable]
    public class Data
    {
        public HelperTexture2D _iTemQueat;
        public string _questName;
        public int _currentQuest;
        public int _maxQuest;
        public Data()
        {
            _iTemQueat = new UIBase.HelperTexture2D();
            _questName = "";
            _currentQuest = 0;
            _maxQuest = 0;
        }
    }
    public Animator animUI_PageRanking;
    public Button btnCollect;

    public RawImage imgItemQueat;
    public Text questName;
    public Text currentQuest;
    public Text maxQuest;
    public Data data;
    public void Init(Data _data)
    {
        data = _data;
        questName.text = data._questName;
        currentQuest.text = data._currentQuest.ToString();
        maxQuest.text = data._maxQuest.ToString();

        // Assigning the callback lets the helper deliver the texture later. HandleTexture2D then
        // swaps in the texture and reveals the image each time it runs.
        data._iTemQueat.SetActionTexture2D = HandleTexture2D;

        imgItemQueat.gameObject.SetActive(false);
    }
    public void HandleTexture2D(Texture2D _texture)
    {
        imgItemQueat.texture = _texture;
        imgItemQueat.gameObject.SetActive(true);
    }
  
}
