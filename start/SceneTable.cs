using UnityEngine.SceneManagement;

/// <summary>
/// The game's scenes: a builder for each, registered by the scene's name, that creates what the
/// Unity scene holds.
/// </summary>
public static partial class SceneTable
{
    public static void Register()
    {
        SceneManager.Builders.Clear();
    }
}
