/*
 * Registers the result scene: its common setup around the result page, the menu, then the song
 * result, player exp and team exp pages and the level-up and drop-card popups. Each page binds its
 * UI's click events to its page's handlers. The exp pages build update gates that hold the same
 * Image and Text objects also stored on the UI, and each gate's OnLevelUp goes to the UI's
 * HandleLevelUp. The skill-reward, get-item and ranking popups come from shared builders that the
 * dance-selection scene also calls.
 */
using UnityEngine;
using UnityEngine.UI;
using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    /// <summary>Results after a play: the song result, the player's exp and drops, the team's exp,
    /// and their popups (ranking, level-up, dropped cards, song achievements and their items).</summary>
    static void BuildResultScore()
    {
        Common(EScene.ResultScore, EPage.PageResultScene);
        Menu();
        Page<PageResultScene, UIPageResultScene>(EPage.PageResultScene, (p, ui) =>
        {
            ui.OnClickOk.AddListener(p.OnclickOk);
            ui.OnClickRanking.AddListener(p.HandleOnClickRanking);
            ui.SpLevelMode = Items<Sprite>(5);
            ui.SpRatingScore = Items<Sprite>(5);
            ui.pos = Items<Transform>(2);
        });
        Page<PageResultUser, UIPageResultUser>(EPage.PageResultUser, (p, ui) =>
        {
            ui.OnClickOk.AddListener(p.OnClickOk);
            ui.SpLevelMode = Items<Sprite>(5);
            ui.ObjuiItemDrop = Items<ItemPrefab>(4);
            // The gate fills the page's own exp bar and texts.
            UIUpdateGate gate = ui.ImgUpdateGateScript = Add<UIUpdateGate>("UIUpdateGate", ui.transform);
            // Each chained assignment stores one new widget in both the gate and the UI, so both
            // refer to the same object; setting only one side would leave the other field unset.
            gate.ImgExpBar = ui.ImgUpdateGate = Add<Image>("ImgUpdateGate", ui.transform);
            gate.ImgLevelUp = ui.ImgLevelUp = Add<Image>("ImgLevelUp", ui.transform);
            ui.ImgLevelUp.gameObject.AddComponent<Animator>();
            gate.txtLevelUser = ui.txtLevelUser = Add<Text>("txtLevelUser", ui.transform);
            gate.txtExpCurrent = ui.txtExpCurrent = Add<Text>("txtExpCurrent", ui.transform);
            gate.txtExpMax = ui.txtExpMax = Add<Text>("txtExpMax", ui.transform);
            // A level-up raised by the gate goes on to the UI through this event.
            gate.OnLevelUp.AddListener(ui.HandleLevelUp);
        });
        Page<PageResultExpTeam, UIPageResultExpTeam>(EPage.PageResultExpTeam, (p, ui) =>
        {
            ui.OnClickOk.AddListener(p.OnClickOk);
            // One slot a team member: card, blank card, level and exp texts, exp bar and its gate.
            for (int i = 0; i < 6; i++)
            {
                Transform slot = Add<RectTransform>("Slot" + i, ui.transform);
                ui.listCardMember.Add(CardMember(Add<UICardMember>("UICardMember", slot)));
                ui.ImgBlankCard.Add(Add<Image>("ImgBlankCard", slot));
                ui.txtLevel.Add(Add<Text>("txtLevel", slot));
                ui.txtLevelMax.Add(Add<Text>("txtLevelMax", slot));
                ui.txtExpPlus.Add(Add<Text>("txtExpPlus", slot));
                // Reading txtExpPlus[i] back gets the Text just added only because the list held
                // exactly i entries before this pass.
                ui.txtExpPlus[i].gameObject.AddComponent<Animator>();
                ui.txtExpCurrent.Add(Add<Text>("txtExpCurrent", slot));
                ui.txtExpMax.Add(Add<Text>("txtExpMax", slot));
                ui.ImgExpBar.Add(Add<Image>("ImgExpBar", slot));
                UIUpdateGateExpTeam gate = Add<UIUpdateGateExpTeam>("UIUpdateGateExpTeam", slot);
                // The gate is given the widgets just added to the UI's lists, read back at index
                // i.
                gate.ImgExpBar = ui.ImgExpBar[i];
                gate.txtLevel = ui.txtLevel[i];
                gate.txtLevelMax = ui.txtLevelMax[i];
                gate.txtExpCurrent = ui.txtExpCurrent[i];
                gate.txtExpMax = ui.txtExpMax[i];
                gate.OnLevelUp.AddListener(ui.HandleLevelUp);
                ui.ImgUpdateGate.Add(gate);
            }
        });
        SkillRewardPopup();
        GetItemPopup();
        RankingPopup();
        Page<PopupLevelUp, UIPopupLevelup>(EPage.PopupLevelUp, (p, ui) => ui.onClickBtnOk.AddListener(p.OnClickOkBtn));
        Page<PageUIDropCard, UIPageDropCard>(EPage.PopUpDropCard, (p, ui) =>
        {
            ui.OnClickOk.AddListener(p.ClosePopUpDropCard);
            // The cards' backs, then the cards face up with the OK button.
            ui.BackCard = Add<RectTransform>("BackCard", ui.transform).gameObject;
            ui.ShowCard = Add<RectTransform>("ShowCard", ui.transform).gameObject;
            ui.Okbtn = Add<RectTransform>("Okbtn", ui.transform).gameObject;
            // Five face-up cards go under ShowCard; each card goes into uicardmember and its
            // GameObject into uicardlist, so the two lists keep the same order.
            for (int i = 0; i < 5; i++)
            {
                UICardMember card = CardMember(Add<UICardMember>("UICardMember", ui.ShowCard.transform));
                ui.uicardmember.Add(card);
                ui.uicardlist.Add(card.gameObject);
            }
        });
    }
}
