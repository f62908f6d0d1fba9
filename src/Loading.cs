using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public AudioListener audio;
    // Start is called before the first frame update
    void Start()
    {
        // Turns off this scene's listener when another AudioListener already exists, because Unity
        // expects only one active listener.
        if (FindObjectsOfType<AudioListener>().Length > 1)
        {
            audio.enabled = false;
        }
        // Single mode unloads this loading scene once the selected scene has loaded.
        SceneManager.LoadSceneAsync(ControlPages.GetSceneSelect().ToString(), LoadSceneMode.Single);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
