/*
 * On start, plays the "FrungFrink" particle at the first entry of posPar, so the list needs at
 * least one transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGGachaPar : MonoBehaviour
{
    public List<Transform> posPar;

    private void Start()
    {
        ParBg();
    }

    private void ParBg()
    {
        ManagerParticleScript.PlayParticle("FrungFrink", posPar[0], 1, 0, false, false);
    }
}
