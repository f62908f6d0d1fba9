/*
 * Sends game-server API calls as UnityWebRequest coroutines on one lazily created component and
 * hands the parsed JSON to caller callbacks. The public static methods resolve the player id where
 * needed and forward to protected instance methods. These may first answer from mockup data in
 * test mode, then strip a "test_" prefix, and then answer from the ClientData cache, join an
 * in-flight request for the same URL, or build a new GET or POST entry. Entries stay in
 * dicDataApiRequest until Upload or UploadAction succeeds, which removes the entry and runs every
 * merged callback. Failed requests keep their entry, so ReconnectAPI can resend them by path, and
 * CancelApiRequest drops one entry or all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Bank
{
    public class ConnectAPI : MonoBehaviour
    {
        /// <summary>
        /// Base URL, fixed when the component is created; every dictionary key begins with it, and
        /// _CancelApiRequest rebuilds keys the same way.
        /// </summary>
        private string PATHSERVER_CONNECT = PathServer.GetPath + "/api/";
        /// <summary>
        /// When true, each request first asks GenerateMockupDataStruck and skips the network if
        /// that returns a result.
        /// </summary>
        private bool isGenerateMockup = PathServer.IsTest;

        /// <summary>
        /// Last response body or error text, shared by all coroutines and overwritten by whichever
        /// request completes next.
        /// </summary>
        protected string _strWebRequest;
        /// <summary>
        /// Pending requests keyed by full URL: POST keys are base plus name, GET keys also carry
        /// the access_token and query parameters; created in getInstance.
        /// </summary>
        protected Dictionary<string, DataApiRequest> dicDataApiRequest;
        /// <summary>
        /// One pending request: callbackData holds an Action&lt;T&gt;, or an Action&lt;bool&gt; for
        /// actions, boxed as object so CheckReturnRequest can combine callbacks; aryByte keeps the
        /// body for resending and comparison; the flags pick the coroutine and caching.
        /// </summary>
        protected class DataApiRequest
        {
            public string pathRequest;
            public string nameAPI;
            public object callbackData;
            public bool isAction;
            public bool isGet;
            public bool isSaveClient;
            public byte[] aryByte;
            public UnityWebRequest webRequest;

            public DataApiRequest() { callbackData = null; webRequest = new UnityWebRequest(); }
            /// <summary>
            /// Used both for cancelling and after a successful response, to drop the callbacks and
            /// release the native request.
            /// </summary>
            public void CancelRequest()
            {
                callbackData = null;
                if (webRequest != null) webRequest.Dispose();
            }
        }

        /// <summary>
        /// The only field read from an action response; a body without "success" leaves it false.
        /// </summary>
        [System.Serializable]
        protected class DataCallback
        {
            public bool success;
        }

        #region Properties
        /// <summary>
        /// Reads the stored login data on every access; used for the query token and the
        /// Authorization header.
        /// </summary>
        protected string GetIdToken { get { return ClientData.GetData<DataStruct.DataLogin>("dataLogin", new DataStruct.DataLogin(), true).idToken; } }
        #endregion

        #region Connect API
        /// <summary>
        /// Removes the first five characters only when the first underscore-separated part is
        /// exactly "test": "test_players/x" becomes "players/x", but "testing_x" is unchanged.
        /// Mockup lookups run before this, with the unstripped name.
        /// </summary>
        private string SplitNameAPI(string _nameAPI)
        {
            string[] names = _nameAPI.Split('_');
            if (names[0] == "test")
            {
                return _nameAPI.Substring(5, _nameAPI.Length - 5);
            }

            return _nameAPI;
        }

        /// <summary>
        /// POST whose only result is the success flag; unlike the other requests, a pending call to
        /// the same path is cancelled and replaced, so the earlier caller's callback is dropped.
        /// _id reaches only the mockup.
        /// </summary>
        protected void _RequestAPIAction<T>(string _nameAPI, string _id, T _data, Action<bool> _actionCallback, Action<string, string, T> _actionFail)
        {
            if (isGenerateMockup)
            {
                bool checkGenerateAction = GenerateMockupDataStruck.CheckGenerateAction(_nameAPI);
                if(checkGenerateAction)
                {
                    checkGenerateAction = GenerateMockupDataStruck.GenerateAction<T>(_nameAPI, _id, _data);
                    _actionCallback.Invoke(checkGenerateAction);
                    return;
                }
            }
            _nameAPI = SplitNameAPI(_nameAPI);

            string pathRequest = PATHSERVER_CONNECT + _nameAPI;
            if (dicDataApiRequest.ContainsKey(pathRequest))
            {
                dicDataApiRequest[pathRequest].CancelRequest();
                dicDataApiRequest.Remove(pathRequest);
                Debug.Log("CANCEL ACTION >>> " + pathRequest);
            }

            // isAction true makes _ReconnectAPI resend this entry through UploadAction.
            StartCoroutine(UploadAction<T>(CheckDataApiRequestPost<bool, T>(pathRequest, _nameAPI, _data, _actionCallback, true), _actionFail));
        }

        /// <summary>
        /// _data is cast to DataAPI.BaseSendData, so any other type throws here; an empty GetPath
        /// means a POST with a JSON body, otherwise a cached GET with query parameters.
        /// </summary>
        protected void _RequestAPIParam<T, S>(string _nameAPI, S _data, Action<T> _actionCallback, Action<string, string, T> _actionFail)
        {
            if (isGenerateMockup)
            {
                T element = GenerateMockupDataStruck.CheckGenerateRequest<T, S>(_nameAPI, _data);
                if (element != null)
                {
                    _actionCallback.Invoke(element);
                    return;
                }
            }
            _nameAPI = SplitNameAPI(_nameAPI);

            string pathRequest = PATHSERVER_CONNECT + _nameAPI;
            string getParam = ((DataAPI.BaseSendData)(object)_data).GetPath;
            if (string.IsNullOrEmpty(getParam))
            {
                // A pending request on this endpoint with a different payload is replaced rather
                // than merged, so each payload is sent with its own callback.
                if (dicDataApiRequest.ContainsKey(pathRequest) && Encoding.UTF8.GetString(dicDataApiRequest[pathRequest].aryByte) != JSON.Create<S>(_data))
                {
                    dicDataApiRequest[pathRequest].CancelRequest();
                    dicDataApiRequest.Remove(pathRequest);
                }
                // Same endpoint and same payload: the callback joins the pending request instead
                // of sending again.
                if (CheckReturnRequest<T>(pathRequest, _actionCallback)) return;

                StartCoroutine(Upload(CheckDataApiRequestPost<T, S>(pathRequest, _nameAPI, _data, _actionCallback), _actionFail));
            }
            else
            {
                // The cache key joins name and query, so each parameter set is cached separately;
                // the two ranking endpoints skip the cache check but are still saved, since the
                // GET entry has isSaveClient true.
                string nameClient = _nameAPI + getParam;
                if (ClientData.IsData(nameClient) && _nameAPI != "player_challenges/API_DataList_RankingPlayerChallenge" && _nameAPI != "player_song_levels/API_DataList_RankingPlayerSongLevel")
                {
                    Debug.Log("RETURN : " + _nameAPI);
                    // A cached reply runs the callback synchronously, before this method returns.
                    _actionCallback(ClientData.GetData<T>(nameClient, true));
                }
                else
                {
                    // getParam is appended right after the token value, so it must bring its own
                    // leading separator.
                    pathRequest += "?access_token=" + GetIdToken + getParam;

                    if (CheckReturnRequest<T>(pathRequest, _actionCallback)) return;

                    StartCoroutine(Upload(CheckDataApiRequestGet(pathRequest, nameClient, _actionCallback, true), _actionFail));
                }
            }
        }

        /// <summary>
        /// Like _RequestAPIParam without the payload comparison or caching; _id reaches only the
        /// mockup, and the GET entry stores the bare name.
        /// </summary>
        protected void _RequestAPIParamPlayer<T, S>(string _nameAPI, string _id, S _data, Action<T> _actionCallback, Action<string, string, T> _actionFail)
        {
            if (isGenerateMockup)
            {
                T element = GenerateMockupDataStruck.CheckGenerateRequest<T, S>(_nameAPI, _id, _data);
                if (element != null)
                {
                    _actionCallback.Invoke(element);
                    return;
                }
            }
            _nameAPI = SplitNameAPI(_nameAPI);

            string pathRequest = PATHSERVER_CONNECT + _nameAPI;
            string getParam = ((DataAPI.BaseSendData)(object)_data).GetPath;
            if (string.IsNullOrEmpty(getParam))
            {
                if (CheckReturnRequest(pathRequest, _actionCallback)) return;

                StartCoroutine(Upload(CheckDataApiRequestPost<T, S>(pathRequest, _nameAPI, _data, _actionCallback), _actionFail));
            }
            else
            {
                pathRequest += "?access_token=" + GetIdToken + getParam;

                if (CheckReturnRequest(pathRequest, _actionCallback)) return;

                StartCoroutine(Upload(CheckDataApiRequestGet<T>(pathRequest, _nameAPI, _actionCallback), _actionFail));
            }
        }

        /// <summary>
        /// GET carrying only the token, never cached; _id reaches only the mockup.
        /// </summary>
        protected void _RequestAPIPlayer<T>(string _nameAPI, string _id, Action<T> _actionCallback, Action<string, string, T> _actionFail)
        {
            if (isGenerateMockup)
            {
                T element = GenerateMockupDataStruck.CheckGenerate<T>(_nameAPI, _id);
                if (element != null)
                {
                    _actionCallback.Invoke(element);
                    return;
                }
            }
            _nameAPI = SplitNameAPI(_nameAPI);

            string path = PATHSERVER_CONNECT + _nameAPI + "?access_token=" + GetIdToken;

            if (CheckReturnRequest<T>(path, _actionCallback)) return;

            StartCoroutine(Upload(CheckDataApiRequestGet<T>(path, _nameAPI, _actionCallback), _actionFail));
        }

        /// <summary>
        /// Both the cache lookup here and the save in Upload use the stripped name, so after one
        /// success later calls return the cached value without any request.
        /// </summary>
        protected void _RequestAPI<T>(string _nameAPI, Action<T> _actionCallback, Action<string, string, T> _actionFail)
        {
            if (isGenerateMockup)
            {
                T element = GenerateMockupDataStruck.CheckGenerate<T>(_nameAPI);
                if (element != null)
                {
                    _actionCallback.Invoke(element);
                    return;
                }
            }
            _nameAPI = SplitNameAPI(_nameAPI);
            if (ClientData.IsData(_nameAPI))
            {
                Debug.Log("RETURN : " + _nameAPI);
                _actionCallback(ClientData.GetData<T>(_nameAPI, true));
                return;
            }

            string path = PATHSERVER_CONNECT + _nameAPI + "?access_token=" + GetIdToken;

            if (CheckReturnRequest<T>(path, _actionCallback)) return;

            StartCoroutine(Upload(CheckDataApiRequestGet(path, _nameAPI, _actionCallback, true), _actionFail));
        }

        /// <summary>
        /// _path must equal the stored key, including token and query for GETs, as passed to
        /// _actionFail. A sent UnityWebRequest cannot be sent again, so a new one is built while
        /// the callbacks and body are kept; without an entry the failure callback gets "mistake
        /// path asset".
        /// </summary>
        protected void _ReconnectAPI<T>(string _path, Action<string, string, T> _actionFail)
        {
            DataApiRequest dataRec = CheckDataReconnect(_path);
            if (dataRec != null)
            {
                dataRec.webRequest.Dispose();
                dataRec.webRequest = new UnityWebRequest();

                if (dataRec.isGet)
                {
                    dataRec.pathRequest = _path;
                    dataRec.webRequest = UnityWebRequest.Get(_path);
                }
                else
                {
                    dataRec.pathRequest = _path;
                    dataRec.webRequest = UnityWebRequest.Put(_path, dataRec.aryByte);
                    dataRec.webRequest.method = "POST";
                    dataRec.webRequest.SetRequestHeader("Content-Type", "application/json");

                    // The token is read again at retry time, so a refreshed login is used.
                    if (GetIdToken != null) dataRec.webRequest.SetRequestHeader("Authorization", GetIdToken);
                }

                if (dataRec.isAction) StartCoroutine(UploadAction<T>(dataRec, _actionFail));
                else StartCoroutine(Upload(dataRec, _actionFail));
            }
            else
            {
                if (_actionFail != null) _actionFail("mistake path asset", "null", default(T));
            }
        }

        /// <summary>
        /// Returns true when the path is already pending, after combining the new callback into it.
        /// The duplicate check compares with the whole stored delegate, so it only catches a repeat
        /// when that callback is the only one stored.
        /// </summary>
        private bool CheckReturnRequest<T>(string _path, Action<T> _actionCallback)
        {
            bool isReturn = false;
            if (dicDataApiRequest.ContainsKey(_path))
            {
                Action<T> callback = (Action<T>)dicDataApiRequest[_path].callbackData;
                if (callback != _actionCallback)
                {
                    Debug.Log("ADD CALLBACK >>> " + _path);
                    callback += _actionCallback;
                    dicDataApiRequest[_path].callbackData = callback;
                }
                else
                {
                    Debug.Log("duplicate CALLBACK >>> " + _path);
                }
                isReturn = true;
            }
            return isReturn;
        }

        /// <summary>
        /// Dictionary.Add throws on an existing key, so callers first run CheckReturnRequest or
        /// remove the old entry.
        /// </summary>
        private DataApiRequest CheckDataApiRequestGet<T>(string _path, string _nameAPI, Action<T> _actionCallback, bool _isSaveClient = false)
        {
            DataApiRequest newData = new DataApiRequest();
            newData.pathRequest = _path;
            newData.nameAPI = _nameAPI;
            newData.callbackData = _actionCallback;
            newData.webRequest = UnityWebRequest.Get(_path);
            newData.isGet = true;
            newData.isSaveClient = _isSaveClient;
            dicDataApiRequest.Add(_path, newData);
            return newData;
        }

        /// <summary>
        /// The payload is serialized once; the bytes are kept for resending and for
        /// _RequestAPIParam's payload comparison.
        /// </summary>
        private DataApiRequest CheckDataApiRequestPost<T, S>(string _path, string _nameAPI, S _data, Action<T> _actionCallback, bool _isAction = false)
        {
            byte[] aryByte = Encoding.UTF8.GetBytes(JSON.Create<S>(_data));

            DataApiRequest newData = new DataApiRequest();
            newData.isAction = _isAction;
            newData.pathRequest = _path;
            newData.nameAPI = _nameAPI;
            newData.callbackData = _actionCallback;
            newData.aryByte = aryByte;
            // Put attaches the raw bytes as the upload body; switching the method then sends them
            // as a POST.
            newData.webRequest = UnityWebRequest.Put(_path, aryByte);
            newData.webRequest.method = "POST";
            newData.webRequest.SetRequestHeader("Content-Type", "application/json");
            if (GetIdToken != null) newData.webRequest.SetRequestHeader("Authorization", GetIdToken);
            dicDataApiRequest.Add(_path, newData);
            return newData;
        }

        private DataApiRequest CheckDataReconnect(string _path)
        {
            if (dicDataApiRequest.ContainsKey(_path))
            {
                return dicDataApiRequest[_path];
            }
            Debug.Log("HAVE NOT PATH RECONNECT : " + _path);
            return null;
        }

        /// <summary>
        /// Coroutine for action requests: on success it parses only the success flag and passes it
        /// to the Action&lt;bool&gt; callbacks.
        /// </summary>
        protected IEnumerator UploadAction<T>(DataApiRequest _dataApiRequest, Action<string, string, T> _actionFail)
        {
            Debug.Log("CALL ACTION : " + _dataApiRequest.nameAPI);
            yield return _dataApiRequest.webRequest.SendWebRequest();

            // An exception while reading the request after a cancel disposed it is treated as a
            // cancelled call and ends quietly.
            try { if (!_dataApiRequest.webRequest.isDone) yield break; }
            catch (Exception) { Debug.Log("CANCEL API REQUEST : " + _dataApiRequest.pathRequest); yield break; }

            if (_dataApiRequest.webRequest.isNetworkError || _dataApiRequest.webRequest.isHttpError)
            {
                _strWebRequest = _dataApiRequest.webRequest.error + "\n" + ReturnErrorAPI(_dataApiRequest.nameAPI);

                if (_actionFail != null) _actionFail.Invoke(this._strWebRequest, _dataApiRequest.pathRequest, default(T));
            }
            else
            {
                this._strWebRequest = _dataApiRequest.webRequest.downloadHandler.text;

                string firstChart = "";
                if (this._strWebRequest.Length > 0) firstChart = this._strWebRequest.Substring(0, 1);
                // JsonUtility cannot parse a top-level array, so "[1,2]" becomes
                // {"listData":[1,2]}, and the target type needs a listData field.
                if (firstChart == "[") this._strWebRequest = "{\"listData\":" + this._strWebRequest + "}";

                DataCallback callback;
                // A body that does not parse fails as an HTTP error does, and its entry stays for a retry.
                try { callback = JsonUtility.FromJson<DataCallback>(this._strWebRequest); }
                catch (Exception _e)
                {
                    _strWebRequest = _e.Message + "\n" + ReturnErrorAPI(_dataApiRequest.nameAPI);
                    if (_actionFail != null) _actionFail.Invoke(this._strWebRequest, _dataApiRequest.pathRequest, default(T));
                    yield break;
                }
                // The lookup key is the path the request was stored under; if the entry was
                // cancelled or replaced meanwhile, the response is dropped.
                var keyCheck = _dataApiRequest.pathRequest;
                if (dicDataApiRequest.ContainsKey(keyCheck))
                {
                    Action<bool> callbackApi = (Action<bool>)dicDataApiRequest[keyCheck].callbackData;
                    dicDataApiRequest[keyCheck].CancelRequest();
                    dicDataApiRequest.Remove(keyCheck);
                    // The entry is removed before the callbacks run, so a callback may start a new
                    // request on the same path.
                    callbackApi.Invoke(callback.success);
                }
                else
                {
                    Debug.Log("Not Contrains Key DataWebRequest");
                }
            }
        }

        /// <summary>
        /// Coroutine for data requests: it parses the body into T, caches it when flagged, and runs
        /// every merged callback once.
        /// </summary>
        protected IEnumerator Upload<T>(DataApiRequest _dataApiRequest, Action<string, string, T> _actionFail)
        {
            Debug.Log("CALL : " + _dataApiRequest.nameAPI);
            yield return _dataApiRequest.webRequest.SendWebRequest();

            try { if (!_dataApiRequest.webRequest.isDone) yield break; }
            catch (Exception) { Debug.Log("CANCEL API REQUEST : " + _dataApiRequest.pathRequest); yield break; }

            if (_dataApiRequest.webRequest.isNetworkError || _dataApiRequest.webRequest.isHttpError)
            {
                _strWebRequest = _dataApiRequest.webRequest.error + "\n" + ReturnErrorAPI(_dataApiRequest.nameAPI);

                if (_actionFail != null) _actionFail.Invoke(this._strWebRequest, _dataApiRequest.pathRequest, default(T));
            }
            else
            {
                this._strWebRequest = _dataApiRequest.webRequest.downloadHandler.text;

                string firstChart = "";
                if (this._strWebRequest.Length > 0) firstChart = this._strWebRequest.Substring(0, 1);
                if (firstChart == "[") this._strWebRequest = "{\"listData\":" + this._strWebRequest + "}";

                T callback;
                // A body that does not parse fails as an HTTP error does, and its entry stays for a retry.
                try { callback = JsonUtility.FromJson<T>(this._strWebRequest); }
                catch (Exception _e)
                {
                    _strWebRequest = _e.Message + "\n" + ReturnErrorAPI(_dataApiRequest.nameAPI);
                    if (_actionFail != null) _actionFail.Invoke(this._strWebRequest, _dataApiRequest.pathRequest, default(T));
                    yield break;
                }
                // The key is the path the request was stored under; a request cancelled, replaced or
                // cleared while in flight has no entry, so its response is parsed but no callback runs.
                var keyCheck = _dataApiRequest.pathRequest;
                if (dicDataApiRequest.ContainsKey(keyCheck))
                {
                    // Saved under nameAPI: the bare name for _RequestAPI, or name plus query for
                    // _RequestAPIParam GETs, which matches their cache lookups.
                    if (dicDataApiRequest[keyCheck].isSaveClient) ClientData.SetData(dicDataApiRequest[keyCheck].nameAPI, callback, true);

                    Action<T> callbackApi = (Action<T>)dicDataApiRequest[keyCheck].callbackData;
                    dicDataApiRequest[keyCheck].CancelRequest();
                    dicDataApiRequest.Remove(keyCheck);
                    callbackApi.Invoke(callback);
                }
                else
                {
                    Debug.Log("Not Contrains Key DataWebRequest");
                }
            }
        }

        /// <summary>
        /// Builds a short code from the first letters of the last three underscore-separated parts:
        /// "player_song_levels/API_DataList" gives D, then l, then s, so "errorCode_slD". Empty
        /// parts add no letter but still count toward the three.
        /// </summary>
        private string ReturnErrorAPI(string _nameAPI)
        {
            string returnString = "";
            string[] arrString = _nameAPI.Split('_');
            int countRound = 0;
            for (int i = arrString.Length - 1; i >= 0; i--)
            {
                char[] arrChar = arrString[i].ToCharArray();
                if (arrChar.Length > 0)
                {
                    returnString = arrChar[0].ToString() + returnString;
                }
                countRound++;
                if (countRound >= 3) break;
            }

            return "errorCode_" + returnString;
        }

        /// <summary>
        /// Null, empty or "p1" is replaced by the logged-in idPlayer, and "p1" is the fallback when
        /// that is empty too.
        /// </summary>
        protected string GetIdPlayer(string _id)
        {
            string id = _id;
            if (string.IsNullOrEmpty(id) || id == "p1")
            {
                id = ClientData.GetData<DataStruct.DataLogin>("dataLogin", new DataStruct.DataLogin(), true).idPlayer;
            }
            if (string.IsNullOrEmpty(id)) id = "p1";

            return id;
        }
        #endregion

        #region Method Use
        //CONNECT DATA
        public static void RequestAPIAction<T>(string _nameAPI, string _id, T _data, Action<bool> _actionCallback, Action<string, string, T> _actionFail = null)
        {
            _id = getInstance().GetIdPlayer(_id);
            getInstance()._RequestAPIAction<T>(_nameAPI, _id, _data, _actionCallback, _actionFail);
        }

        public static void RequestAPIParam<T, S>(string _nameAPI, S _data, Action<T> _actionCallback, Action<string, string, T> _actionFail = null)
        {
            getInstance()._RequestAPIParam<T, S>(_nameAPI, _data, _actionCallback, _actionFail);
        }

        public static void RequestAPIParamPlayer<T, S>(string _nameAPI, string _id, S _data, Action<T> _actionCallback, Action<string, string, T> _actionFail = null)
        {
            _id = getInstance().GetIdPlayer(_id);
            getInstance()._RequestAPIParamPlayer<T, S>(_nameAPI, _id, _data, _actionCallback, _actionFail);
        }

        public static void RequestAPIPlayer<T>(string _nameAPI, string _id, Action<T> _actionCallback, Action<string, string, T> _actionFail = null)
        {
            _id = getInstance().GetIdPlayer(_id);
            getInstance()._RequestAPIPlayer<T>(_nameAPI, _id, _actionCallback, _actionFail);
        }

        public static void RequestAPI<T>(string _nameAPI, Action<T> _actionCallback, Action<string, string, T> _actionFail = null)
        {
            getInstance()._RequestAPI<T>(_nameAPI, _actionCallback, _actionFail);
        }

        public static void ReconnectAPI<T>(string _path, Action<string, string, T> _actionFail = null)
        {
            getInstance()._ReconnectAPI<T>(_path, _actionFail);
        }

        /// <summary>
        /// An empty name cancels everything; otherwise the key is base plus name with no query, so
        /// it matches POST entries, and a GET entry only if the name carries its exact query.
        /// </summary>
        public static void CancelApiRequest(string _nameAPI = "")
        {
            getInstance()._CancelApiRequest(_nameAPI);
        }

        protected void _CancelApiRequest(string _nameAPI)
        {
            if (string.IsNullOrEmpty(_nameAPI))
            {
                foreach (var keyValue in dicDataApiRequest)
                {
                    keyValue.Value.CancelRequest();
                }

                // After this, in-flight coroutines find no key, so their responses are parsed but
                // reach no callback.
                dicDataApiRequest = new Dictionary<string, DataApiRequest>();
            }
            else
            {
                string pathRequest = PATHSERVER_CONNECT + _nameAPI;
                if (dicDataApiRequest.ContainsKey(pathRequest))
                {
                    dicDataApiRequest[pathRequest].CancelRequest();
                    dicDataApiRequest.Remove(pathRequest);
                }
            }
        }
        #endregion

        #region THIS INSTANCE
        protected static ConnectAPI _instance;
        /// <summary>
        /// Creates the GameObject and component on first use and sets up the dictionary, which
        /// nothing else creates; every coroutine runs on this component.
        /// </summary>
        protected static ConnectAPI getInstance()
        {
            if (_instance == null)
            {
                var obj = new GameObject { name = "ConnectAPI" };
                _instance = obj.AddComponent<ConnectAPI>();
                _instance.dicDataApiRequest = new Dictionary<string, DataApiRequest>();
            }

            return _instance;
        }
        #endregion
    }
}
