using UnityEngine;
using System.Runtime.InteropServices;

public class ShareGame_NativeCall : MonoBehaviour 
{
	[DllImport ("__Internal")]
	private static extern void UIActivityVC(string text, bool usePromoImage, bool isForFacebook);

	[DllImport ("__Internal")]
	private static extern void ShareGame_SMS(string text, bool usePromoImage);

	[DllImport ("__Internal")]
	private static extern void SendFeedback_Mail(string to, string subject, string body, bool usePromoImage);

    public static void ShowUIActivityVC(string text, bool usePromoImage, bool isForFacebook)
	{
		#if (UNITY_IOS && !UNITY_EDITOR) 
			UIActivityVC(text, usePromoImage, isForFacebook);
		#endif
	}

    public static void ShowShareGame_SMS(string text, bool usePromoImage)
    {
#if (UNITY_IOS && !UNITY_EDITOR)
		ShareGame_SMS(text, usePromoImage);
#endif
    }

    public static void ShowSendFeedback_Mail(string to, string subject, string body, bool usePromoImage)
    {
#if (UNITY_IOS && !UNITY_EDITOR)
		SendFeedback_Mail(to, subject, body, usePromoImage);
#endif
    }
}
