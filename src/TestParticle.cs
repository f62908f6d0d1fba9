/*
 * Keyboard test for ManagerParticleScript: Q registers the "test" particle id, W plays it at
 * listTransforms[0], E stops it. ShowBtnStartGame plays "Btn" at each button transform and
 * destroys them five seconds later through Invoke, which finds DestoryBtnPar by its name string,
 * so renaming that method breaks the timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestParticle : MonoBehaviour
{
    public List<Transform> listTransforms;
    public List<Transform> listTransformsBtn;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            InitParticle();
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            PlayFestivalParticle();
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            StopFestivalParticle();
        }


    }


    public void InitParticle()
    {
        ManagerParticleScript.InitParId("test", 5);

    }

    public void PlayFestivalParticle()
    {
        ManagerParticleScript.PlayParticle("test", listTransforms[0], 5, 0, false, false);

    }

    public void StopFestivalParticle()
    {
        ManagerParticleScript.StopParticle("test");
    }

    public void ShowBtnStartGame()
    {
        for (int i = 0; i < listTransformsBtn.Count; i++)
        {
            ManagerParticleScript.PlayParticle("Btn", listTransformsBtn[i], 1, 0, false, false);
        }
        Invoke("DestoryBtnPar", 5);

    }
    void DestoryBtnPar()
    {
        ManagerParticleScript.DestroyPar("Btn");
    }

}
