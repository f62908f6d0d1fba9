/*
 * Marks one lane's hit point, holding its lane, hold and mask flags, animators and a hold particle
 * object, and SetMask shows or hides the maskdepth object to match its argument.
 */
using UnityEngine;

public class PointNoteA : MonoBehaviour
{
    public GameObject maskdepth;
    public GameObject holdParticle;
    public int lane;
    public bool isHold;
    public bool isMaskOn;
    public bool isMaskOff;
    public System.Collections.Generic.List<Animator> listAnim;
    
    public void PlayticlePlay()
    {
    }
    public void PlayticlePlay(ControllerbtnCanvas.eTypeInput _typeNote)
    {
    }

    public void SetMask(bool _isMaskOn)
    {
        // The isMaskOn and isMaskOff fields are not touched here.
        if (_isMaskOn)
        {
            maskdepth.SetActive(true);
        }
        else
        {
            maskdepth.SetActive(false);
        }
    }
}
