using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Shows the chosen member's name and detail text.
/// </summary>
public class SetDetail : MonoBehaviour
{
    [System.Serializable]
    public class Data
    {
        public string NameMember;
        public string DetailMember;
        public Data()
        {
            NameMember = "";
            DetailMember = "";
        }
    }
    public Data data;
    public Text txtNameMember;
    public Text txtDetailMember;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(Data _data)
    {
        data = _data;
        txtNameMember.text = data.NameMember;
        txtDetailMember.text = data.DetailMember;
    }
}
