/*
 * Wires four share buttons so each plays its press animation and an optional click sound, then
 * closes the puzzle preview and sends a share text built from the current stage. The text comes
 * from GetShareMessage, which reads the LoadStageInfo object, and then gets the game link and the
 * hashtag suffix appended. Sharing goes either to the SMS composer or to an Android send intent
 * that carries a copy of the saved puzzle preview image. InitShareButtons shows the buttons, and
 * OnDestroy gives touch control back to the win screen once this object goes away.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareChooseMethodPuzzle : MonoBehaviour
{
    public Button b_facebook;
    public Button b_twitter;
    public Button b_sms;
    public Button b_others;
    public GameObject shareButtons;
    public AudioSource au_leftButton;

    public Animator anim_previewGenerator;

    string iOS_gameLink;
    string Android_gameLink;

    ShareFacebook shareFacebook;
    ShareTwitter shareTwitter;

    ShareTwitter_iOS shareTwitter_iOS;

    string fb_link;
    string fb_message;

    /// <summary>
    /// Default share body; InitShareButtons replaces it with victory text, and SetMessage replaces
    /// it with any text the caller passes.
    /// </summary>
    string title = "Clue Word";
    string body = "Clue Word is AWESOME and I think you'll love it. Get it!";

    string bitLink_iOS_free = "http://apple.co/1L1OkR7";
    //PAID
    string bitLink_iOS_paid = "http://apple.co/20AMEtj";

    string bitLink_Android = "http://goo.gl/WrPyPU";
    string bitLink_Obverio_CW = "http://bit.ly/1My9p9Y";
	/// <summary>
	/// Hashtag suffix appended after the link in every message built below.
	/// </summary>
	string body_end = "\n\n#clueword #obverio";

    /// <summary>
    /// Each unassigned reference is only logged; the listeners below expect all four buttons, and
    /// an Animator on each, to be present.
    /// </summary>
    void Awake()
    {
        if (b_facebook == null)
        {
            print("***** b_facebook NOT SET!");
        }

        if (b_twitter == null)
        {
            print("***** b_twitter NOT SET!");
        }

        if (b_sms == null)
        {
            print("***** b_sms NOT SET!");
        }

        if (b_others == null)
        {
            print("***** b_others NOT SET!");
        }

        if (shareButtons == null)
        {
            print("***** shareButtons NOT SET!");
        }

        if (anim_previewGenerator == null)
        {
            print("***** anim_previewGenerator NOT SET!");
        }

        // The first and fourth buttons both end in the Android share sheet; the first passes true
        // and the fourth passes false.
        b_facebook.onClick.AddListener(() =>
        {
            b_facebook.GetComponent<Animator>().SetTrigger("pressed");

            if (au_leftButton != null)
            {
                au_leftButton.Play();
            }

            HandleShare_other(true);
        });

        b_twitter.onClick.AddListener(() =>
        {
            b_twitter.GetComponent<Animator>().SetTrigger("pressed");

            if (au_leftButton != null)
            {
                au_leftButton.Play();
            }

            HandleShare_twitter();
        });

        b_sms.onClick.AddListener(() =>
        {
            b_sms.GetComponent<Animator>().SetTrigger("pressed");

            if (au_leftButton != null)
            {
                au_leftButton.Play();
            }

            HandleShare_sms();
        });

        b_others.onClick.AddListener(() =>
        {
            b_others.GetComponent<Animator>().SetTrigger("pressed");

            if (au_leftButton != null)
            {
                au_leftButton.Play();
            }

            HandleShare_other(false);
        });

        iOS_gameLink = bitLink_iOS_free;
        Android_gameLink = bitLink_Android;
    }

    /// <summary>
    /// Runs in Start so the lookup happens after every object in the scene has finished Awake.
    /// </summary>
    void Start()
    {
        GetSocialComponentHandlers();
    }

    void GetSocialComponentHandlers()
    {
        // GameObject.Find only returns active objects, so twitterHandler must be active when Start
        // runs.
        GameObject twitterObject = GameObject.Find("twitterHandler");
        if (twitterObject == null)
        {
            print("***** COULD NOT FIND twitterHandler");
            return;
        }

        shareTwitter = twitterObject.GetComponent<ShareTwitter>();
        if (shareTwitter == null)
        {
            print("***** COULD NOT FIND shareTwitter");
        }

        shareTwitter_iOS = new ShareTwitter_iOS();
    }

    /// <summary>
    /// Shows the share buttons; the body text changes only on a stage or group victory, and
    /// otherwise the previous body stays.
    /// </summary>
    public void InitShareButtons(bool isGroupVictory, bool isStageVictory)
    {
        shareButtons.SetActive(true);

        if (isStageVictory || isGroupVictory)
        {
            body = GetStageVictory(isGroupVictory, isStageVictory);
        }
    }

    public void SetMessage(string new_message)
    {
        body = new_message;
    }

    /// <summary>
    /// Builds the message, a blank line, the link and the hashtag suffix, and hands them with the
    /// link to ShareFacebook, asking it to post the preview.
    /// </summary>
    void HandleShare_facebook()
    {
        ExitPreview();

        fb_link = bitLink_Obverio_CW;

        fb_message = GetShareMessage();

        fb_message = fb_message + "\n\n" + bitLink_Obverio_CW;

        fb_message += body_end;

        shareFacebook.InitiateFacebook(fb_message, fb_link, true);
    }

    /// <summary>
    /// Builds the dash-joined text, then passes control to the general share path, which builds the
    /// same text again and opens the Android share sheet.
    /// </summary>
    void HandleShare_twitter()
    {
        fb_message = GetShareMessage();

        fb_message = fb_message + " — " + bitLink_Obverio_CW;

        fb_message += body_end;

        string myPhoto = "/Screen Grabs/puzzlePreview.jpg";

        HandleShare_other(false);
    }

    /// <summary>
    /// Opens the SMS composer prefilled with the share text, link and hashtags; no image is
    /// attached on this path.
    /// </summary>
    void HandleShare_sms()
    {
        ExitPreview();

        fb_message = GetShareMessage();

        fb_message = fb_message + " — " + bitLink_Obverio_CW;

        fb_message += body_end;

        string myPhoto = "/Screen Grabs/puzzlePreview.jpg";

        EtceteraAndroid.showSMSComposer(fb_message);
    }

    /// <summary>
    /// Closes the preview first, then hands off to Misc_Android; the isFromFacebook flag does not
    /// change what is sent.
    /// </summary>
    void HandleShare_other(bool isFromFacebook)
    {
        ExitPreview();

        fb_message = GetShareMessage();

        fb_message = fb_message + " — " + bitLink_Obverio_CW;

        fb_message += body_end;

        string myPhoto = "/Screen Grabs/puzzlePreview.jpg";

        Misc_Android(fb_message);
    }

    /// <summary>
    /// Rebuilds the share text from GetShareMessage and uses it in place of the message argument,
    /// so every caller sends the same text.
    /// </summary>
    void Misc_Android(string message)
    {
        fb_message = GetShareMessage();

        fb_message = fb_message + " — " + bitLink_Obverio_CW;

        fb_message += body_end;

        message = fb_message;
        
        string imageFilename = "/Screen Grabs/puzzlePreview.jpg";
        imageFilename = Application.persistentDataPath + imageFilename;

        Texture2D texture = new Texture2D(1080, 1080, TextureFormat.RGB24, true);
        texture.Apply();
        Destroy(texture);

        string fullFilename = Application.persistentDataPath + "/Screen Grabs/puzzlePreview.jpg";
        // Reads the preview image saved earlier under the persistent data path; ReadAllBytes
        // throws if that file has not been written yet.
        byte[] bytes = System.IO.File.ReadAllBytes(fullFilename);

        // The copy is named from the local time down to the second, so two shares within the same
        // second overwrite one file.
        string shareFilename = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".jpg");
        Debug.Log(shareFilename);
        System.IO.File.WriteAllBytes(shareFilename, bytes);

        //*** ANDROIS NATIVE
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Builds an ACTION_SEND intent carrying the copied image as EXTRA_STREAM, plus the text
        // and a fixed subject, then starts it from Unity's current activity so Android offers the
        // apps that accept it.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + shareFilename);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "My Clue Word Puzzle");

        intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject);
    }

    /// <summary>
    /// Starts the preview's exit animation and destroys its object one second later so the
    /// animation can play out first.
    /// </summary>
    void ExitPreview()
    {
        anim_previewGenerator.SetTrigger("exit");
        Destroy(anim_previewGenerator.gameObject, 1.0f);
    }

    /// <summary>
    /// Once this object is destroyed, looks up the current scene and, on the win scenes, gives
    /// touch back to the win screen.
    /// Returns silently when LoadStageInfo or its StageInfo is missing.
    /// </summary>
    void OnDestroy()
    {
        GameObject go = GameObject.Find("LoadStageInfo");
        StageInfo stageInfo = null;

        if (go == null)
        {
            return;
        }
        else
        {
            stageInfo = go.GetComponent<StageInfo>();
            if(stageInfo == null)
            {
                return;
            }
            else
            {
                int currScene = stageInfo.GetCurrentScene();
                if (currScene == (int)StageInfo.SCENE_ID.SCREEN_GAME || currScene == (int)StageInfo.SCENE_ID.SCREEN_GROUP_WIN) //*** this is for re-enabling the control of the 'win' scene
                {
                    GameObject winScreen = GameObject.FindGameObjectWithTag("WinScreen");

                    if (winScreen != null)
                    {
                        // Scene 2 uses WinMessageScript and scene 6 uses WinGroupCelebrations for
                        // the touch switch.
                        if (currScene == (int)StageInfo.SCENE_ID.SCREEN_GAME)
                        {
                            WinMessageScript winScript = winScreen.GetComponent<WinMessageScript>();
                            winScript.SetEnableTouch(true);
                        }
                        else
                        {
                            WinGroupCelebrations winGroupScript = winScreen.GetComponent<WinGroupCelebrations>();
                            winGroupScript.SetEnableTouch(true);
                        }
                    }
                }
            }
        }
    }

    string GetStageVictory(bool groupVictory, bool stageVictory)
    {
        GameObject goStageInfo = GameObject.Find("LoadStageInfo");
        StageInfo stageInfo = null;

        if (goStageInfo == null)
        {
            print("***** COULD NOT GET LoadStageInfo GAME OBJECT!");
        }
        else
        {
            stageInfo = goStageInfo.GetComponent<StageInfo>();
        }

        if (stageInfo == null)
        {
            print("***** COULD NOT GET STAGE INFO SCRIPT!");
            return string.Empty;
        }

        string groupName = string.Empty;
        string stageNumber = string.Empty;
        string message = string.Empty;

        groupName = stageInfo.getCurrentGroupName();
        stageNumber = (stageInfo.getCurrentStageNumber() + 1).ToString();

        if (groupVictory)
        {
            message = "I just completed " + groupName + " in Clue Word!! Try it for yourself... ";
        }
        else
        {
            message = "I just beat " + groupName + ", Stage " + stageNumber + " in Clue Word!! Try it for yourself... ";
            if (stageInfo.isPuzzleDay())
            {
                message = "I just beat the " + groupName + " in Clue Word!! Try it for yourself... ";
            }
        }

        return message;
    }

    /// <summary>
    /// Falls back to a fixed line when LoadStageInfo or its StageInfo is missing. On scenes 2 and 6
    /// it always returns the stage-victory wording, even after a group win; elsewhere the text
    /// comes from EditorVariables.
    /// </summary>
    string GetShareMessage()
    {
        GameObject goStageInfo = GameObject.Find("LoadStageInfo");
        StageInfo stageInfo = null;

        if (goStageInfo == null)
        {
            return "Get Clue Word by Obverio!";
        }
        else
        {
            stageInfo = goStageInfo.GetComponent<StageInfo>();
        }

        if(stageInfo == null)
        {
            return "Get Clue Word by Obverio!";
        }

        int currScene = stageInfo.GetCurrentScene();

        if (currScene == (int)StageInfo.SCENE_ID.SCREEN_GAME || currScene == (int)StageInfo.SCENE_ID.SCREEN_GROUP_WIN)
        {
            return GetStageVictory(false, true);
        }

        return EditorVariables.GetShareMessage();
    }
}
