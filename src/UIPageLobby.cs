/*
 * Drives the lobby page: notice badges for dress, quest, gift and inbox, a news-feed text line,
 * voice and emotion buttons, and a promotion snap area. Init stores the Data and sets default
 * badge visibility. It then applies badges, badge text, the news feed, button states and
 * promotions in that order. Open and close play move and fade animations on four Animators, and
 * each click handler re-raises its own UnityEvent.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
public class UIPageLobby : UIBase
{
    public Data data;

    public EventOnClickNews onClickNews;
    [Serializable]
    public class Data
    {
        /// <summary>
        /// Dress, gift and inbox counts turn their badges on at 1 or more. noticeQuest and
        /// noticeMaxQuest only form the quest text.
        /// </summary>
        public int noticeDress;
        public int noticeGift;
        public int noticeInbox;
        public int newsPage;
        public int noticeQuest;
        public int noticeMaxQuest;
        public string newsFeed;
        public bool isVoice;
        public bool isEmotion;

        public UILobbySnap.Data dataLobbySnap;
        public Data()
        {
            // This default does not survive Init, which calls _SetNewsFeed with an empty string.
            newsFeed = "Default";
            this.noticeDress = 0;
            this.noticeQuest = 0;
            this.noticeMaxQuest = 0;
            this.noticeGift = 0;
            this.noticeInbox = 0;
            this.newsPage = 1;
            dataLobbySnap = new UILobbySnap.Data();
        }
    }
    [Serializable]
    public class EventOnClickNews : UnityEvent<string>
    {
    }


    public Text tnoticeDress;
    public Text tnoticeQuest;
    public Text tnoticeGift;
    public Text tnoticeInbox;
    public Text tNewsFeed;

    public Button voiceBtn;
    public Button emotionBtn;


    public UnityEvent onClickDress;
    public UnityEvent onClickQuest;
    public UnityEvent onClickGift;
    public UnityEvent onClickInbox;
    public UnityEvent onClickLetDance;
    public UnityEvent onClickChallenge;
    public UnityEvent onClickEmotion;
    public UnityEvent onClickVoice;

    public Animator animRight;
    public Animator animLeft;
    public Animator animText;
    public Animator animAlpha;

    public Image noticeBoxPicDress;
    public Image noticeBoxPicQuest;
    public Image noticeBoxPicGift;
    public Image noticeBoxPicInbox;

    public GameObject SnapObject;
    public GameObject newsFeedObj;

    public UILobbySnap snap;
    public void Init(Data _data)
    {
        data = _data;


        // Dress, gift and inbox start hidden, and _SetNotice then shows the ones with counts.
        // Quest is forced visible here and _SetNotice never changes it.
        tnoticeDress.enabled = false;
        tnoticeGift.enabled = false;
        tnoticeInbox.enabled = false;

        noticeBoxPicDress.enabled = false;
        noticeBoxPicGift.enabled = false;
        noticeBoxPicInbox.enabled = false;
        tnoticeQuest.enabled = true;
        noticeBoxPicQuest.enabled = true;
       
        _SetNotice();
        _SetTextNotice();
        // An empty string hides newsFeedObj and clears data.newsFeed. Feed text appears only after
        // a later _SetNewsFeed call with non-empty text.
        _SetNewsFeed("");
        _SetVoice(data.isVoice);
        _SetEmotion(data.isEmotion);
        _SetPromotion(data.dataLobbySnap);
    }

    /// <summary>
    /// Stores the flag and makes the voice button clickable only when the flag is true. Calling it
    /// with no argument disables the button.
    /// </summary>
    public void _SetVoice(bool _isEnable=false)
    {
        data.isVoice = _isEnable;
        voiceBtn.interactable = data.isVoice;
    }
    public void _SetEmotion(bool _isEnable = false)
    {
        data.isEmotion = _isEnable;
        emotionBtn.interactable = data.isEmotion;
    }
    public void _SetNewsFeed(string _strNews="")
    {
        data.newsFeed = _strNews;
        // Null or empty text hides the whole feed object. Otherwise the text is set and the
        // move-in animation is played.
        if (!string.IsNullOrEmpty(data.newsFeed))
        {
            newsFeedObj.SetActive(true);
            tNewsFeed.text = data.newsFeed;
            animText.Play("LobbyTextMoveIn");
        }
        else
        {
            newsFeedObj.SetActive(false);
        }
    }
    public void _SetPromotion(UILobbySnap.Data _data)
    {
        data.dataLobbySnap = _data;
        // The snap is initialized only when at least one promotion exists. With none, snap.Init is
        // skipped and SnapObject is hidden.
        if (data.dataLobbySnap.listDataPromotion.Count>0)
        {
            snap.Init(data.dataLobbySnap);
            SnapObject.SetActive(true);
        }
        else
        {
            SnapObject.SetActive(false);
        }
    }




    void _SetTextNotice()
    {
        tnoticeDress.text = data.noticeDress + "";
        // Quest text shows current/max, so 2 and 5 give "2/5". The other badges show the bare
        // count.
        tnoticeQuest.text = data.noticeQuest+"/"+data.noticeMaxQuest;
        tnoticeGift.text = data.noticeGift + "";
        tnoticeInbox.text = data.noticeInbox + "";
    }
    public void _SetNotice()
    {
        // Each counted badge toggles its text and image together at a threshold of 1. For example,
        // noticeGift 0 hides both gift parts and 3 shows them. The text is refreshed at the end,
        // so a public call on its own also updates the counts.
        if (data.noticeDress >= 1)
        {
            tnoticeDress.enabled = true;
            noticeBoxPicDress.enabled = true;

        }
        else
        {
            tnoticeDress.enabled = false;
            noticeBoxPicDress.enabled = false;
        }  

        if (data.noticeGift >= 1)
        {
            tnoticeGift.enabled = true;
            noticeBoxPicGift.enabled = true;
        }
        else
        {
            tnoticeGift.enabled = false;
            noticeBoxPicGift.enabled = false;

        } 
        if (data.noticeInbox >= 1)
        {
            tnoticeInbox.enabled = true;
            noticeBoxPicInbox.enabled = true;
        }
        else
        {
            tnoticeInbox.enabled = false;
            noticeBoxPicInbox.enabled = false;
        }

        _SetTextNotice();
     

    }
    public override void OpenUI(System.Action _actionComplete = null)
    {
        // The left and right panels move in and the text box fades in. The feed text's move-in is
        // started by _SetNewsFeed instead, while CloseUI plays its move-out.
        base.OpenUI(_actionComplete);
        animLeft.Play("LobbyLeftMoveIn");
        animRight.Play("LobbyRightMoveIn");
        animAlpha.Play("LobbyTextBoxAlphaIn");
        FinishOpenUI();
    }
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animLeft.Play("LobbyLeftMoveOut");
        animRight.Play("LobbyRightMoveOut");
        animText.Play("LobbyTextMoveOut");
        animAlpha.Play("LobbyTextBoxAlphaOut");
        FinishCloseUI();
    }
    public void _OnClickDress()
    {
        onClickDress.Invoke();
    }
    public void _OnClickQuest()
    {
        onClickQuest.Invoke();
    }
    public void _OnClickGift()
    {
        onClickGift.Invoke();
    }
    public void _OnClickInbox()
    {
        onClickInbox.Invoke();
    }
    public void _OnClickLetDance()
    {
        onClickLetDance.Invoke();
    }
    public void _OnClickChallenge()
    {
        onClickChallenge.Invoke();
    }
    public void _OnClickEmotion()
    {
        onClickEmotion.Invoke();
    }
    public void _OnClickVoice()
    {
        onClickVoice.Invoke();
    }
    public void _HandleOnClickNews(string _idNews)
    {

        onClickNews.Invoke(_idNews);
    }
    
}
