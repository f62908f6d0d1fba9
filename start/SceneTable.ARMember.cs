using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    static void BuildARMember()
    {
        Common(EScene.ARMember, EPage.PageSelectMemberDetail);
        Menu();
    }
}
