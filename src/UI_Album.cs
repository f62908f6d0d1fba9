/*
 * Album tile that starts with the loader shown and the artwork hidden, and shows lock and special
 * marks from its Data. It registers HandleTexture2D on the Data's texture helper, so the artwork
 * replaces the loader when a texture is delivered.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_Album : UIBase
{
	[System.Serializable]
	public class Data{
		public HelperTexture2D TextureAlbum;
		public string Id;
		public bool isLock;
		public bool isSpecial;

		public Data(){
			TextureAlbum = new HelperTexture2D();
			Id = "";
			isLock = false;
		}
	}
	public GameObject ImgLoader;
	public Data data;
	public RawImage ImgAlbum;
	public Image ImgLock;
	public Image ImgSp;

	private void Start() {
	}

	private void Update() {
	}
	public void Init(Data _data) {
		data = _data;
		
		// Everything is reset first, so a reused tile drops marks and artwork from earlier Data.
		ImgLoader.gameObject.SetActive(true);
		ImgAlbum.gameObject.SetActive(false);
		ImgLock.gameObject.SetActive(false);
		ImgSp.gameObject.SetActive(false);
		data.TextureAlbum.SetActionTexture2D = HandleTexture2D;
		if(data.isLock){
			ImgLock.gameObject.SetActive(true);
		}
		if(data.isSpecial){
			ImgSp.gameObject.SetActive(true);
		}
		
	}
	public void HandleTexture2D(Texture2D _texture){
		ImgLoader.gameObject.SetActive(false);
		ImgAlbum.texture = _texture;
		ImgAlbum.gameObject.SetActive(true);
	}
}
