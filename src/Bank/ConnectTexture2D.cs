/*
 * Downloads images as Texture2D through one lazily created component that survives scene loads,
 * keyed by full URL in dicDataAssetRequest. The first call for a URL starts a
 * UnityWebRequestTexture download, and calls made while it is pending add their callbacks to that
 * entry. Later calls receive the stored texture at once, so successful entries act as a cache for
 * the life of the component, while failed ones are removed so the URL can be tried again. Paths
 * are either joined to the server base or, in one overload, used exactly as given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Bank
{
    public class ConnectTexture2D : MonoBehaviour
    {
        /// <summary>
        /// Base URL with a trailing slash, fixed when the component is constructed.
        /// </summary>
        string PATHSERVER_CONNECT = PathServer.GetPath + "/";

        protected string _strWebRequest;
        /// <summary>
        /// Keyed by full URL; an entry whose texture2D is set is a cached result, one without it is
        /// a download in progress.
        /// </summary>
        protected Dictionary<string, DataTexture2DRequest> dicDataAssetRequest;

        #region Load Asset
        protected static ConnectTexture2D _instance;
        /// <summary>
        /// Creates the singleton on a persistent GameObject and its dictionary on first use by any
        /// static method.
        /// </summary>
        protected static ConnectTexture2D getInstance()
        {
            if (_instance == null)
            {
                GameObject newGO = new GameObject();
                DontDestroyOnLoad(newGO);
                newGO.name = "ConnectTexture2D";
                _instance = newGO.AddComponent<ConnectTexture2D>();
                _instance.dicDataAssetRequest = new Dictionary<string, DataTexture2DRequest>();
            }

            return _instance;
        }

        /// <summary>
        /// The URL is base + _pathFile, plus "/" + _name when _name is not empty.
        /// </summary>
        public static void LoadTexture2D(string _pathFile, string _name, System.Action<Texture2D> _actionComplete = null, System.Action<string> _actionFail = null)
        {
            getInstance()._LoadTexture2D(_pathFile, _name, _actionComplete, _actionFail);
        }

        protected void _LoadTexture2D(string _pathFile, string _name, System.Action<Texture2D> _actionComplete, System.Action<string> _actionFail)
        {
            string _path = PATHSERVER_CONNECT + _pathFile;
            if (!string.IsNullOrEmpty(_name))
            {
                _path = _path + "/" + _name;
            }

            StartCoroutine(Load(_path, _actionComplete, _actionFail));
        }

        /// <summary>
        /// Uses _path as the complete URL, without the server base. A call with a single string
        /// argument resolves to this overload, because the other one requires _name.
        /// </summary>
        public static void LoadTexture2D(string _path, System.Action<Texture2D> _actionComplete = null, System.Action<string> _actionFail = null)
        {
            getInstance()._LoadTexture2D(_path, _actionComplete, _actionFail);
        }

        protected void _LoadTexture2D(string _path, System.Action<Texture2D> _actionComplete, System.Action<string> _actionFail)
        {
            StartCoroutine(Load(_path, _actionComplete, _actionFail));
        }

        private IEnumerator Load(string _path, System.Action<Texture2D> _actionComplete = null, System.Action<string> _actionFail = null)
        {
            string _key = _path;
            if (dicDataAssetRequest.ContainsKey(_key))
            {
                // While the first download is pending, this call joins the entry's typed multicast
                // delegates, so all waiters share one download; once a texture is stored, it is
                // handed over synchronously.
                if (dicDataAssetRequest[_path].texture2D == null)
                {
                    if (dicDataAssetRequest[_path].callbackData == null)
                    {
                        dicDataAssetRequest[_path].callbackData = _actionComplete;
                    }
                    else
                    {
                        dicDataAssetRequest[_path].callbackData += _actionComplete;
                    }
                    dicDataAssetRequest[_path].callbackFail += _actionFail;
                }
                else
                {
                    if (_actionComplete != null)
                    {
                        _actionComplete(dicDataAssetRequest[_path].texture2D);
                    }
                }

                yield break;
            }
            else
            {
                DataTexture2DRequest _dataTexture2DRequest = new DataTexture2DRequest();
                _dataTexture2DRequest.pathRequest = _key;
                _dataTexture2DRequest.callbackData = _actionComplete;
                _dataTexture2DRequest.callbackFail = _actionFail;
                // No timeout is set here, so the request waits as long as UnityWebRequest's
                // default allows.
                _dataTexture2DRequest.webRequest = UnityWebRequestTexture.GetTexture(_path);
                dicDataAssetRequest.Add(_key, _dataTexture2DRequest);

                yield return _dataTexture2DRequest.webRequest.SendWebRequest();

                // When reading isDone throws, this call's own failure callback receives
                // _strWebRequest, which holds the text of the previous error or null.
                try
                {
                    if (!_dataTexture2DRequest.webRequest.isDone)
                    {
                        yield break;
                    }
                }
                catch (System.Exception)
                {
                    Debug.Log("CANCEL TEXTURE2D REQUEST : " + _dataTexture2DRequest.pathRequest);

                    if (_actionFail != null)
                    {
                        _actionFail(_strWebRequest);
                    }

                    yield break;
                }

                if (_dataTexture2DRequest.webRequest.isNetworkError || _dataTexture2DRequest.webRequest.isHttpError)
                {
                    _strWebRequest = _dataTexture2DRequest.webRequest.error;

                    // The entry is disposed and removed only while it holds no texture, so the URL
                    // can be requested again. Every waiter combined into callbackFail is told.
                    if (dicDataAssetRequest.ContainsKey(_dataTexture2DRequest.pathRequest) && dicDataAssetRequest[_dataTexture2DRequest.pathRequest].CancelRequest())
                    {
                        dicDataAssetRequest[_dataTexture2DRequest.pathRequest].DisposeRequest();
                        dicDataAssetRequest.Remove(_dataTexture2DRequest.pathRequest);
                    }

                    if (_dataTexture2DRequest.callbackFail != null)
                    {
                        _dataTexture2DRequest.callbackFail(_strWebRequest);
                    }
                }
                else
                {
                    // The texture reference is read before the download handler is disposed.
                    DownloadHandlerTexture _handler = (DownloadHandlerTexture)_dataTexture2DRequest.webRequest.downloadHandler;
                    Texture2D _tempRes = _handler.texture;
                    _handler.Dispose();

                    string _url = _dataTexture2DRequest.pathRequest;
                    if (dicDataAssetRequest.ContainsKey(_url))
                    {
                        dicDataAssetRequest[_url].texture2D = _tempRes;
                        // The callbacks are read, then cleared and the request disposed before
                        // they run, so a callback that loads this URL again finds a finished cache
                        // entry with no stale callbacks.
                        System.Action<Texture2D> _actionBack = dicDataAssetRequest[_url].callbackData;
                        dicDataAssetRequest[_url].CancelRequest();
                        dicDataAssetRequest[_url].DisposeRequest();

                        if (_actionBack != null)
                        {
                            _actionBack(dicDataAssetRequest[_url].texture2D);
                        }
                    }
                    else
                    {
                        // Reached when the entry was removed during the download; only this call's
                        // failure callback is told.
                        if (_actionFail != null)
                        {
                            _actionFail("Not Contrains Key DataAssetRequest");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the URL as LoadTexture2D does and clears the success callbacks of that entry, or
        /// of all entries when _pathFile is empty. Downloads keep running, and their failure
        /// callbacks still fire.
        /// </summary>
        public static void CancelAssetRequest(string _pathFile = "", string _name = "")
        {
            getInstance()._CancelAssetRequest(_pathFile, _name);
        }

        protected void _CancelAssetRequest(string _pathFile = "", string _name = "")
        {
            if (string.IsNullOrEmpty(_pathFile))
            {
                foreach (KeyValuePair<string, DataTexture2DRequest> _dic in dicDataAssetRequest)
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
        /// Per-URL state: the finished texture, which serves as the cache, the combined typed
        /// callbacks and the web request.
        /// </summary>
        protected class DataTexture2DRequest
        {
            public string pathRequest;

            public Texture2D texture2D;
            public System.Action<Texture2D> callbackData;
            public System.Action<string> callbackFail;
            public UnityWebRequest webRequest;

            public DataTexture2DRequest()
            {
                texture2D = null;
                callbackData = null;
                webRequest = new UnityWebRequest();
            }

            /// <summary>
            /// Drops the success callbacks and returns whether no texture has arrived yet; the
            /// failure path uses this to decide whether to remove the entry.
            /// </summary>
            public bool CancelRequest()
            {
                callbackData = null;
                return texture2D == null;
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
