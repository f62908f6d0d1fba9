/// <summary>
/// Static front for the loading and touch-lock overlay. BGLoading registers itself here when it
/// wakes; with no overlay in the scene the calls do nothing.
/// </summary>
public static class AssetLoading
{
    private static BGLoading bgLoading;

    public static BGLoading SetBGLoading
    {
        set { bgLoading = value; }
    }

    public static void LoadingDefault(string _strLoad)
    {
        if (bgLoading == null) return;
        bgLoading.OpenLoading();
        bgLoading.SetLoadDefault(_strLoad);
    }

    public static void CloseLoading()
    {
        if (bgLoading != null) bgLoading.CloseLoading();
    }

    public static void LockTouchScreen(bool _isLock)
    {
        if (bgLoading != null) bgLoading.LockTouchScreen(_isLock);
    }

    public static void HandleLoading(float _load)
    {
        if (bgLoading != null) bgLoading.HandleLoading(_load);
    }

    public static void SetNameFileLoading(string _nameFile)
    {
        if (bgLoading != null) bgLoading.SetNameFileLoading(_nameFile);
    }

    public static void SetAmountFile(int _current, int _max = 0)
    {
        if (bgLoading != null) bgLoading.SetAmountFile(_current, _max);
    }
}
