/*
 * Maps each scene name to the builder that creates its objects, and holds the helpers the builders
 * share. Register finds every static non-public method with no parameters whose name starts with
 * Build, and stores an action that runs it and then every matching Pages<Scene>_ method. Most
 * builders start with Common, which puts a new canvas and OrderPages into the shared static
 * fields. Add parents new objects to that canvas by default, and Page registers each page in
 * orderPages, so both fields must be set before either helper runs. Items, CardFull, CardMember
 * and ScoreAchievement build lists and views that several pages reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DataStruct;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

/// <summary>
/// The game's scenes: a builder for each, registered by the scene's name, that creates what the
/// Unity scene holds. References a builder leaves unset are filled by the stand-in's serializer
/// with placeholders, as the scene would have assigned something there, unless the builder says the
/// scene leaves them empty.
/// </summary>
public static partial class SceneTable
{
    /// <summary>
    /// Clears the table first, so calling Register again rebuilds it rather than adding to it.
    /// </summary>
    public static void Register()
    {
        // Each scene's builder is a method Build<Scene> of this class, in a file of its own; the
        // methods Pages<Scene>_<part> then add that part's pages to the scene.
        SceneManager.Builders.Clear();
        StageAssets();
        // Register itself is public, so this search for static non-public methods never picks it
        // up as a builder.
        MethodInfo[] methods = typeof(SceneTable).GetMethods(BindingFlags.Static | BindingFlags.NonPublic);
        foreach (MethodInfo method in methods.Where(m => m.Name.StartsWith("Build") && m.GetParameters().Length == 0))
        {
            // Dropping the five letters of "Build" leaves the scene key; BuildMain gives "Main".
            string scene = method.Name.Substring(5);
            // The underscore keeps scenes whose names share a start apart: PagesBeatEditor2_X
            // starts with "PagesBeatEditor2_" but not with "PagesBeatEditor_". GetMethods returns
            // methods in no fixed order, so the parts of one scene should not depend on running in
            // a given order.
            MethodInfo[] parts = methods.Where(m => m.Name.StartsWith("Pages" + scene + "_")).ToArray();
            // A foreach variable is fresh on each pass, so each action keeps its own method and
            // parts.
            SceneManager.Builders[scene] = () =>
            {
                // The builder runs before the parts so the canvas and orderPages they add to are
                // already set.
                method.Invoke(null, null);
                foreach (MethodInfo part in parts) part.Invoke(null, null);
            };
        }
    }

    /// <summary>Sound ids the scripts play; each scene's SoundControlScript holds a clip for each.</summary>
    static readonly string[] soundIds =
    {
        "pressbtn", "bgMusic", "bgMusic2", "selectstartmember", "selectsetting", "clickcard", "pay", "ticketgacha",
        "bell", "centerGreeting", "cheering", "clapresult", "clear", "cleargame", "clickupgrade", "combo", "conopengacha",
        "enchance", "enchancefail", "endSRcard", "endbgresult", "fail", "fullcombo", "missNote", "nextteam", "openCardNR",
        "openCardNewNR", "openCardNewSR", "openCardNewSSR", "openCardSR", "openItemGacha", "openNcard", "openRcard",
        "opengacha", "openitemgacha", "photon", "resultscore", "sayhiAudience", "selectitemcraft", "selectlevelsong",
        "start", "startopengacha", "switchalbum", "wrong", "S1", "S2", "H1",
    };

    /// <summary>
    /// Shared by Add as the default parent; Common and BuildTestSoundScript each replace it with a
    /// new canvas.
    /// </summary>
    static GameObject canvas;
    /// <summary>
    /// Set only by Common and kept between builds, so a page added without Common in the same build
    /// would go into the previous scene's list.
    /// </summary>
    static OrderPages orderPages;

    static T Add<T>(string _name, Transform _parent = null) where T : Component
    {
        GameObject obj = new GameObject(_name);
        // With false, the child keeps its local position, rotation and scale instead of its world
        // ones.
        obj.transform.SetParent(_parent == null ? canvas.transform : _parent, false);
        return obj.AddComponent<T>();
    }

    static List<T> Items<T>(int _count) where T : UnityEngine.Object
    {
        // The array's slots are all null, so Items<Sprite>(4) gives a list whose Count is 4 and
        // whose entries are null until something sets them.
        return new List<T>(new T[_count]);
    }

    /// <summary>A page: an object with the page script and a child with its view set as uiBase.</summary>
    static TPage Page<TPage, TUI>(EPage _page, Action<TPage, TUI> _wire = null, bool _top = false, bool _bottom = false, bool _back = false)
        where TPage : PageBase where TUI : UIBase
    {
        // The page object is named after the enum value and its view after the view type, and the
        // view sits under the page.
        TPage page = Add<TPage>(_page.ToString());
        TUI ui = Add<TUI>(typeof(TUI).Name, page.transform);
        ui.gameObject.AddComponent<Animator>();
        page.uiBase = ui;
        // The entry ties the enum value, its name and the page script together for OrderPages.
        OrderPages.DataPage data = new OrderPages.DataPage { namePage = _page.ToString(), scriptObj = page, page = _page };
        // The three flags decide which parts of the menu bar this page shows.
        data.dataMenuBar = new MenuBar.DataMenuBar { useTopBarMenu = _top, useBottomMenu = _bottom, useBackPage = _back };
        orderPages.listPage.Add(data);
        // Wiring runs after uiBase is set and the page is registered, so a wiring lambda can use
        // both.
        if (_wire != null) _wire(page, ui);
        return page;
    }

    /// <summary>The full card view, with a sprite for each rarity and colour, five stars and the
    /// button of an unlocked card.</summary>
    static UI_CardFull CardFull()
    {
        UI_CardFull card = Engine.Prefab<UI_CardFull>("CardFull");
        // The card's button is its own child, and a click calls the card's own handler.
        card.btnCard = Add<Button>("btnCard", card.transform);
        card.btnCard.onClick.AddListener(card.OnClickCard);
        card.SrenteTecrerity = Items<Sprite>(4);
        card.SpriteColorCard = Items<Sprite>(3);
        card.imgStar = Items<Image>(5);
        return card;
    }

    /// <summary>The small card view, with its sprite and colour lists sized as the code indexes them.</summary>
    static UICardMember CardMember(UICardMember _card)
    {
        _card.SrenteTecrerity = Items<Sprite>(4);
        _card.SpriteEnchance = Items<Sprite>(6);
        _card.imgStar = Items<Image>(5);
        _card.SpriteColorCard = Items<Sprite>(3);
        // One sprite slot per ETypeSkill name, so adding a value to that enum lengthens this list.
        _card.listSpSkill = Items<Sprite>(Enum.GetNames(typeof(ControllerbtnCanvas.DataButton.ETypeSkill)).Length);
        _card.listSpCenterSkill = Items<Sprite>(6);
        // Four colours, one per point level the card shows.
        _card.listColorPointShow = new List<Color> { Color.white, Color.green, Color.blue, Color.yellow };
        return _card;
    }

    /// <summary>What every scene holds: the canvas, OrderPages, the loading overlay, the warning
    /// popup, the tutorial, the sounds and the popup background.</summary>
    static void Common(EScene _scene, EPage _pageStart, params DataTutorial[] _tutorials)
    {
        // A new canvas each time, so objects built after this call go under this scene's canvas.
        canvas = new GameObject("Canvas", typeof(Canvas));
        orderPages = Add<OrderPages>("OrderPages");
        orderPages.scene = _scene;
        orderPages.pageStart = _pageStart;
        // A new, empty page list, so pages from an earlier build are not carried into this scene.
        orderPages.listPage = new List<OrderPages.DataPage>();
        Add<BGLoading>("BGLoading");
        WarningMessage warning = Add<WarningMessage>("WarningMessage");
        warning.objWarning = new GameObject("Warning");
        warning.objWarning.transform.SetParent(warning.transform, false);
        // The warning object starts hidden; txtMessage goes under it, so the text shows only when
        // the warning is shown.
        warning.objWarning.SetActive(false);
        warning.txtMessage = Add<Text>("txtMessage", warning.objWarning.transform);
        Add<TutorialScript>("TutorialScript").listTutorials = _tutorials.ToList();
        SoundControlScript sound = Add<SoundControlScript>("SoundControlScript");
        sound.listsIdSound = soundIds.ToList();
        // The two ids starting with bgMusic get 120-second clips and every other id gets a
        // 1-second one.
        sound.listsAudioClips = soundIds.Select(id => new AudioClip { name = id, length = id.StartsWith("bgMusic") ? 120f : 1f }).ToList();
        // The music player is the code's own, made when first needed and kept across scenes.
        Engine.LeaveEmpty(sound, "audioBackGround");
        Add<BackgroundPopup>("BackgroundPopup");
        // The MainCamera tag is what Camera.main looks for.
        Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
        // Add put the camera under the canvas, so it is found there by name to add the
        // AudioListener.
        canvas.transform.Find("Main Camera").gameObject.AddComponent<AudioListener>();
        // Every scene that calls Common gets the message box and the dialog popup.
        Page<PopupMessage, UIPopupMessageBox>(EPage.PopupMessageBox, (p, ui) =>
        {
            ui.OnclickConfirm.AddListener(p.OnClickConfirm);
            ui.OnclickCancel.AddListener(p.OnClickCancel);
        });
        Page<PopUpDialog, UIPopupDialog>(EPage.PopUpDialog, (p, ui) =>
        {
            ui.OnFinishDialog.AddListener(p.OnFinishDialog);
            ui.OnClickLockBtn.AddListener(p.OnClickBtnLock);
        });
    }

    // Popups several scenes hold, built alike in each.
    static void GetItemPopup()
    {
        Page<PopupGetItem, UIGetItem>(EPage.PopupGetItem, (p, ui) =>
        {
            ui.OnButtonOKClick.AddListener(p.OnClickOK);
            ui.item = Engine.Prefab<ItemPrefab>("ItemPrefab");
            ui.scrollRect = Add<ScrollRect>("scrollRect", ui.transform);
            // The content sits under the scroll rect and is set as its content.
            ui.scrollRect.content = Add<RectTransform>("content", ui.scrollRect.transform);
        });
    }

    /// <summary>The energy bottles and the confirm of using one.</summary>
    static void EnergyPopups()
    {
        Page<PopupUseBottleEnergy, UIPopupUseBottleEnergy>(EPage.PopupUseBottleEnergy, (p, ui) =>
        {
            ui.OnButtonUseClick.AddListener(p.OnClickUseBottle);
            ui.OnButtonBackClick.AddListener(p.OnClickBack);
            ui.item = Engine.Prefab<ItemBarPrefab>("ItemBar");
        });
        // In both energy popups the back and cancel buttons call OnClickBack.
        Page<PopupConfirmUseEnergy, UIPopupConfirmUseEnergy>(EPage.PopupConfirmUseBottleEnergy, (p, ui) =>
        {
            ui.OnButtonConfirmClick.AddListener(p.OnClickConfirm);
            ui.OnButtonCancelClick.AddListener(p.OnClickBack);
        });
    }

    static void SkillRewardPopup()
    {
        Page<PageSkillReward, UIPageSkillReward>(EPage.PageSkillReward, (p, ui) =>
        {
            ui.OnclickOk.AddListener(p.OnClickOk);
            ui.spLevels = new Sprite[5];
            // The score, combo and clear boxes are each built by ScoreAchievement under the view.
            ui.boxScore = ScoreAchievement("boxScore", ui.transform);
            ui.boxCombo = ScoreAchievement("boxCombo", ui.transform);
            ui.boxClear = ScoreAchievement("boxClear", ui.transform);
        });
    }

    static void RankingPopup()
    {
        Page<PopupRankingSongLevel, UI_PageRanking>(EPage.PopupRankingSongLevel, (p, ui) =>
        {
            ui.OnButtonBackClick.AddListener(p.HandleBack);
            ui.prefabBoxRanking = Engine.Prefab<BoxRanking>("BoxRanking");
            // Six rating frames and four rank colours, as null slots.
            ui.prefabBoxRanking.frameRating = Items<Sprite>(6);
            ui.prefabBoxRanking.colorRank = Items<Sprite>(4);
            ui.scollRect = Add<ScrollRect>("scollRect", ui.transform);
            ui.scollRect.content = Add<RectTransform>("content", ui.scollRect.transform);
        });
    }

    static void ConfirmResourcePopup()
    {
        Page<PopupConfirmResource, UIPopUpConfirmResource>(EPage.PopupConfirmResource, (p, ui) =>
        {
            ui.OnclickConfirm.AddListener(p.OnClickConfirm);
            ui.OnclickCancel.AddListener(p.OnClickCancel);
        });
    }

    /// <summary>A score, combo or clear box with its four rank steps (C, B, A, S).</summary>
    static BoxScoreAchievement ScoreAchievement(string _name, Transform _parent)
    {
        BoxScoreAchievement box = Add<BoxScoreAchievement>(_name, _parent);
        box.spHeaders = new Sprite[3];
        // Four steps per box, named Rank0 to Rank3, each added to the box's listItem in that
        // order.
        for (int i = 0; i < 4; i++)
        {
            ItemScoreAchievement item = Add<ItemScoreAchievement>("Rank" + i, box.transform);
            item.spBg = new Sprite[2];
            item.spRanks = new Sprite[4];
            box.listItem.Add(item);
        }
        return box;
    }

    /// <summary>The top bar, bottom tabs and back button, each a page of its own.</summary>
    static void Menu()
    {
        // Each bar and the back button is a page script with its own view as a child, and uiBase
        // is set by hand here because these do not go through Page.
        MenuBar menu = Add<MenuBar>("MenuBar");
        menu.topBarMenu = Add<TopBarMenu>("TopBarMenu", menu.transform);
        UITopBarMenu top = Add<UITopBarMenu>("UITopBarMenu", menu.topBarMenu.transform);
        menu.topBarMenu.uiBase = top;
        // Six rank sprites and five star objects, all null slots.
        top.rankList = Items<Sprite>(6);
        top.starList = Items<GameObject>(5);
        top.OnClickBtnDiamond.AddListener(menu.topBarMenu.OnClickDiamondBtn);
        top.OnClickBtnMoney.AddListener(menu.topBarMenu.OnClickMoneyBtn);
        top.OnClickBtnEnergy.AddListener(menu.topBarMenu.OnClickEnergyBtn);
        menu.bottomBarMenu = Add<BottomBarMenu>("BottomBarMenu", menu.transform);
        UIBottomBarMenu bottom = Add<UIBottomBarMenu>("UIBottomBarMenu", menu.bottomBarMenu.transform);
        menu.bottomBarMenu.uiBase = bottom;
        bottom.OnClickBtnTeam.AddListener(menu.bottomBarMenu.HandleClickBtnTeam);
        bottom.OnClickBtnGacha.AddListener(menu.bottomBarMenu.HandleClickBtnGacha);
        bottom.OnClickBtnLobby.AddListener(menu.bottomBarMenu.HandleClickBtnLobby);
        bottom.OnClickBtnShop.AddListener(menu.bottomBarMenu.HandleClickBtnShop);
        bottom.OnClickBtnOther.AddListener(menu.bottomBarMenu.HandleClickBtnOther);
        menu.backPage = Add<BackPage>("BackPage", menu.transform);
        UIBackPage back = Add<UIBackPage>("UIBackPage", menu.backPage.transform);
        menu.backPage.uiBase = back;
        back.OnBackPage.AddListener(menu.backPage.HandleBackPage);
    }

    /// <summary>
    /// Loading skips Common: it has no canvas or pages, only its own object at the scene root.
    /// </summary>
    static void BuildLoading()
    {
        GameObject obj = new GameObject("Loading");
        // The AudioListener is added to the same object and stored in Loading's audio field.
        obj.AddComponent<Loading>().audio = obj.AddComponent<AudioListener>();
    }

    static void BuildLogin()
    {
        // The English and Thai texts are the same; the tutorial is passed to Common, which puts it
        // in TutorialScript's list.
        DataTutorial t0 = new DataTutorial { idTutorial = "t0", nameTutorial = new DataLanguage { en = "Welcome", th = "Welcome" } };
        t0.listContent.Add(new DataContent { dialog = new DataLanguage { en = "Welcome, producer! Let's build your idol team.", th = "Welcome, producer! Let's build your idol team." } });
        // The scene opens on PageLogin.
        Common(EScene.Login, EPage.PageLogin, t0);
        Page<PageLogin, UIPageLogin>(EPage.PageLogin, (p, ui) =>
        {
            ui.OnButtonTouchToStart.AddListener(p.HandleClickToStart);
            ui.OnButtonFBClick.AddListener(p.HandleOnClickFB);
            ui.OnButtonGoogleClick.AddListener(p.HandleOnClickGooGle);
            ui.OnButtonGuestClick.AddListener(p.HandleOnClickGuset);
        });
        // The load-asset page is registered without any wiring.
        Page<PageLoadAsset, UIPageLoadAsset>(EPage.PageLoadAsset);
        Page<PageCreateProducerName, UICreateProducerName>(EPage.PageCreateProducerName, (p, ui) =>
        {
            ui.OnButtonConfirmClick.AddListener(p.HandleOnClickOK);
            ui.OnButtonBack.AddListener(p.HandleBack);
            ui.nameInput = Add<InputField>("nameInput", ui.transform);
            // The typed text is ignored; each change just calls the view's OnValueChange.
            ui.nameInput.onValueChanged.AddListener(text => ui.OnValueChange());
        });
        Page<PopupLanguage, UIPopupLanguage>(EPage.PopupLanguage, (p, ui) =>
        {
            ui.spSelects = new Sprite[2];
            ui.OnSelectLanguage.AddListener(p.HandleSelectLanguage);
            ui.OnClickConfirm.AddListener(p.HandleConfirm);
        });
        Page<PageSelectStartMember, UIPageSelectStartMember>(EPage.PageSelectStartMember, (p, ui) =>
        {
            ui.OnSelectCard.AddListener(p.HandleOnSelectCard);
            ui.OnClickConfirm.AddListener(p.HandleOnClickConfirm);
            ui.uISelectStartMember = Add<UISelectStartMember>("UISelectStartMember", ui.transform);
            ui.uISelectStartMember.OnSelectCard.AddListener(ui.HandleSelectCard);
            // The start-member picker is given a full card view as its card template.
            ui.uISelectStartMember.prefabCard = CardFull().gameObject;
        });
        Page<PopUpConfirmSelectMember, UIPopupConfirmSelectMember>(EPage.PopUpConfirmSelectMember, (p, ui) =>
        {
            ui.OnclickConfirm.AddListener(p.OnClickConfirm);
            ui.OnclickCancel.AddListener(p.OnClickCancel);
            // The selected card is built under the view first, and then CardMember sizes its
            // lists.
            ui.cardSelect = CardMember(Add<UICardMember>("cardSelect", ui.transform));
        });
    }

    static void BuildMain()
    {
        // Menu comes after Common because Add needs the canvas that Common sets.
        Common(EScene.Main, EPage.PageLobby);
        Menu();
        // The lobby background is built before the page so the wiring lambda can hand it to the
        // page.
        BackgroundLobby background = Add<BackgroundLobby>("BackgroundLobby");
        // The flags show the top and bottom bars, with no back button.
        Page<PageLobby, UIPageLobby>(EPage.PageLobby, (p, ui) =>
        {
            p.backgroundLobby = background;
            ui.onClickDress.AddListener(p.OnClickDress);
            ui.onClickQuest.AddListener(p.OnClickQuest);
            ui.onClickGift.AddListener(p.OnClickGift);
            ui.onClickInbox.AddListener(p.OnClickInbox);
            ui.onClickLetDance.AddListener(p.HandleOnClickLetDance);
            ui.onClickChallenge.AddListener(p.HandleOnClickChallenge);
            ui.onClickEmotion.AddListener(p.OnClickEmotion);
            ui.onClickVoice.AddListener(p.OnClickVoice);
            ui.onClickNews.AddListener(p.OnClickPromotion);
            p.uiListItemCollection = Add<UIListCollection>("UIListCollection", ui.transform);
            p.uiListItemCollection.OnclickCollection.AddListener(p.OnClickListItem);
        }, true, true);
    }
}
