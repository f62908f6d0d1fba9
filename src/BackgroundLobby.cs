/*
 * Switches the lobby background between the default sprite's texture with particles shown and a
 * supplied texture with particles hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class BackgroundLobby : MonoBehaviour {

	public GameObject objParticle;
	public RawImage bgLobby;
	public Sprite spBG;

	public void SetBackgroundLobby () {
		objParticle.gameObject.SetActive(true);
		bgLobby.texture = spBG.texture;
	}

	public void SetBackgroundLobby (Texture2D _texture) {
		objParticle.gameObject.SetActive(false);
		bgLobby.texture = _texture;
	}

}
