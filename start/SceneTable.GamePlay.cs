using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildGamePlay()
    {
        Common(EScene.GamePlay, EPage.PagePreviewStage);
        Menu();
    }
}
