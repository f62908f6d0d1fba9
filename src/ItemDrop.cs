using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drop-item icon that stays hidden until its texture is delivered.
/// </summary>
public class ItemDrop : UIBase
{
	public class Data{
		public HelperTexture2D SpItemDrop;
		public Data(){
			SpItemDrop = new HelperTexture2D();
		}
	}
	public Data data;
	

	public RawImage imgItemDrop;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Init(Data _data) {
		data = _data;
		// Hidden at start so no empty image shows before the texture callback fires.
		imgItemDrop.gameObject.SetActive(false);
        data.SpItemDrop.SetActionTexture2D = HandleTexture2D;
	}

    /// <summary>
    /// Shows the image only once a texture has arrived.
    /// </summary>
    public void HandleTexture2D(Texture2D _texture){
        imgItemDrop.texture =  _texture;
		imgItemDrop.gameObject.SetActive(true);
    }
}
