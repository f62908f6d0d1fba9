/*
 * Lazily creates one ControlAudio on a new GameObject that survives scene loads, and returns that
 * same instance on later calls.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ControlAudio : MonoBehaviour {
	#region var
	protected static ControlAudio _instance;

	#endregion

	protected static ControlAudio getInstance () {
		if (_instance == null)
		{
			GameObject go = new GameObject();
			DontDestroyOnLoad(go);
			go.name = "ControlAudio";
			_instance = go.AddComponent<ControlAudio>();
		}
		return _instance;
	}

}
