/*
 * Passes a UIBoxItem.Data bundle down to its UIBoxItem and re-raises item clicks. Init stores the
 * data and hands dataBoxItem to uiboxItem, and HandleClickItem forwards the clicked item id to
 * OnClickCard listeners.
 */
using UnityEngine.Events;
using UnityEngine;

public class BoxRight : MonoBehaviour
{
    public EventClick OnClickCard;


    public UIBoxItem uiboxItem;
    public Data data;
  

  
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    [System.Serializable]
    public class EventClick : UnityEvent<string>
    {
    }
    [System.Serializable]
    public class Data
    {
        public UIBoxItem.Data dataBoxItem;
        /// <summary>
        /// Starts with an empty bundle, so a freshly constructed Data gives uiboxItem an empty list
        /// rather than null.
        /// </summary>
        public Data()
        {
            dataBoxItem = new UIBoxItem.Data();
        }
    }

    public void Init(Data _data)
    {
        data = _data;
        uiboxItem.Init(data.dataBoxItem);
    }

    public void HandleClickItem(string _idItem)
    {
        OnClickCard.Invoke(_idItem);
    }
}
