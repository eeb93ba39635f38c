// Stand-in for the Prime31 Etcetera plugin (EtceteraAndroid): prints what was asked instead of opening
// the Play Store page or the SMS and e-mail composers.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void openReviewPageInPlayStore(bool openInNewTask)
	{
		Debug.Log("EtceteraAndroid.openReviewPageInPlayStore");
	}

	public static void showSMSComposer(string body)
	{
		Debug.Log("EtceteraAndroid.showSMSComposer: " + body);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("EtceteraAndroid.showEmailComposer: to " + toAddress + ", subject " + subject + ", body " + text);
	}
}
