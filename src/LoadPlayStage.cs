/*
 * Builds a dance stage scene and moves the camera and characters through three shots. Init must
 * run first: it places the stage at the origin and spawns one inactive copy of each model at its
 * matching prePosList point under characterGroup. PreviewStage then shows the models with the
 * camera at camPositions[0] and calls OnLoadCompleted and its callback after a wait.
 * ShowCharacterAction moves the camera to camPositions[1] and ends in OnClickPlay at
 * camPositions[2]. Meanwhile Update fades the cutOut image out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadPlayStage : MonoBehaviour
{
    public List<GameObject> modelBundleList;
    List<GameObject> modelOnStage;
    public List<Transform> prePosList;
    public List<Transform> posList;
    public List<Transform> camPositions;
    public Transform characterGroup;
    public GameObject stage;

    public System.Action actionLoadComplete = null;
    public Image cutOut;

    Color color;

    /// <summary>
    /// Holds the most recently started preview or dance coroutine so StopCoroutine() can cancel it,
    /// and starting another coroutine overwrites it.
    /// </summary>
    Coroutine coroutine;

    void Start()
    {
        color = cutOut.color;
    }

    void Update()
    {
        // Alpha drops by half the frame time on each frame, so from 1 it reaches 0 in about two
        // seconds, and once it goes below 0 the fade stops.
        if (color.a >= 0)
        {
            color.a -= Time.deltaTime / 2;

            cutOut.color = color;
        }
    }

    public void Init()
    {
        LoadStage(stage);
        modelOnStage = new List<GameObject>();
        LoadModel(modelBundleList);
    }

    public void LoadModel(List<GameObject> modelList)
    {
        // prePosList needs at least as many entries as modelList, since index i of both lists
        // pairs a model with its start point.
        for (int i = 0; i < modelList.Count; i++)
        {
            var _model = Instantiate(modelList[i]);
            _model.transform.position = prePosList[i].position;
            _model.transform.parent = characterGroup;
            // The models stay hidden until _PreviewStage activates them.
            _model.SetActive(false);
            modelOnStage.Add(_model);
        }
    }

    public void LoadStage(GameObject stage)
    {
        var _stage = Instantiate(stage);
        _stage.transform.position = Vector3.zero;
    }

    public void PreviewStage(float timeUsed, System.Action complete)
    {
        coroutine = StartCoroutine(_PreviewStage(4f, complete));
    }

    IEnumerator _PreviewStage(float timeUsed, System.Action complete)
    {
        var cam = Camera.main;
        cam.transform.position = camPositions[0].position;
        cam.transform.rotation = camPositions[0].rotation;
        foreach (var g in modelOnStage)
        {
            g.SetActive(true);
            g.GetComponent<Animator>().Play("Look");
        }
        yield return new WaitForSeconds(timeUsed);
        OnLoadCompleted();
        if (complete != null)
            complete();
    }

    public void ShowCharacterAction(string stageName = "Dance", float timeUsed = 3f, System.Action complete = null)
    {
        coroutine = StartCoroutine(_ShowCharacterAction("Dance", 5f, complete));
    }

    IEnumerator _ShowCharacterAction(string stageName = "Dance", float timeUsed = 3f, System.Action complete = null)
    {
        var cam = Camera.main;
        cam.transform.position = camPositions[1].position;
        cam.transform.rotation = camPositions[1].rotation;
        // first one of character is always center
        modelOnStage[0].GetComponent<Animator>().Play(stageName);
        for (int i = 1; i < modelOnStage.Count; i++)
        {
            int y = Random.Range(2, 3);
            modelOnStage[i].GetComponent<Animator>().Play("Dance0" + y);
        }
        yield return new WaitForSeconds(timeUsed);
        OnClickPlay();
        if (complete != null)
            complete();
    }

    public void StopCoroutine()
    {
        StopCoroutine(coroutine);
    }

    public void OnClickPlay()
    {
        // Rotation of camera
        var cam = Camera.main;
        cam.transform.position = camPositions[2].position;
        cam.transform.rotation = camPositions[2].rotation;

        foreach (var g in modelOnStage)
        {
            g.GetComponent<Animator>().Play("OogoeDiamond");
        }
    }

    public void OnLoadCompleted()
    {
        print("success");
    }

    public void OnPlayActionCompleted()
    {
        for (int i = 0; i < modelOnStage.Count; i++)
        {
            // posList needs an entry for each spawned model, and this moves every model from its
            // start point to its play position.
            modelOnStage[i].transform.position = posList[i].position;
        }

        print("success");
    }

    public void HandleFail(string error)
    {
        Debug.Log(error);
    }
}
