// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): Init succeeds, nobody is ever
// logged in, and every other call gets a cancelled or empty result.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }
    public interface IAppLinkResult : IResult { string Url { get; } }
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { string PostId { get; } }
    public interface IGraphResult : IResult { IList<object> ResultList { get; } }
    public interface IAppInviteResult : IResult { }

    class Result : IAppLinkResult, ILoginResult, IShareResult, IGraphResult, IAppInviteResult
    {
        public string Error => null;
        public bool Cancelled => true;
        public string RawResult => "";
        public string Url => "";
        public string PostId => null;
        public IList<object> ResultList => new List<object>();
    }

    public enum HttpMethod { GET }
    public enum ShareDialogMode { FEED }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken => null;
        public string UserId => null;
        public IEnumerable<string> Permissions => new string[0];
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => false;

        /// <summary>
        /// onInit runs at once and onHide and authResponse are ignored, unlike the SDK, which calls
        /// onInit only when its initialization finishes.
        /// </summary>
        public static void Init(InitDelegate onInit, HideUnityDelegate onHide, string authResponse)
        {
            IsInitialized = true;
            Debug.Log("facebook: init");
            onInit();
        }
        public static void ActivateApp() => Debug.Log("facebook: activate app");
        /// <summary>
        /// The callback runs before the call returns, unlike the SDK, which answers once its
        /// request or dialog finishes.
        /// </summary>
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) => callback(new Result());
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => callback(new Result());
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) => callback(new Result());
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData) => callback(new Result());

        public static class Mobile
        {
            public static ShareDialogMode ShareDialogMode { get; set; }
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback) => callback(new Result());
        }
    }
}

namespace Facebook.Unity.Example
{
    public static class LogView
    {
        public static void AddLog(string log) => Debug.Log("facebook: " + log);
    }
}
