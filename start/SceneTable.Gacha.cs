using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildGacha()
    {
        Common(EScene.Gacha, EPage.PageGacha);
        Menu();
    }
}
