/*
 * Plays the gacha result popup: a timed chain of particles, sounds and animations that reveals the
 * won items one at a time and ends by showing a confirm button. Init fills the item slots and
 * detail texts but keeps them hidden, and picks the header sprite. OpenUI starts PlayParOpen,
 * which runs the opening effects and then calls OnClickToContinute to begin the per-item reveal in
 * Timedown. CloseUI destroys the particles these sequences play, and the click handlers only
 * forward to the public events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopUpGachaItem : UIBase
{
    [System.Serializable]
    public class EventClickItemGacha : UnityEvent<string> { }

    [System.Serializable]
    public class Data
    {
        public List<ItemPrefab.Data> listItemdata;
        public List<string> listDetailItem;
        public int indexType;
        public bool isNewItem;

        public Data()
        {
            listDetailItem = new List<string>();
            listItemdata = new List<ItemPrefab.Data>();
            indexType = 0;
        }
    }

    public UnityEvent OnClickConfirm;
    public EventClickItemGacha OnClickItemGachaShop;

    public Data data;

    public List<ItemPrefab> listItem;
    public List<Text> listTxtDetailItem;
    public List<Transform> pos;
    public List<Transform> listPosBoxItemPar;
    public Transform posBox;

    public GameObject Bright;

    public Button BtnPresstoContinute;
    public Button BtnConfirm;

    public Image imgHeader;
    public List<Sprite> listSpHeader;
    /// <summary>
    /// Handle of the opening coroutine started by OpenUI.
    /// </summary>
    IEnumerator playPar;

    public void Init(Data _data)
    {
        data = _data;
        // Both start hidden; Bright is not used by the opening or reveal sequences, and Timedown
        // shows the confirm button after the last item.
        Bright.gameObject.SetActive(false);
        BtnConfirm.gameObject.SetActive(false);

        SetItem();

        SetDetailItem();


        // indexType 0 picks the first header sprite; any other value picks the second.
        if (data.indexType == 0)
        {
            imgHeader.sprite = listSpHeader[0];
        }
        else
        {
            imgHeader.sprite = listSpHeader[1];
        }
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        this.GetComponent<Animator>().Play("IdlePopUp");

        this.playPar = this.PlayParOpen();
        this.StartCoroutine(this.playPar);

        this.FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);

        // Removes every particle name the opening, reveal and new-item effects use.
        ManagerParticleScript.DestroyPar("Woop");
        ManagerParticleScript.DestroyPar("OpenItem");
        ManagerParticleScript.DestroyPar("ItemOpen");
        ManagerParticleScript.DestroyPar("OpenGachaStep1");
        ManagerParticleScript.DestroyPar("OpenGachaStep2");
        ManagerParticleScript.DestroyPar("OpenGachaStep3");
        ManagerParticleScript.DestroyPar("ParBeforeOGacha");
        ManagerParticleScript.DestroyPar("ParNewItemGachaR");
        ManagerParticleScript.DestroyPar("ParNewItemGachaSR");
        ManagerParticleScript.DestroyPar("ParNewItemGachaSSR");

        this.FinishCloseUI();
    }

    /// <summary>
    /// Every slot is hidden first, and each slot with a matching data entry is initialised so
    /// Timedown can later just show it.
    /// </summary>
    public void SetItem()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].gameObject.SetActive(false);

            if (i < data.listItemdata.Count)
            {
                listItem[i].Init(data.listItemdata[i]);
            }
        }
    }

    /// <summary>
    /// Same pattern for the detail texts: all hidden, and the ones with a matching entry get their
    /// text.
    /// </summary>
    public void SetDetailItem()
    {

        for (int i = 0; i < listTxtDetailItem.Count; i++)
        {
            listTxtDetailItem[i].gameObject.SetActive(false);

            if (i < data.listDetailItem.Count)
            {
                listTxtDetailItem[i].text = data.listDetailItem[i];
            }
        }
    }

    /// <summary>
    /// Hides the continue button so it cannot be pressed again, then starts the item reveal.
    /// </summary>
    public void OnClickToContinute()
    {
        BtnPresstoContinute.gameObject.SetActive(false);
        StartCoroutine(Timedown());
    }

    IEnumerator Cooldown()
    {
        ManagerParticleScript.PlayParticle("Woop", posBox, 1, 49);
        Bright.gameObject.SetActive(true);
        Bright.GetComponent<Animator>().Play("BrightAnim");
        yield return new WaitForSeconds(1f);
        SoundControlScript.PlaySound("startopengacha");
        ManagerParticleScript.StopParticle("Woop");
        yield return new WaitForSeconds(1f);
        ManagerParticleScript.PlayParticle("OpenItem", posBox, 1f, 0);
        SoundControlScript.PlaySound("openitemgacha");
        yield return new WaitForSeconds(0.3f);
        Bright.gameObject.SetActive(false);
        StartCoroutine(Timedown());
    }

    /// <summary>
    /// Reveals items in data order, 0.8 s each: 0.5 s before the burst and 0.3 s before the item
    /// appears. Three items therefore finish after 2.4 s. pos, listItem, listTxtDetailItem and
    /// listPosBoxItemPar each need at least as many entries as listItemdata.
    /// </summary>
    IEnumerator Timedown()
    {
        for (int i = 0 ; i < data.listItemdata.Count ; i++)
        {
            yield return new WaitForSeconds(0.5f);
            ManagerParticleScript.PlayParticle("ItemOpen", pos[i], 1f, 50);
            SoundControlScript.PlaySound("opengacha");
            yield return new WaitForSeconds(0.3f);
            listItem[i].gameObject.SetActive(true);
            this.listTxtDetailItem[i].gameObject.SetActive(true);
            // New items get an extra burst chosen by pointItem 1, 2 or 3; any other value plays
            // none.
            if(data.listItemdata[i].isNewItem)
            {
                switch (data.listItemdata[i].pointItem)
                {
                    case 1:
                        ManagerParticleScript.PlayParticle("ParNewItemGachaR", listPosBoxItemPar[i], 1f, 0);
                        break;
                    case 2:
                        ManagerParticleScript.PlayParticle("ParNewItemGachaSR", listPosBoxItemPar[i], 1f, 0);
                        break;
                    case 3:
                        ManagerParticleScript.PlayParticle("ParNewItemGachaSSR", listPosBoxItemPar[i], 1f, 0);
                        break;
                }
            }
            
            // Confirm appears together with the last item, so an empty item list never shows it.
            if (i == data.listItemdata.Count - 1)
            {
                BtnConfirm.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Three staged effects run over 5 s, then the OpenPopUp animation and one more effect. The
    /// reveal then starts on its own about 5.2 s after opening.
    /// </summary>
    IEnumerator PlayParOpen()
    {
        SoundControlScript.PlaySound("openItemGacha");
        ManagerParticleScript.PlayParticle("OpenGachaStep1", this.gameObject.transform, 1f, 30);
        yield return new WaitForSeconds(1.5f);
        ManagerParticleScript.PlayParticle("OpenGachaStep2", this.gameObject.transform, 1f, 31);

        yield return new WaitForSeconds(2.5f);
        ManagerParticleScript.PlayParticle("OpenGachaStep3", this.gameObject.transform, 1f, 32);
        yield return new WaitForSeconds(1f);
        this.GetComponent<Animator>().Play("OpenPopUp");
        yield return new WaitForSeconds(0.1f);
        ManagerParticleScript.PlayParticle("ParBeforeOGacha", this.gameObject.transform, 1, 33);
        yield return new WaitForSeconds(0.1f);
        OnClickToContinute();
    }

    public void OnClickConfirmBtn()
    {
        SoundControlScript.PlaySound("conopengacha");
        this.OnClickConfirm.Invoke();
    }

    public void OnClickItemGacha(string _idItem)
    {
        this.OnClickItemGachaShop.Invoke(_idItem);
    }

}
