/*
 * Offers extra levels in exchange for sharing. Button 0 opens a two-button dialog whose left
 * button opens the Android SMS composer with a fixed message followed by a share link. A separate
 * method builds a plain-text Android share intent from the same body and link.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ShareApp : MonoBehaviour 
{
	private bool attemptedSharing = false;
	public Sprite img_button_share;
	public Sprite img_button_cancel;

	private string bitLink_Obverio_CW 	= "http://short.example/cw-share";

	private string subject 				= "Get Clue Word!";
	private string body					= "Clue Word is AWESOME and I think you will love it!!\nGet it... ";
	
	public void buttonPressedAction(int buttonID)
	{
		switch(buttonID)
		{
			// share button
			case 0:
				DisplayDialogBox_ShareGame();
				break;
			
			default:
				break;
		}
	}

	public void DisplayDialogBox_ShareGame()
	{
		GameObject db = (GameObject)Instantiate(Resources.Load("Dialog Box"));
		// The dialog is parented four levels above this object, so the button must sit at that
		// depth; passing false keeps the prefab's local layout.
		db.transform.SetParent(this.gameObject.transform.parent.parent.parent.parent, false);
		db.name = "Dialog Box - Share Game";
		
		string title   = "Add More Levels";
		string msg 	   = "Share Clue Word with friends and obtain 30 additional levels for FREE!";
		string textBtn = "Share Game";

		db.GetComponent<DialogBoxScript>().InitDialogBox(title, msg, textBtn ,"Nope!");
		
		// Only the left button gets a listener here; it opens the SMS composer.
		db.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() =>
		{
			ShareWithOthers();
		});
		
		db.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_share);
		db.GetComponent<DialogBoxScript>().AddImageToButton(false, img_button_cancel);
	}
	
	public void ShareWithOthers()
	{
		EtceteraAndroid.showSMSComposer(body + bitLink_Obverio_CW);
	}
	
	/// <summary>
	/// Builds an ACTION_SEND text/plain intent with the subject and the body plus link, then starts
	/// it from Unity's current activity.
	/// </summary>
	void ShareApp_Android()
	{
		AndroidJavaClass intentClass 		= new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject	 	= new AndroidJavaObject("android.content.Intent");
		
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body + bitLink_Obverio_CW);
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
	}
	
	void ShareApp_iPhone()
	{
	}
}
