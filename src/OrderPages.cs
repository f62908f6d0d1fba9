/*
 * Registers the scene's pages by EPage and opens each either as a full page or as a stacked popup.
 * Start hides every listed page, fills the lookup, and resets the popup background and counter. It
 * then calls ControlPages.Init and ControlPages.Goto, so pages are registered before control moves
 * on. OpenPage wires the page to the scene's MenuBar when one exists. OpenPopup raises the shared
 * popup background and counts open popups, and HandleClosePopup lowers or hides that background as
 * the count drops.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrderPages : MonoBehaviour
{
    public enum EScene
    {
        None,
        Login,
        Main,
        SelectDance,
        ManageTeam,
        Gacha,
        GamePlay,
        ResultScore,
        Design,
        ARMember,


    }

    public enum EPage
    {
        None,
        PageSelectMemberDetail, // หน้าเลือกสมาชิกเพื่อดูว่าคะแนนเท่าไหร่
        PageMemberDetail, // หน้าดูสมาชิก
        PageDance, // หน้าเต้น
        PageEditTeam, // หน้าเลือกทีม
        PageLobby, // หน้าล้อบบี้
        PageGamePlay, // หน้าเล่นเกม
        PageUpgradeLevel, //หน้าเพิ่มเลเวล
        PageSellMember,//หน้าขายสมาชิก
        PageSelectTeamDance, // หน้าเลือกทีมก่อนเต้น
        PageResultScene, // หน้าคะแนน
        PagePreviewStage, // หน้าดู3Dฉาก
        PageResultUser, // หน้าดูผลลัพของคนที่เล่น
        PageSkillReward, //หน้าดูslot skill
        PageEnhance, // หน้าเสิรม
        PageMemberEvolution, // หน้าเพิ่มจำนวนคนในทีม
        PopUpEnhance,//POPUPเพิ่มสกิลสมาชิก
        PopUpConfirmUpgrade,//POPUPยืนยันการอัพสกิล
        PopUpDropCard,//POPUPการ์ดดร็อป
        PopUpSelectMember,//POPUPเลือกสมาชิก

        PageManageTeam, //N. หน้าจัดการทีม
        PageResultExpTeam, // N. หน้าเพิ่มexp ทีม
        PopupSellMember,//N
        PopupUpgradeStar,//N

        PageSetupLobby, // N หน้าล็อบบี้ ต้วเกม
        PopupLobbySelectMember,//N

        PageTeamSetting,//N หน้าตั้งค่าทีม
        PopupSwitchMember,//N

        PageProfile,//N
        PopUpEditTeamName, //เปลี่ยนชื่อทีม

        PageLogin,//เล่นครั้งแรก
        PageCreateProducerName, //หน้าเขียนชื่อผู้เล่นใหม่

        PageGacha,//หน้ากาชา
        PageOpenCard, //หน้าเปิดการ์ด
        PageStart,//หน้าเล่นครั้งแรก
        PopupUseBottleEnergy,
        PageCollection,//หน้าคอลเลกชั่น
        PopupConfirmUseBottleEnergy,
        PopupUseCoupon,
        PageOther,
        PopupConfirmResource,
        PopupSelectBackgroundLobby,
        PopupConfirmPurchase,
        PageTheater,
        PopupSelectDub,
        PopupSelectStagePlay,
        PopupGetItem,
        PageSelectChallenge,
        PageDailyQuest,
        PageGift,
        PageInBox,
        PageRewardChallenge,
        PageArchievement,
        PageLoginReward,
        PageCraftItem,
        PageClaimCode,
        PopUpSelectItemCraft,
        PageRanking,
        PopUpConfrimCraft,
        PageSetting,
        PopUpBoxMessage,
        PageShop,
        PopupMessageBox,
        PageSelectStartMember,
        PopUpConfirmSelectMember,
        PopUpCreateProducerName,
        PopUpDialog,
        PageARMember,
        PopupTicket,
        PageGachaItem,
        PageEnhanceAnim,
        PageUpgradeLevelAnim,
        PageUpgradeStarAnim,
        PopUpCardFull,
        PageLoadAsset,
        PopupLanguage,
        PopupRateGacha,
        PopupLevelUp,
        PageCredit,
        PopupRankingSongLevel,
    }
    [System.Serializable]
    public class DataPage
    {
        public string namePage;
        public PageBase scriptObj;
        public EPage page;
        public MenuBar.DataMenuBar dataMenuBar;
    }

    public EScene scene;
    public EPage pageStart;
    public EPage pageBack;
    public EScene sceneBack;
    /// <summary>
    /// Each entry's page must be unique, because Start adds them to dicPages with Add, which throws
    /// on a repeated key.
    /// </summary>
    public List<DataPage> listPage;

    MenuBar menuBar;
    Dictionary<EPage, DataPage> dicPages;

    /// <summary>
    /// Finds the MenuBar lazily and calls its Init only when it is first found. While none exists,
    /// the search repeats on every access and callers skip the menu bar steps.
    /// </summary>
    private MenuBar GetMenuBar
    {
        get
        {
            if (menuBar == null)
            {
                menuBar = FindObjectOfType<MenuBar>();
                if (menuBar != null)
                {
                    menuBar.Init();
                }

            }
            return menuBar;
        }
    }


    BackgroundPopup bgPopup;
    /// <summary>
    /// Number of popups opened and not yet closed; it decides whether closing one hides the
    /// background.
    /// </summary>
    int countPopup;


    // Start is called before the first frame update
    void Start()
    {
        //set base page
        dicPages = new Dictionary<EPage, DataPage>();
        // set each page
        for (int i = 0; i < listPage.Count; i++)
        {
            // Every page starts hidden, so only pages opened later are shown.
            listPage[i].scriptObj.SetActiveUI(false);
            dicPages.Add(listPage[i].page, listPage[i]);
        }
        //setup popup
        bgPopup = FindObjectOfType<BackgroundPopup>();
        if (bgPopup != null)
        {
            bgPopup.SetBackground(false, false);
        }
        countPopup = 0;

        ControlPages.Init();
        ControlPages.Goto(EPage.None, EScene.None, false);

    }
    #region function
    /// <summary>
    /// Lets callers test an EPage first, since OpenPage and OpenPopup index dicPages directly and
    /// throw for an unregistered page.
    /// </summary>
    public bool CheckPage(EPage _page)
    {

        return dicPages.ContainsKey(_page);
    }
    public void OpenPage(EPage _page)
    {
        dicPages[_page].scriptObj.isPopup = false;
        dicPages[_page].scriptObj.pageOrder = _page;//set order page
        //set menu bar
        if (GetMenuBar != null)
        {
            // The close hook is attached only when a menu bar exists, so closing this page closes
            // the bars HandleChangePage just opened.
            dicPages[_page].scriptObj.actionClosePage = HandleClosePage;
            GetMenuBar.HandleChangePage(dicPages[_page]);
            dicPages[_page].scriptObj.topBarMenu = GetMenuBar.topBarMenu;
        }
        dicPages[_page].scriptObj.Init();//Activate UI page and Set Value in page
    }
    public void OpenPopup(EPage _page, System.Action<bool> _callback, bool _isAlpha = false)
    {
        dicPages[_page].scriptObj.isPopup = true;
        dicPages[_page].scriptObj.pageOrder = _page;//set order page
        countPopup++;
        if (bgPopup != null)
        {
            // An index past the last child moves the background to the end. The popup is then also
            // set to 100 after it, so the popup lands last and draws over the background.
            bgPopup.transform.SetSiblingIndex(100);
            bgPopup.SetBackground(true, _isAlpha);
        }
        if (GetMenuBar != null)
        {
            dicPages[_page].scriptObj.topBarMenu = GetMenuBar.topBarMenu;
        }
        // Clearing first drops handlers left from an earlier opening. Each close then runs
        // HandleClosePopup once, followed by _callback with the same confirm flag.
        dicPages[_page].scriptObj.actionClosePopup = null;
        dicPages[_page].scriptObj.actionClosePopup += HandleClosePopup;
        dicPages[_page].scriptObj.actionClosePopup += _callback;
        dicPages[_page].scriptObj.uiBase.transform.SetSiblingIndex(100);
        dicPages[_page].scriptObj.Init();//Activate UI page and Set Value in page
    }
    /// <summary>
    /// With two popups open, closing one drops countPopup to 1 and moves the background one sibling
    /// slot lower. Closing the last drops it to 0, sends the background to index 0 and hides it.
    /// The &lt;= 0 test also catches a count pushed below zero.
    /// </summary>
    void HandleClosePopup(bool _isConfirm)
    {
        countPopup--;
        if (bgPopup != null)
        {
            if (countPopup <= 0)
            {
                bgPopup.transform.SetSiblingIndex(0);
                bgPopup.SetBackground(false, false);
            }
            else
            {
                bgPopup.transform.SetSiblingIndex(bgPopup.transform.GetSiblingIndex() - 1);
            }

        }
    }
    void HandleClosePage()
    {
        GetMenuBar.CloseUseBar();
    }
    #endregion
}
