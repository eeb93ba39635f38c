/*
 * Drives a share dialog with four buttons. Each button plays its pressed animation and tap sound,
 * closes the dialog, and sends a message made of body, the share link and hashtags. The SMS button
 * sends it to the SMS composer; the others send it through a generic Android share intent that
 * attaches a promo image. The promo image is written once to persistent storage in Awake and
 * copied to a timestamped file on each intent share. InitShareButtons can swap in a victory
 * message built from StageInfo, and OnDestroy restores touch on the win screen in game scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Analytics;

public class ShareChooseMethod : MonoBehaviour 
{
	public Button 		b_facebook;
	public Button 		b_twitter;
	public Button 		b_sms;
	public Button 		b_others;
	public GameObject 	shareButtons;
	public GameObject 	dialogButtons;
	public AudioSource 	au_leftButton;
	public Sprite		img_promo;

	// iOS and Android game links
	string iOS_gameLink;
	string Android_gameLink;

	// facebook/twitter handler component
	private ShareFacebook shareFacebook;
	private ShareTwitter shareTwitter;
	private ShareTwitter_iOS shareTwitter_iOS;

	// message for the message box
	private string 	fb_link;
	private string 	fb_message;
	private string 	title 				= "Clue Word";
	/// <summary>
	/// Default message, replaced by SetMessage or by InitShareButtons; each share handler appends
	/// the link and body_end to it.
	/// </summary>
	private string 	body				= "Clue Word is AWESOME and I think you'll love it. Get it! — ";
	private string 	bitLink_iOS_free 	= "http://short.example/cw-ios-free";
	private string 	bitLink_iOS_paid 	= "http://short.example/cw-ios-paid";
	private string 	bitLink_Android 	= "http://short.example/cw-android";
	private string 	bitLink_Obverio_CW 	= "http://short.example/cw-share";
	private string 	body_end 			= "\n\n#clueword #obverio";
	private string 	promoImageName 		= "cw_promo.jpg";

	void Awake ()
	{
		if(!b_facebook)
		{
			print("***** b_facebook NOT SET!");
		}
		
		if(!b_twitter)
		{
			print("***** b_twitter NOT SET!");
		}

		if(!b_sms)
		{
			print("***** b_sms NOT SET!");
		}

		if(!b_others)
		{
			print("***** b_others NOT SET!");
		}
		
		if(!dialogButtons)
		{
			print("***** dialogButtons NOT SET!");
		}

		if(!shareButtons)
		{
			print("***** shareButtons NOT SET!");
		}

		// The share buttons start hidden until InitShareButtons shows them and hides the dialog
		// buttons.
		if(shareButtons)
		{
			shareButtons.SetActive(false);
		}

		// delegates
		b_facebook.onClick.AddListener(() =>
		                               {
			b_facebook.GetComponent<Animator>().SetTrigger("pressed");
			if(au_leftButton)
			{
				au_leftButton.Play();
			}
			HandleShare_other(true);
		                               });
		
		b_twitter.onClick.AddListener(() =>
		                              {
			b_twitter.GetComponent<Animator>().SetTrigger("pressed");
			if(au_leftButton)
			{
				au_leftButton.Play();
			}
			HandleShare_twitter();
		                              });

		b_sms.onClick.AddListener(() =>
		                          {
			b_sms.GetComponent<Animator>().SetTrigger("pressed");
			if(au_leftButton)
			{
				au_leftButton.Play();
			}
			HandleShare_sms();
		                          });

		b_others.onClick.AddListener(() =>
		                             {
			b_others.GetComponent<Animator>().SetTrigger("pressed");
			if(au_leftButton)
			{
				au_leftButton.Play();
			}
			HandleShare_other(false);
		                             });

		// initialize "iOS gameLink" to the free level
		iOS_gameLink = this.bitLink_iOS_free;
		
		// Android link is completely free
		Android_gameLink = this.bitLink_Android;

		// check to see of promp is in the directory, if not copy it there
		TransferPromoImageToDirectory();
	}

	void Start ()
	{	
		GetSocialComponentHandlers();
	}

	/// <summary>
	/// Looks up ShareTwitter on the "twitterHandler" object; if that object is missing, the method
	/// returns before the iOS handler is created.
	/// </summary>
	void GetSocialComponentHandlers()
	{
		// get twitter, iOS_twitter handler component
		GameObject twitterHandler = GameObject.Find("twitterHandler");
		
		if(twitterHandler == null)
		{
			print("***** COULD NOT FIND twitterHandler");
			return;
		}
		
		shareTwitter  = twitterHandler.GetComponent<ShareTwitter>();
		
		if(shareTwitter == null)
		{
			print("***** COULD NOT FIND shareTwitter");
		}
		
		shareTwitter_iOS = new ShareTwitter_iOS();
	}

	/// <summary>
	/// Swaps the dialog buttons for the share buttons. When either victory flag is set, body
	/// becomes the victory text, which is empty if StageInfo cannot be found.
	/// </summary>
	public void InitShareButtons(bool isGroupVictory, bool isStageVictory)
	{	
		shareButtons.SetActive(true);
		dialogButtons.SetActive(false);

		// stage/daily puzzle victory
		if(isStageVictory || isGroupVictory)
		{
			body = GetStageVictory(isGroupVictory, isStageVictory);
		}
	}
	
	/// <summary>
	/// Closes the dialog and composes body, both store links and the hashtags for
	/// shareFacebook.InitiateFacebook.
	/// </summary>
	void HandleShare_facebook()
	{
		// close the this screen
		StartCoroutine(this.gameObject.GetComponent<DialogBoxScriptShare>().AnimateExit(true));

		// share the clue word bitly
		this.fb_link = bitLink_Obverio_CW;
		
		// append iOS and link to the message
		this.fb_message = body;
		this.fb_message += "\n\niOS: " + iOS_gameLink + "\nAndroid: " + Android_gameLink;
		this.fb_message += body_end;
		
		// launch facebook intent
		shareFacebook.InitiateFacebook(this.fb_message, this.fb_link, false);
	}

	void HandleShare_twitter()
	{
		// share the clue word bitly
		this.fb_message = body + "  " + bitLink_Obverio_CW + body_end;

		HandleShare_other(false);
	}

	/// <summary>
	/// Closes the dialog with AnimateExit and opens the Android SMS composer with body, two spaces,
	/// the share link and the hashtags.
	/// </summary>
	void HandleShare_sms()
	{
		// close the this screen
		StartCoroutine(this.gameObject.GetComponent<DialogBoxScriptShare>().AnimateExit(true));
		
		// share the clue word bitly
		this.fb_message = body + "  " + bitLink_Obverio_CW + body_end;
				
		// share link
		EtceteraAndroid.showSMSComposer(this.fb_message);
	}
	
	/// <summary>
	/// Builds the same message as the SMS path and sends it through the Android share intent
	/// together with the promo image.
	/// </summary>
	void HandleShare_other(bool isFromFacebook)
	{
		// close the this screen
		StartCoroutine(this.gameObject.GetComponent<DialogBoxScriptShare>().AnimateExit(true));
		
		// share the clue word bitly
		this.fb_message = body + "  " + bitLink_Obverio_CW + body_end;

		Misc_Android(this.fb_message);
	}

	void Misc_Android(string message)
	{
		// 1. create blank texture
		Texture2D newTexture = new Texture2D(1080, 1080, TextureFormat.RGB24, true);
		newTexture.Apply();
		Destroy(newTexture);

		// 2. retrieve promo image bytes
		string path = Application.persistentDataPath + "/" + "Promo Image" + "/" + "cw_promo.jpg";
		byte[] bytes = File.ReadAllBytes(path);

		// 3. save under a timestamped name
		string timestampName = System.IO.Path.Combine(Application.persistentDataPath, 
		                                              System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".jpg");
		Debug.Log(timestampName);
		File.WriteAllBytes(timestampName, bytes);

		// get android intent to issue sharing
		AndroidJavaClass intentClass 		= new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject	 	= new AndroidJavaObject("android.content.Intent");

		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + timestampName);

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "My Clue Word Puzzle");

		intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
	}
	
	// method to set the facebook message
	public void SetMessage (string new_message)
	{
		body = new_message;
	}

	// when the object gets destroyed in the stageplay/dailyplay scenes, re-enable touch on the win screen
	void OnDestroy()
	{
		GameObject gameObject_load = GameObject.Find("LoadStageInfo");
		StageInfo stageInfo_script = null;

		if(gameObject_load == null)
		{
			return;
		}

		stageInfo_script = gameObject_load.GetComponent<StageInfo>();

		if(stageInfo_script == null)
		{
			return;
		}
		
		int currentScene_int = stageInfo_script.GetCurrentScene();

		// only in the stageplay/dailyplay scenes
		if(currentScene_int == (int)StageInfo.SCENE_ID.SCREEN_GAME || currentScene_int == (int)StageInfo.SCENE_ID.SCREEN_GROUP_WIN)
		{
			GameObject gameObject_winScreen = GameObject.FindGameObjectWithTag("WinScreen");

			if(gameObject_winScreen != null)
			{
				// stage play
				if(currentScene_int == (int)StageInfo.SCENE_ID.SCREEN_GAME)
				{
					GameObject previewGenerator = GameObject.Find("Preview Generator");
					WinMessageScript winMsgScript = gameObject_winScreen.GetComponent<WinMessageScript>();

					if(previewGenerator != null)
					{
						winMsgScript.SetEnableTouch(false);
					}
					else
					{
						winMsgScript.SetEnableTouch(true);
					}
				}
				// stage group complete
				else
				{
					WinGroupCelebrations winMsgScript = gameObject_winScreen.GetComponent<WinGroupCelebrations>();
					winMsgScript.SetEnableTouch(true);
				}
			}
		}
	}

	/// <summary>
	/// Builds victory text from StageInfo's group name and one-based stage number, so zero-based
	/// stage 2 reads "Stage 3". A group victory uses "completed &lt;group&gt;", and a daily puzzle
	/// drops the stage number. Returns empty when StageInfo is missing.
	/// </summary>
	string GetStageVictory(bool groupVictory, bool stageVictory)
	{
		GameObject loader = GameObject.Find("LoadStageInfo");
		StageInfo stageInfo = null;

		if(loader == null)
		{
			print("***** COULD NOT GET LoadStageInfo GAME OBJECT!");
		}
		else
		{
			stageInfo = loader.GetComponent<StageInfo>();
		}

		if(stageInfo == null)
		{
			print("***** COULD NOT GET STAGE INFO SCRIPT!");
			return string.Empty;
		}
		
		string groupName = stageInfo.getCurrentGroupName();
		string stageNumber = (stageInfo.getCurrentStageNumber() + 1).ToString();
		string message = string.Empty;
		
		if(groupVictory == true)
		{
			message = "I just completed " + groupName + " in Clue Word!! Try it for yourself... ";
		}
		else
		{
			message = "I just beat " + groupName + ", Stage " + stageNumber + " in Clue Word!! Try it for yourself... ";

			// daily puzzle
			if(stageInfo.isPuzzleDay() == true)
			{
				message = "I just beat the " + groupName + " in Clue Word!! Try it for yourself... ";
			}
		}
		
		return message;
	}
	
	/// <summary>
	/// Encodes the promo sprite's texture as JPEG into a "Promo Image" folder under persistent
	/// storage, creating the folder if needed. This is skipped when the file already exists, so a
	/// changed sprite is not rewritten. EncodeToJPG needs a readable texture.
	/// </summary>
	void TransferPromoImageToDirectory()
	{	
		// get Platform-agnostic Path
		string dataPath = Application.persistentDataPath + "/" + "Promo Image"; 
		string savePath = dataPath + "/" + promoImageName;

		// if image already exists in there, then don't bother
		if(File.Exists(savePath))
		{
			return;
		}
		
		// make the directory
		if(!Directory.Exists(dataPath))
		{
			Directory.CreateDirectory(dataPath);
		}

		// save the image as a jpg
		byte[] bytes = img_promo.texture.EncodeToJPG();
		File.WriteAllBytes (savePath, bytes);
	}
}
