/// <summary>
/// Menu page with no data of its own: Init opens it at once, and each button handler plays the
/// press sound and closes this page toward one team-management page, one of which opens in the
/// ARMember scene.
/// </summary>
public class PageManageTeam : PageBase
{
    public override void Init()
    {
        base.Init();
        OpenPage();
    }

    public void HandleTeamSetting()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(OrderPages.EPage.PageTeamSetting);
    }

    public void HandleButtonDetailMember()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(OrderPages.EPage.PageSelectMemberDetail, OrderPages.EScene.ARMember);
    }

    public void HandleUpgradeLevel()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(OrderPages.EPage.PageUpgradeLevel);
    }

    public void HandleUpgradeStar()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(OrderPages.EPage.PageMemberEvolution);
    }

    public void HandleEnhancement()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(OrderPages.EPage.PageEnhance);
    }

    public void HandleSellMember()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePage(OrderPages.EPage.PageSellMember);
    }
}
