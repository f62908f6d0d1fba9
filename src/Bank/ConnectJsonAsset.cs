/*
 * Fetches a text document from the content server and parses it into T with JsonUtility, through
 * one lazily created component that survives scene loads. Requests are keyed by full URL in
 * dicDataAssetRequest. The first call for a URL starts a GET with a 10-second timeout, and calls
 * made while it is pending join the same entry's callbacks. Calls made after a successful parse
 * get the stored object at once. Successful entries stay as a cache, while network and parse
 * failures remove theirs so a later call retries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Bank
{
    public class ConnectJsonAsset : MonoBehaviour
    {
        /// <summary>
        /// Base URL with a trailing slash, fixed when the component is constructed.
        /// </summary>
        string PATHSERVER_CONNECT = PathServer.GetPath + "/";

        protected string _strWebRequest;
        /// <summary>
        /// Keyed by full URL. An entry with jsonAsset set is a cached result; one with jsonAsset
        /// null is a download still in progress.
        /// </summary>
        protected Dictionary<string, DataJsonAssetRequest> dicDataAssetRequest;

        #region Load Asset
        protected static ConnectJsonAsset _instance;
        /// <summary>
        /// Creates the singleton on a persistent GameObject and its dictionary on first use by any
        /// static method.
        /// </summary>
        protected static ConnectJsonAsset getInstance()
        {
            if (_instance == null)
            {
                GameObject newGO = new GameObject();
                DontDestroyOnLoad(newGO);
                newGO.name = "ConnectJsonAsset";
                _instance = newGO.AddComponent<ConnectJsonAsset>();
                _instance.dicDataAssetRequest = new Dictionary<string, DataJsonAssetRequest>();
            }

            return _instance;
        }
        

        /// <summary>
        /// The URL is base + _pathFile, plus "/" + _name when _name is not empty. Every caller for
        /// the same URL must use the same T, because the stored callbacks and the cached object are
        /// cast to the T of each call.
        /// </summary>
        public static void LoadTextAsset<T>(string _pathFile, string _name, System.Action<T> _actionComplete = null, System.Action<string> _actionFail = null)
        {
            getInstance()._LoadTextAsset<T>(_pathFile, _name, _actionComplete, _actionFail);
        }

        protected void _LoadTextAsset<T>(string _pathFile, string _name, System.Action<T> _actionComplete, System.Action<string> _actionFail)
        {
            string _path = PATHSERVER_CONNECT + _pathFile;
            if (!string.IsNullOrEmpty(_name))
            {
                _path = _path + "/" + _name;
            }

            StartCoroutine(Load<T>(_path, _actionComplete, _actionFail));
        }

        private IEnumerator Load<T>(string _path, System.Action<T> _actionComplete = null, System.Action<string> _actionFail = null)
        {
            string _key = _path;
            if (dicDataAssetRequest.ContainsKey(_key))
            {
                // While the first download is pending, this call's callbacks are combined into the
                // entry's delegates so every waiter is notified together; combining with null
                // leaves the other delegate unchanged.
                if (dicDataAssetRequest[_path].jsonAsset == null)
                {
                    if (dicDataAssetRequest[_path].callbackData == null)
                    {
                        dicDataAssetRequest[_path].callbackData = _actionComplete;
                    }
                    else
                    {
                        dicDataAssetRequest[_path].callbackData = (System.Action<T>)dicDataAssetRequest[_path].callbackData + _actionComplete;
                    }
                    dicDataAssetRequest[_path].callbackFail = (System.Action<string>)dicDataAssetRequest[_path].callbackFail + _actionFail;
                }
                else if (_actionComplete != null)
                {
                    // A cached result is delivered synchronously, before StartCoroutine returns,
                    // since the coroutine body runs up to its first yield immediately.
                    _actionComplete((T)dicDataAssetRequest[_path].jsonAsset);
                }

                yield break;
            }
            else
            {
                DataJsonAssetRequest _dataJsonAssetRequest = new DataJsonAssetRequest();
                _dataJsonAssetRequest.pathRequest = _key;
                _dataJsonAssetRequest.callbackData = _actionComplete;
                _dataJsonAssetRequest.callbackFail = _actionFail;
                _dataJsonAssetRequest.webRequest = UnityWebRequest.Get(_path);
                // After 10 seconds without completion the request ends with a network error and
                // takes the failure path below.
                _dataJsonAssetRequest.webRequest.timeout = 10;
                // The entry is added before sending, so calls for the same URL made during the
                // download find it and join it.
                dicDataAssetRequest.Add(_key, _dataJsonAssetRequest);

                yield return _dataJsonAssetRequest.webRequest.SendWebRequest();

                // Any exception while reading isDone ends the coroutine with only a log line and
                // no callback.
                try
                {
                    if (!_dataJsonAssetRequest.webRequest.isDone)
                    {
                        yield break;
                    }
                }
                catch (System.Exception)
                {
                    Debug.Log("CANCEL JSON REQUEST : " + _dataJsonAssetRequest.pathRequest);
                    yield break;
                }

                // The entry is disposed and removed only while it holds no parsed result
                // (CancelRequest then returns true), so the URL can be requested again. The
                // failure delegate is read from this request object, so every caller that joined
                // it is told.
                if (_dataJsonAssetRequest.webRequest.isNetworkError || _dataJsonAssetRequest.webRequest.isHttpError)
                {
                    _strWebRequest = _dataJsonAssetRequest.webRequest.error;

                    if (dicDataAssetRequest.ContainsKey(_dataJsonAssetRequest.pathRequest) && dicDataAssetRequest[_dataJsonAssetRequest.pathRequest].CancelRequest())
                    {
                        dicDataAssetRequest[_dataJsonAssetRequest.pathRequest].DisposeRequest();
                        dicDataAssetRequest.Remove(_dataJsonAssetRequest.pathRequest);
                    }

                    System.Action<string> _failBack = (System.Action<string>)_dataJsonAssetRequest.callbackFail;
                    if (_failBack != null)
                    {
                        _failBack(_strWebRequest);
                    }
                }
                else
                {
                    _strWebRequest = _dataJsonAssetRequest.webRequest.downloadHandler.text;

                    T _tempJson;
                    try
                    {
                        // JsonUtility throws on text it cannot parse; the entry is then removed
                        // and disposed, and the failure callbacks receive the exception message.
                        _tempJson = JsonUtility.FromJson<T>(_strWebRequest);
                    }
                    catch (System.Exception _e)
                    {
                        dicDataAssetRequest.Remove(_dataJsonAssetRequest.pathRequest);
                        _dataJsonAssetRequest.DisposeRequest();
                        System.Action<string> _failJson = (System.Action<string>)_dataJsonAssetRequest.callbackFail;
                        if (_failJson != null)
                        {
                            _failJson(_e.Message);
                        }
                        yield break;
                    }

                    // The parsed object is stored before the callbacks run, so a load started from
                    // inside a callback already sees the cached result. CancelRequest then clears
                    // the success callbacks so they cannot fire again, and the entry stays as a
                    // cache after its web request is disposed.
                    string _url = _dataJsonAssetRequest.pathRequest;
                    if (dicDataAssetRequest.ContainsKey(_url))
                    {
                        dicDataAssetRequest[_url].jsonAsset = _tempJson;
                        System.Action<T> _actionBack = (System.Action<T>)dicDataAssetRequest[_url].callbackData;
                        if (_actionBack != null)
                        {
                            _actionBack(_tempJson);
                        }

                        dicDataAssetRequest[_url].CancelRequest();
                        dicDataAssetRequest[_url].DisposeRequest();
                    }
                    else
                    {
                        // Reached when the entry was removed while the download ran; only this
                        // call's own failure callback is told.
                        if (_actionFail != null)
                        {
                            _actionFail("Not Contrains Key DataAssetRequest");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the URL the same way as LoadTextAsset and clears the success callbacks of that
        /// entry, or of every entry when _pathFile is empty. Entries and downloads stay, so a
        /// pending download still caches its result without notifying earlier callers, and its
        /// failure callbacks still fire on error.
        /// </summary>
        public static void CancelAssetRequest(string _pathFile = "", string _name = "")
        {
            getInstance()._CancelAssetRequest(_pathFile, _name);
        }

        protected void _CancelAssetRequest(string _pathFile = "", string _name = "")
        {
            if (string.IsNullOrEmpty(_pathFile))
            {
                foreach (KeyValuePair<string, DataJsonAssetRequest> _dic in dicDataAssetRequest)
                {
                    _dic.Value.CancelRequest();
                }
            }
            else
            {
                string _path = PATHSERVER_CONNECT + _pathFile;
                if (!string.IsNullOrEmpty(_name))
                {
                    _path = _path + "/" + _name;
                }

                if (dicDataAssetRequest.ContainsKey(_path))
                {
                    dicDataAssetRequest[_path].CancelRequest();
                }
            }
        }

        /// <summary>
        /// Per-URL state: the parsed object once loaded, and the success and failure delegates
        /// stored as object so that one dictionary can hold requests for any T.
        /// </summary>
        protected class DataJsonAssetRequest
        {
            public string pathRequest;

            public object jsonAsset;
            public object callbackData;
            public object callbackFail;
            public UnityWebRequest webRequest;

            public DataJsonAssetRequest()
            {
                jsonAsset = null;
                callbackData = null;
                webRequest = new UnityWebRequest();
                webRequest.timeout = 10;
            }

            /// <summary>
            /// Drops the success callbacks and returns whether the entry still lacks a parsed
            /// result; the failure path uses this to decide whether to remove it.
            /// </summary>
            public bool CancelRequest()
            {
                callbackData = null;
                return jsonAsset == null;
            }

            public void DisposeRequest()
            {
                if (webRequest != null)
                {
                    webRequest.Dispose();
                }

            }
        }
        #endregion Load Asset
    }
}
