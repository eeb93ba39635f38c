// Stand-in for the Prime31 Facebook plugin (Facebook, FacebookCombo, FacebookManager, P31Error, Utils):
// prints what was asked; a login never succeeds, so there is no session and a post fails.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
		public string message { get; private set; }

		public P31Error(string message) { this.message = message; }

		public override string ToString() { return message; }
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}

	public static class FacebookManager
	{
#pragma warning disable 67 // never raised: no session opens and no graph request is made
		public static event Action sessionOpenedEvent;
		public static event Action<object> graphRequestCompletedEvent;
#pragma warning restore 67
		public static event Action<P31Error> loginFailedEvent;

		internal static void RaiseLoginFailed(P31Error error) { loginFailedEvent?.Invoke(error); }
	}

	public static class FacebookCombo
	{
		public static void init()
		{
			Debug.Log("FacebookCombo.init");
		}

		public static void logout()
		{
			Debug.Log("FacebookCombo.logout");
		}

		public static bool isSessionValid()
		{
			return false;
		}

		public static List<object> getSessionPermissions()
		{
			return new List<object>();
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
			Login("loginWithReadPermissions", permissions);
		}

		public static void loginWithPublishPermissions(string[] permissions)
		{
			Login("loginWithPublishPermissions", permissions);
		}

		/// <summary>
		/// Unlike the plugin, which opens a login screen, both login calls here raise
		/// loginFailedEvent at once, inside the call.
		/// </summary>
		static void Login(string call, string[] permissions)
		{
			Debug.Log("FacebookCombo." + call + ": " + string.Join(", ", permissions));
			FacebookManager.RaiseLoginFailed(new P31Error("Facebook login is not available (stand-in)"));
		}
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		public bool debugRequests;

		const string noSession = "Facebook: no session (login is not available in the stand-in)";

		/// <summary>
		/// Both post methods here send nothing and call completionHandler at once with an error
		/// string and no result.
		/// </summary>
		public void postImage(byte[] image, string message, Action<string, object> completionHandler)
		{
			Debug.Log("Facebook.postImage: " + image.Length + " bytes, message " + message);
			completionHandler(noSession, null);
		}

		public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
		{
			Debug.Log("Facebook.postMessageWithLinkAndLinkToImage: message " + message + ", link " + link + ", name " + linkName + ", image " + linkToImage + ", caption " + caption);
			completionHandler(noSession, null);
		}

		public void checkSessionValidityOnServer(Action<bool> completionHandler)
		{
			completionHandler(false);
		}
	}
}
