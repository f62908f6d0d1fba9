using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildDesign()
    {
        Common(EScene.Design, EPage.PageSetupLobby);
        Menu();
    }
}
