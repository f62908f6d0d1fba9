/*
 * Hides every bonus object, then shows only those whose flag at the same index in the list is
 * true; objects past the list stay hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBonusPower : MonoBehaviour {
    public List<GameObject> listObj;
    public void CheckOpenBonus(List<bool> _list)
    {
        for (int i = 0; i < listObj.Count; i++)
        {
            listObj[i].SetActive(false);
            bool isOpen = false;
            if(i < _list.Count)
            {
                isOpen = _list[i];
            }
            if (isOpen) {
                listObj[i].SetActive(isOpen);
            }
        }
    }
}
