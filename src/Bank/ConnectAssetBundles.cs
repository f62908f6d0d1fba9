/*
 * Downloads Unity asset bundles from the content server and caches them by version with Unity's
 * Caching API, all through one lazily created component that survives scene loads. The static
 * entry points forward to instance methods. CheckCreateDataVersionAsset builds the URL and the
 * version record, and CreateDataAssetBundleRequest registers a request in dicDataAssetRequest
 * under the bundle-plus-asset key. The Load coroutine then sends it, reports progress through
 * ShowDownloadProgress, loads the typed asset and hands it to the caller. A newer request for the
 * same key cancels and replaces the older one, and Load drops a result that is no longer the
 * registered entry. CheckUpdateAsset can run first to learn whether a download is needed and how
 * large it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Bank
{
    public class ConnectAssetBundles : MonoBehaviour
    {
        /// <summary>
        /// Base URL with a trailing slash, read once when the component is constructed, so every
        /// request path of this instance starts with the value PathServer gave at that moment.
        /// </summary>
        string PATHSERVER_CONNECT = PathServer.GetPath + "/";

        /// <summary>
        /// Error text of the most recent failed bundle download, overwritten by each failure.
        /// </summary>
        protected string _strWebRequest;
        /// <summary>
        /// In-flight requests keyed by DataAssetBundle.GetKeyAsset, at most one per key; an entry
        /// is removed when its asset is delivered or when it is cancelled. The dictionary is
        /// created in getInstance, so the component must be obtained through that method.
        /// </summary>
        protected Dictionary<string, DataAssetBundleRequest> dicDataAssetRequest;

        #region Load Asset
        /// <summary>
        /// Folder inserted after the file path for the running platform, e.g. Android gives
        /// ".../androidAsset/...". Any platform not listed yields an empty string, and
        /// CheckCreateDataVersionAsset then leaves the segment out.
        /// </summary>
        private string GetPathPlatform
        {
            get
            {
                string result = "";

                switch (Application.platform)
                {
                    case RuntimePlatform.WindowsPlayer:
                        result = "windowsAsset";
                        break;
                    case RuntimePlatform.WindowsEditor:
                        result = "windowsAsset";
                        break;
                    case RuntimePlatform.OSXEditor:
                        result = "macAsset";
                        break;
                    case RuntimePlatform.OSXPlayer:
                        result = "macAsset";
                        break;
                    case RuntimePlatform.Android:
                        result = "androidAsset";
                        break;
                    case RuntimePlatform.IPhonePlayer:
                        result = "iosAsset";
                        break;
                }

                return result;
            }
        }

        protected static ConnectAssetBundles _instance;
        /// <summary>
        /// Creates the singleton on a new GameObject kept across scene loads and initialises its
        /// request dictionary; every static entry point goes through here, so the first call of any
        /// of them creates the object.
        /// </summary>
        protected static ConnectAssetBundles getInstance()
        {
            if (_instance == null)
            {
                GameObject newGO = new GameObject();
                DontDestroyOnLoad(newGO);
                newGO.name = "ConnectAssetBundles";
                _instance = newGO.AddComponent<ConnectAssetBundles>();
                _instance.dicDataAssetRequest = new Dictionary<string, DataAssetBundleRequest>();
            }

            return _instance;
        }

        /// <summary>
        /// Passes a DataAssetBundle describing the bundle to _callbackAsset; when that version is
        /// not cached, a HEAD request first fills in its size in megabytes, and a failure of that
        /// request goes to _callbackFail instead.
        /// </summary>
        public static void CheckUpdateAsset(string _pathFile, string _nameBundle, string _nameAsset, int _version, System.Action<DataAssetBundle> _callbackAsset, System.Action<string> _callbackFail)
        {
            getInstance()._CheckUpdateAsset(_pathFile, _nameBundle, _nameAsset, _version, _callbackAsset, _callbackFail);
        }

        /// <summary>
        /// Downloads the bundle, or reads it from cache, at the given version and delivers the
        /// asset as T; progress values come from UnityWebRequest.downloadProgress, between 0 and 1.
        /// On failure _actionFail receives the error text, the asset record and default(T).
        /// </summary>
        public static void LoadAssetBundle<T>(string _pathFile, string _nameBundle, string _nameAsset, int _version, System.Action<float> _actionProgress = null, System.Action<T> _actionComplete = null, System.Action<string, DataAssetBundle, T> _actionFail = null)
        {
            getInstance()._LoadAssetBundle<T>(_pathFile, _nameBundle, _nameAsset, _version, _actionProgress, _actionComplete, _actionFail);
        }

        /// <summary>
        /// Loads from a DataAssetBundle already produced by CheckUpdateAsset, so the URL and
        /// version are taken as stored and the cache is not checked again.
        /// </summary>
        public static void LoadAssetBundleUnCheckingVersion<T>(DataAssetBundle _data, System.Action<float> _actionProgress, System.Action<T> _actionComplete = null, System.Action<string, DataAssetBundle, T> _actionFail = null)
        {
            getInstance()._LoadAssetBundleUnCheckingVersion<T>(_data, _actionProgress, _actionComplete, _actionFail);
        }

        /// <summary>
        /// Restarts the registered download for this asset's key with a new web request, keeping
        /// the progress and completion callbacks of the first load; when no request is registered
        /// under the key, _actionFail gets an error message instead.
        /// </summary>
        public static void ReconnectAsset<T>(DataAssetBundle _dataAsset, System.Action<string, DataAssetBundle, T> _actionFail = null)
        {
            getInstance()._ReconnectAsset<T>(_dataAsset, _actionFail);
        }
        #endregion Load Asset


        #region Load Asset
        /// <summary>
        /// Only a bundle that needs downloading costs a HEAD request; a cached one reaches
        /// _callbackAsset synchronously, with size left at 0.
        /// </summary>
        protected void _CheckUpdateAsset(string _pathFile, string _nameBundle, string _nameAsset, int _version, System.Action<DataAssetBundle> _callbackAsset, System.Action<string> _callbackFail)
        {
            DataAssetBundle _dataAsset = CheckCreateDataVersionAsset(_pathFile, _nameBundle, _nameAsset, _version);
            if (_dataAsset.isUpdateAsset)
            {
                StartCoroutine(GetFileSize(_dataAsset, _callbackAsset, _callbackFail));
            }
            else
            {
                _callbackAsset(_dataAsset);
            }
        }

        protected void _LoadAssetBundle<T>(string _pathFile, string _nameBundle, string _nameAsset, int _version, System.Action<float> _actionProgress, System.Action<T> _actionComplete, System.Action<string, DataAssetBundle, T> _actionFail)
        {
            DataAssetBundle _dataAsset = CheckCreateDataVersionAsset(_pathFile, _nameBundle, _nameAsset, _version);
            // Registering before the coroutine starts means a previous request for the same key is
            // cancelled at once.
            DataAssetBundleRequest _dataAssetRequest = CreateDataAssetBundleRequest<T>(_dataAsset, _actionProgress, _actionComplete);

            StartCoroutine(Load(_dataAssetRequest, _actionFail));
        }

        protected void _LoadAssetBundleUnCheckingVersion<T>(DataAssetBundle _data, System.Action<float> _actionProgress, System.Action<T> _actionComplete, System.Action<string, DataAssetBundle, T> _actionFail)
        {
            DataAssetBundleRequest _dataAssetRequest = CreateDataAssetBundleRequest<T>(_data, _actionProgress, _actionComplete);

            StartCoroutine(Load(_dataAssetRequest, _actionFail));
        }

        /// <summary>
        /// Builds the URL as base + file path + platform folder + bundle name, e.g. file path
        /// "bundles" and bundle "hero" on Android give base + "bundles/androidAsset/hero".
        /// isUpdateAsset becomes true only when a bundle name is given and that URL is not cached
        /// at this version.
        /// </summary>
        private DataAssetBundle CheckCreateDataVersionAsset(string _pathFile, string _nameBundle, string _nameAsset, int _version)
        {
            string _path = PATHSERVER_CONNECT + _pathFile;
            if (!string.IsNullOrEmpty(GetPathPlatform))
            {
                _path += "/" + GetPathPlatform;
            }

            if (!string.IsNullOrEmpty(_nameBundle))
            {
                _path = _path + "/" + _nameBundle;
            }

            DataAssetBundle _dataAsset = new DataAssetBundle();
            _dataAsset.pathRequest = _path;

            _dataAsset.nameBundle = _nameBundle;
            _dataAsset.nameAsset = _nameAsset;
            _dataAsset.versionAsset = _version;

            if (!Caching.IsVersionCached(_path, _version) && !string.IsNullOrEmpty(_nameBundle))
            {
                _dataAsset.isUpdateAsset = true;

                // Removes the cached copies for this bundle name when the requested version is
                // missing, so only the version about to be downloaded stays on disk; the log line
                // runs only when the call returns true.
                if (Caching.ClearAllCachedVersions(_nameBundle))
                {
                    Debug.Log("ClearAllCachedVersions >>> " + _nameBundle);
                }
            }

            return _dataAsset;
        }

        /// <summary>
        /// Pairs the asset record with its callbacks and a new UnityWebRequestAssetBundle request
        /// for its URL and version, where a crc of 0 skips the CRC check. An older request under
        /// the same key has its callbacks cleared and its web request disposed, so its Load
        /// coroutine finds itself replaced and ends without reporting.
        /// </summary>
        private DataAssetBundleRequest CreateDataAssetBundleRequest<T>(DataAssetBundle _dataAsset, System.Action<float> _actionProgress, System.Action<T> _actionComplete)
        {
            DataAssetBundleRequest _dataAssetRequest = new DataAssetBundleRequest();

            _dataAssetRequest.dataAsset = _dataAsset;
            _dataAssetRequest.callbackProgress = _actionProgress;
            _dataAssetRequest.callbackData = _actionComplete;
            _dataAssetRequest.webRequest = UnityWebRequestAssetBundle.GetAssetBundle(_dataAsset.pathRequest, (uint)_dataAsset.versionAsset, 0);
            DataAssetBundleRequest _oldRequest;
            if (dicDataAssetRequest.TryGetValue(_dataAsset.GetKeyAsset, out _oldRequest))
            {
                _oldRequest.CancelRequest();
            }
            dicDataAssetRequest[_dataAsset.GetKeyAsset] = _dataAssetRequest;

            return _dataAssetRequest;
        }

        /// <summary>
        /// Sends a HEAD request for the bundle URL and turns Content-Length into megabytes by
        /// dividing by 1,000,000, e.g. 2,500,000 bytes gives 2.5. A missing header returns null,
        /// which Convert.ToInt64 turns into 0.
        /// </summary>
        private IEnumerator GetFileSize(DataAssetBundle _data, System.Action<DataAssetBundle> _callbackAsset, System.Action<string> _callbackFail)
        {
            UnityWebRequest uwr = UnityWebRequest.Head(_data.pathRequest);

            yield return uwr.SendWebRequest();

            string result = uwr.GetResponseHeader("Content-Length");
            // On a network or HTTP error the size is left unchanged and only the failure callback
            // runs, with the request's error text.
            if (uwr.isNetworkError || uwr.isHttpError)
            {
                if (_callbackFail != null)
                {
                    _callbackFail(uwr.error);
                }
            }
            else
            {
                _data.size = System.Convert.ToInt64(result) / 1000000f;

                if (_callbackAsset != null)
                {
                    _callbackAsset(_data);
                }
            }
        }

        /// <summary>
        /// Reuses the registered request object, so the callbacks set by the first load stay in
        /// place; only its web request is rebuilt from the stored path and version before Load runs
        /// again.
        /// </summary>
        protected void _ReconnectAsset<T>(DataAssetBundle _dataAsset, System.Action<string, DataAssetBundle, T> _actionFail)
        {
            DataAssetBundleRequest _dataAssetRequest = CheckDataReconnect(_dataAsset.GetKeyAsset);

            if (_dataAssetRequest != null)
            {
                _dataAssetRequest.webRequest.Dispose();
                _dataAssetRequest.webRequest = new UnityWebRequest();
                _dataAssetRequest.webRequest = UnityWebRequestAssetBundle.GetAssetBundle(_dataAssetRequest.dataAsset.pathRequest, (uint)_dataAssetRequest.dataAsset.versionAsset, 0);
                StartCoroutine(Load(_dataAssetRequest, _actionFail));
            }
            else if (_actionFail != null)
            {
                _actionFail("mistake path asset", _dataAsset, default(T));
            }
        }

        /// <summary>
        /// Returns the registered request for the key, or null with a log line when none exists,
        /// e.g. after a successful load or a cancel removed it.
        /// </summary>
        private DataAssetBundleRequest CheckDataReconnect(string _key)
        {
            if (dicDataAssetRequest.ContainsKey(_key))
            {
                return dicDataAssetRequest[_key];
            }
            else
            {
                Debug.Log("HAVE NOT PATH RECONNECT : " + _key);
                return null;
            }
        }

        /// <summary>
        /// Sends the request without yielding on it, then waits in ShowDownloadProgress until the
        /// request finishes or is replaced. The result is used only if this same request object is
        /// still registered under its key; a cancelled or superseded request ends silently.
        /// </summary>
        private IEnumerator Load<T>(DataAssetBundleRequest _dataAssetRequest, System.Action<string, DataAssetBundle, T> _actionFail)
        {
            _dataAssetRequest.webRequest.SendWebRequest();

            yield return StartCoroutine(ShowDownloadProgress(_dataAssetRequest.webRequest, _dataAssetRequest.dataAsset.GetKeyAsset));

            DataAssetBundleRequest _currentRequest;
            if (!dicDataAssetRequest.TryGetValue(_dataAssetRequest.dataAsset.GetKeyAsset, out _currentRequest) || _currentRequest != _dataAssetRequest)
            {
                yield break;
            }

            if (_dataAssetRequest.webRequest.isNetworkError || _dataAssetRequest.webRequest.isHttpError)
            {
                _strWebRequest = _dataAssetRequest.webRequest.error;

                if (_actionFail != null)
                {
                    _actionFail(_strWebRequest, _dataAssetRequest.dataAsset, default(T));
                }
            }
            else
            {
                // Gets the AssetBundle from the finished request, whether it was downloaded or
                // served from the cache.
                AssetBundle _bundle = DownloadHandlerAssetBundle.GetContent(_dataAssetRequest.webRequest);

                string _key = _dataAssetRequest.dataAsset.GetKeyAsset;
                if (dicDataAssetRequest.ContainsKey(_key))
                {
                    object _objectResult = new object();
                    string _nameAsset = dicDataAssetRequest[_key].dataAsset.nameAsset;

                    // When the bundle holds exactly one asset, or no asset name was given, the
                    // first name from GetAllAssetNames replaces the requested one.
                    if (_bundle.GetAllAssetNames().Length == 1 || _nameAsset == "")
                    {
                        _nameAsset = _bundle.GetAllAssetNames()[0];
                    }

                    Debug.Log("typeof(T) >>> " + typeof(T) + "    nameAsset >>> " + _nameAsset);

                    // T must be GameObject, AudioClip, TimelineAsset, Texture2D or
                    // AnimationClip[], since only these are loaded into _objectResult before it is
                    // cast to T. For AnimationClip[] every AnimationClip in the bundle is returned
                    // and the asset name plays no part.
                    if (typeof(T) == typeof(GameObject))
                    {
                        _objectResult = _bundle.LoadAsset<GameObject>(_nameAsset);
                    }
                    else if (typeof(T) == typeof(AudioClip))
                    {
                        _objectResult = _bundle.LoadAsset<AudioClip>(_nameAsset);
                    }
                    else if (typeof(T) == typeof(UnityEngine.Timeline.TimelineAsset))
                    {
                        _objectResult = _bundle.LoadAsset<UnityEngine.Timeline.TimelineAsset>(_nameAsset);
                    }
                    else if (typeof(T) == typeof(Texture2D))
                    {
                        _objectResult = _bundle.LoadAsset<Texture2D>(_nameAsset);
                    }
                    else if (typeof(T) == typeof(AnimationClip[]))
                    {
                        _objectResult = _bundle.LoadAllAssets<AnimationClip>();
                    }

                    // Unload(false) frees the bundle but keeps the loaded asset for the caller;
                    // UnloadUnusedAssets then releases assets that nothing references any more.
                    _bundle.Unload(false);
                    Resources.UnloadUnusedAssets();

                    // The callback is read before CancelRequest clears it, and the entry is
                    // removed so the key is free for the next load. The callback runs last, after
                    // all the bookkeeping.
                    System.Action<T> _actionBack = (System.Action<T>)dicDataAssetRequest[_key].callbackData;
                    dicDataAssetRequest[_key].CancelRequest();
                    dicDataAssetRequest.Remove(_key);

                    if (_actionBack != null)
                    {
                        _actionBack((T)_objectResult);
                    }
                }
                else
                {
                    Debug.Log("Not Contrains Key DataWebRequest");
                }
            }
        }

        /// <summary>
        /// Runs once per frame while the request is still registered under _key, is still the same
        /// UnityWebRequest and is not done, reporting downloadProgress each time. It stops as soon
        /// as the download finishes, is cancelled or is replaced by a newer request for the key,
        /// which lets Load continue.
        /// </summary>
        public IEnumerator ShowDownloadProgress(UnityWebRequest www, string _key)
        {
            DataAssetBundleRequest _request;
            while (dicDataAssetRequest.TryGetValue(_key, out _request) && _request.webRequest == www && !www.isDone)
            {
                if (dicDataAssetRequest[_key].callbackProgress != null)
                {
                    dicDataAssetRequest[_key].callbackProgress(www.downloadProgress);
                }

                yield return null;
            }
        }

        /// <summary>
        /// With an empty key every registered request is cancelled and removed; otherwise only the
        /// one under _key, which must be a GetKeyAsset value.
        /// </summary>
        public static void CancelAssetRequest(string _key = "", string _name = "")
        {
            getInstance()._CancelAssetRequest(_key, _name);
        }

        protected void _CancelAssetRequest(string _key = "", string _name = "")
        {
            // Cancels each entry inside the loop and clears the dictionary after it, because
            // removing entries during foreach would break the enumeration.
            if (string.IsNullOrEmpty(_key))
            {
                foreach (KeyValuePair<string, DataAssetBundleRequest> _dic in dicDataAssetRequest)
                {
                    _dic.Value.CancelRequest();
                }
                dicDataAssetRequest.Clear();
            }
            else
            {
                if (dicDataAssetRequest.ContainsKey(_key))
                {
                    dicDataAssetRequest[_key].CancelRequest();
                    dicDataAssetRequest.Remove(_key);
                }
            }
        }

        /// <summary>
        /// Describes one asset: its URL, bundle and asset names, cache version, size in megabytes
        /// (set only by GetFileSize) and whether its cached copy is missing.
        /// </summary>
        public class DataAssetBundle
        {
            public string pathRequest;

            public string nameBundle;
            public string nameAsset;
            public int versionAsset;
            public float size;
            public bool isUpdateAsset;
            /// <summary>
            /// Joins the two names with no separator, e.g. bundle "ui" and asset "icon" give
            /// "uiicon"; pairs whose joined text is equal share one dictionary slot.
            /// </summary>
            public string GetKeyAsset
            {
                get
                {
                    return nameBundle + nameAsset;
                }
            }

            public DataAssetBundle()
            {
                pathRequest = "";

                nameBundle = "";
                nameAsset = "";
                versionAsset = 0;
                size = 0;
                isUpdateAsset = false;
            }
        }

        /// <summary>
        /// One in-flight load. The class is not generic, so the completion callback is stored as an
        /// object and Load casts it back to Action&lt;T&gt;.
        /// </summary>
        protected class DataAssetBundleRequest
        {
            public DataAssetBundle dataAsset;
            public System.Object callbackData;
            public System.Action<float> callbackProgress;
            public UnityWebRequest webRequest;

            public DataAssetBundleRequest()
            {
                dataAsset = new DataAssetBundle();
                callbackData = null;
                callbackProgress = null;
                webRequest = new UnityWebRequest(); ;
            }

            /// <summary>
            /// Clears both callbacks and disposes the web request, so a running Load or
            /// ShowDownloadProgress for it stops reporting; removing the entry from the dictionary
            /// is left to the caller.
            /// </summary>
            public void CancelRequest()
            {
                callbackData = null;
                callbackProgress = null;

                if (webRequest != null)
                {
                    webRequest.Dispose();
                }
            }
        }
        #endregion Load Asset
    }
}
