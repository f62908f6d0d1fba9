using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildSelectDance()
    {
        Common(EScene.SelectDance, EPage.PageDance);
        Menu();
    }
}
