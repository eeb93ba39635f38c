// Stand-in for the Prime31 Twitter plugin (TwitterAndroid, TwitterCombo, TwitterManager): init succeeds,
// nobody is ever logged in, and the login dialog only prints.
using System;
using UnityEngine;

namespace Prime31
{
	public static class TwitterManager
	{
		public static event Action twitterInitializedEvent;

		internal static void RaiseTwitterInitialized() { twitterInitializedEvent?.Invoke(); }
	}

	public static class TwitterCombo
	{
		public static void init(string consumerKey, string consumerSecret)
		{
			Debug.Log("TwitterCombo.init");
			TwitterManager.RaiseTwitterInitialized();
		}

		/// <summary>
		/// Always false here, and showLoginDialog below only prints, so nobody logs in; the plugin
		/// opens a real login dialog.
		/// </summary>
		public static bool isLoggedIn()
		{
			return false;
		}

		public static void showLoginDialog()
		{
			Debug.Log("TwitterCombo.showLoginDialog: login is not available (stand-in)");
		}
	}

	public static class TwitterAndroid
	{
		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
		{
			Debug.Log("TwitterAndroid.init: callback " + callbackUrlScheme);
			TwitterManager.RaiseTwitterInitialized();
		}

		public static bool isLoggedIn()
		{
			return false;
		}

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			Debug.Log("TwitterAndroid.showLoginDialog: login is not available (stand-in)");
		}
	}
}
