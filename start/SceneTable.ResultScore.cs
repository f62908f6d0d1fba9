using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildResultScore()
    {
        Common(EScene.ResultScore, EPage.PageResultScene);
        Menu();
    }
}
