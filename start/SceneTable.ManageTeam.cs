using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildManageTeam()
    {
        Common(EScene.ManageTeam, EPage.PageManageTeam);
        Menu();
    }
}
