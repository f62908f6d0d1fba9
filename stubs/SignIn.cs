// Stand-in for the sign-in SDKs, Facebook.Unity (FB) and the LCGoogleLoginBridge plugin: they
// initialise, but never sign in: a login reports cancelled (Facebook) or failed (Google).
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result);
    public interface ILoginResult { bool Cancelled { get; } }
    public interface IGraphResult { IDictionary<string, object> ResultDictionary { get; } }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class FB
    {
        class Cancelled : ILoginResult { bool ILoginResult.Cancelled { get { return true; } } }
        public static bool IsInitialized { get; private set; }
        /// <summary>
        /// Always false, unlike the Facebook SDK once a user signs in.
        /// </summary>
        public static bool IsLoggedIn { get { return false; } }
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }
        public static void ActivateApp() { }
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Calls back at once with a cancelled result; the Facebook SDK first shows a login
            // dialog.
            callback?.Invoke(new Cancelled());
        }
        public static void LogOut() { }
    }
}

public static class LCGoogleLoginBridge
{
    public static void ChangeLoggingLevel(bool enabled) { }
    public static void InitWithClientID(string clientId) { }
    public static void LoginUser(Action<bool> callback) { callback?.Invoke(false); }
    public static bool IsLoggedIn() { return false; }
    public static string GSIUserID() { return ""; }
    public static void LogoutUser() { }
}
