/*
 * Sets up the Facebook SDK on Android only and handles login, link sharing, friend listing and app
 * invites. Each request reports back through a callback. While the SDK hides the game, OnHideUnity
 * sets Time.timeScale to 0, and restores it to 1 afterwards.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.UI;

public class FacebookController : MonoBehaviour
{
	private static FacebookDelegate<IGraphResult> av;

	private string AndroidAppLink = "https://play.google.com/store/apps/details?id=com.example.bubbleshooter";

	private void Awake()
	{
		// On other platforms the SDK is not initialized at all. Once already initialized, only
		// ActivateApp is called.
		if (Application.platform == RuntimePlatform.Android) {
			if (!FB.IsInitialized) {
				FB.Init (new InitDelegate (InitCallback), new HideUnityDelegate (OnHideUnity), null);
				FB.GetAppLink (new FacebookDelegate<IAppLinkResult>(DeepLinkCallback));
			} else {
				FB.ActivateApp ();
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void DeepLinkCallback(IAppLinkResult result)
	{
		if (!string.IsNullOrEmpty (result.Url)) {
			// Checks whether the deep-link query contains request_ids.
			int index = new Uri (result.Url).Query.IndexOf ("request_ids");
			if (index != -1) {
			}
		}
	}

	private void InitCallback()
	{
		// ActivateApp runs only after Init has succeeded, otherwise a failure is logged.
		if (FB.IsInitialized) {
			FB.ActivateApp ();
		} else {
            Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown) {
			Time.timeScale = 0f;
		} else {
			Time.timeScale = 1f;
		}
	}

	private void LoginFacebook()
	{
        // Asks for public_profile, email and user_friends; the result reaches AuthCallback.
        List<string> permissions= new List<string>();
		permissions.Add ("public_profile");
        permissions.Add ("email");
        permissions.Add ("user_friends");
        FB.LogInWithReadPermissions (permissions, new FacebookDelegate<ILoginResult>(AuthCallback));
	}

	private void AuthCallback(ILoginResult result)
	{
		if (FB.IsLoggedIn) {
            AccessToken currentAccessToken = AccessToken.CurrentAccessToken;
			Debug.Log (currentAccessToken.UserId);
			foreach (string permission in currentAccessToken.Permissions) {
				Debug.Log (permission);
			}
		} else {
			Debug.Log ("User cancelled login");
		}
	}

	private void ShareLink()
	{
        FB.ShareLink (new Uri (AndroidAppLink), string.Empty, string.Empty, null, ShareCallback);
	}

	private void ShareCallback(IShareResult result)
	{
		// A cancelled share and an error go to the same branch; a missing PostId still counts as
		// success.
		if (result.Cancelled || !string.IsNullOrEmpty (result.Error)) {
			Debug.Log ("ShareLink Error: " + result.Error);
		} else if (!string.IsNullOrEmpty (result.PostId)) {
			Debug.Log (result.PostId);
		} else {
			Debug.Log ("ShareLink success!");
		}
	}

	private void ShareImage()
	{
	}

	private void InviteFriend()
	{
        // Each entry of the Graph result list becomes a Text object under the scene object named
        // "Grid". The app invite is sent without waiting for this request.
        FB.API ("/me?fields=id,first_name,friends.limit(100).fields(first_name,id)", HttpMethod.GET, delegate(IGraphResult result)
        {
            foreach (object current in result.ResultList)
            {
                GameObject friend = new GameObject();
                friend.transform.parent = GameObject.Find("Grid").transform;
                friend.AddComponent<UnityEngine.UI.Text>().text = current.ToString();
            }
        }, null);
        FB.Mobile.ShareDialogMode = ShareDialogMode.FEED;
        
        FB.Mobile.AppInvite (new Uri ("https://fb.me/APP_LINK_ID"), null, HandleResult);
	}

	private void Callback(IGraphResult result)
	{
	}

	/// <summary>
	/// Logs the first case that applies: an error, a cancellation, or a non-empty raw result. Null
	/// results are ignored.
	/// </summary>
	protected void HandleResult(IResult result)
	{
		if (result == null) {
			return;
		}
		if (!string.IsNullOrEmpty (result.Error)) {
			LogView.AddLog (result.Error);
		} else if (result.Cancelled) {
			LogView.AddLog (result.RawResult);
		} else if (!string.IsNullOrEmpty (result.RawResult)) {
			LogView.AddLog (result.RawResult);
		}
	}
}
