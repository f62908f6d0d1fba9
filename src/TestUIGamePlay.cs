/*
 * Declares no behaviour; only public references to the gameplay page, main gameplay, and their
 * data.
 */
using UnityEngine;

public class TestUIGamePlay : MonoBehaviour
{
    public UIPageGamePlay uiPageGamePlay;
    public MainGameplay mainGamePlay;
    public UIPageGamePlay.Data data;
    public MainGameplay.DataGamePlay dataGamePlay;
    
}
