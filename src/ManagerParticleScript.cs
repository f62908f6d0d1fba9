using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named particle effects: each is spawned under a parent, kept by its id, and stopped or
/// destroyed by that id. Created on first use.
/// </summary>
public class ManagerParticleScript : MonoBehaviour
{
    protected static ManagerParticleScript managerParticle;

    private Dictionary<string, List<ParticleSystem>> dicParticle = new Dictionary<string, List<ParticleSystem>>();

    protected static ManagerParticleScript getInstance
    {
        get
        {
            if (managerParticle == null)
            {
                managerParticle = new GameObject("ManagerParticleScript").AddComponent<ManagerParticleScript>();
            }

            return managerParticle;
        }
    }

    /// <summary>
    /// Makes ready _amount stopped effects of this id, so later plays reuse them.
    /// </summary>
    public static void InitParId(string _id, int _amount)
    {
        List<ParticleSystem> list = getInstance.GetList(_id);
        for (int i = list.Count; i < _amount; i++)
        {
            list.Add(getInstance.CreateParticle(_id, getInstance.transform));
            list[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the effect under _parent: a stopped one of this id is reused, else a new one is made.
    /// An auto-destroy effect is removed once it has played; a loop effect plays until stopped.
    /// </summary>
    public static void PlayParticle(string _id, Transform _parent, float _scale = 1, int _order = 0, bool _isAutoDestroy = false, bool _isLoop = false)
    {
        List<ParticleSystem> list = getInstance.GetList(_id);
        list.RemoveAll(p => p == null);
        ParticleSystem par = list.Find(p => !p.isPlaying);
        if (par == null)
        {
            par = getInstance.CreateParticle(_id, _parent);
            list.Add(par);
        }

        par.transform.SetParent(_parent, false);
        par.transform.localScale = Vector3.one * _scale;
        par.GetComponent<Renderer>().sortingOrder = _order;
        ParticleSystem.MainModule main = par.main;
        main.loop = _isLoop;
        par.gameObject.SetActive(true);
        par.Play();

        if (_isAutoDestroy)
        {
            list.Remove(par);
            Destroy(par.gameObject, main.duration);
        }
    }

    public static void StopParticle(string _id)
    {
        foreach (ParticleSystem par in getInstance.GetList(_id))
        {
            if (par != null) par.Stop();
        }
    }

    public static void DestroyPar(string _id)
    {
        foreach (ParticleSystem par in getInstance.GetList(_id))
        {
            if (par != null) Destroy(par.gameObject);
        }
        getInstance.dicParticle.Remove(_id);
    }

    private List<ParticleSystem> GetList(string _id)
    {
        if (!dicParticle.ContainsKey(_id))
        {
            dicParticle.Add(_id, new List<ParticleSystem>());
        }

        return dicParticle[_id];
    }

    private ParticleSystem CreateParticle(string _id, Transform _parent)
    {
        GameObject obj = new GameObject(_id);
        obj.transform.SetParent(_parent, false);
        obj.AddComponent<ParticleSystemRenderer>();
        return obj.AddComponent<ParticleSystem>();
    }
}
