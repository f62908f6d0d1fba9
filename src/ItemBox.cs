/*
 * Holds editor-assigned references to an item box's texts, button and picture.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemBox : MonoBehaviour
{
   
    public Text Itemname;
    public Text ItemDescription;
    public Text ItemPrice;
    public Button btn;
    public Image ItemPic;
}
