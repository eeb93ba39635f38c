/*
 * Posts to Facebook through the Prime31 plugin. Start initializes the session, and LogIn asks for
 * publish permission when the current session lacks it. SharePost posts either a saved puzzle
 * preview image or a message with a link. Every post reports back to completionHandler, which may
 * retry permission once after a bad-request error. Otherwise it uses PostMessage to show a success
 * or error prefab as a child of this object.
 */
using UnityEngine;
using Prime31;
using System.Collections;

public class FB_Manager : MonoBehaviour
{
    public GameObject help_error;
    public GameObject help_success;

    private string _userId;
    bool completed = false;
    /// <summary>
    /// Set after the first bad-request failure, so the next failure is shown to the player instead
    /// of starting another logout and permission prompt.
    /// </summary>
    bool twoTriesHack = false;

    public Sprite img_image;

    void completionHandler(string error, object result)
    {
        bool didGetPosted = false;

        // Example: a first error containing "400" logs out, re-inits, asks for publish permission,
        // sets twoTriesHack and returns with no message; the next error finds the flag true, shows
        // the error prefab and clears the flag. A first error without "400" or "bad request" also
        // returns silently and leaves the flag false.
        if (error != null)
        {
            //FIXES FB BUG REQUIRING USER TO LOG OUT -> PROMPTS PUBLISH PERMISSIONS
            if (twoTriesHack == false)
            {
                Debug.LogError(error);
                if (error.Contains("400") || error.Contains("bad request"))
                {
                    FacebookCombo.logout();
                    FacebookCombo.init();
                    RequestPublishPermission();
                    twoTriesHack = true;
                }

                return;
            }

            Debug.LogError(error);
            didGetPosted = false;
            twoTriesHack = false;
        } else
        {
            Prime31.Utils.logObject(result);
            // Success always clears the flag, so a later failure gets the retry again.
            didGetPosted = true;
            twoTriesHack = false;
        }
        StartCoroutine(PostMessage(didGetPosted));
    }

    IEnumerator PostMessage(bool didGetPosted)
    {
        // Waiting zero seconds still moves the prefab creation to a later frame instead of doing
        // it inside the plugin callback.
        yield return new WaitForSeconds(0);

        if (didGetPosted == true)
        {
            GameObject messagePosted = (GameObject)Instantiate(help_success);
            messagePosted.transform.SetParent(gameObject.transform, false);
            messagePosted.name = "FB Message - Success";
        }
        else
        {
            GameObject messagePosted = (GameObject)Instantiate(help_error);
            messagePosted.transform.SetParent(gameObject.transform, false);
            messagePosted.name = "FB Message - Error";
        }
    }

    void Start()
    {
        // Only logs graph results; posting outcomes arrive through the callbacks given in
        // SharePost.
        Prime31.FacebookManager.graphRequestCompletedEvent += (result) =>
        {
            Utils.logObject(result);
        };

        Facebook.instance.debugRequests = true;

        InitFacebook();
    }

    public void RequestReadPermission()
    {
        var permissions = new[] { "email", "user_friends" };
        FacebookCombo.loginWithReadPermissions(permissions);
    }

    public void RequestPublishPermission()
    {
        var permissions = new[] { "publish_actions" };
        FacebookCombo.loginWithPublishPermissions(permissions);
    }

    void InitFacebook()
    {
        FacebookCombo.init();
    }

    public void LogIn()
    {
        bool havePermissionsToPost = false;

        if (FacebookCombo.isSessionValid() == true)
        {
            var permissions = FacebookCombo.getSessionPermissions();

            // Any permission name containing publish_actions counts, and one match is enough.
            for (var i = 0; i < permissions.Count; i++)
            {
                string permission = (string)permissions[i];
                print(permission);

                //if session permission is found, indicate we're not required to ask for posting permissions
                if (permission.Contains("publish_actions"))
                {
                    havePermissionsToPost = true;
                }
            }
        }

        print("\npublishIsPossible: " + havePermissionsToPost);

        //because FB is persistent, it'll show publish_actions even if we haven't yet prompted for them
        //so... lets force a prompt for not yet enabled keys...
        if (havePermissionsToPost == false)
        {
            RequestPublishPermission();
        }
    }

    public void SharePost(string message, string link, bool postPreview)
    {
        if (postPreview == true)
        {
            // The preview must already exist as puzzlePreview.jpg under Screen Grabs in
            // persistentDataPath; link is not used on this branch.
            var path_ScreenGrabFolder = Application.persistentDataPath + "/Screen Grabs/" + "puzzlePreview.jpg";
            var fileContents = System.IO.File.ReadAllBytes(path_ScreenGrabFolder);
            Facebook.instance.postImage(fileContents, message, (error, result) =>
            {
                completionHandler(error, result);
            });
        } else
        {
            // The title, promo image and description are fixed here; only message and link come
            // from the caller.
            Facebook.instance.postMessageWithLinkAndLinkToImage(message, link, "Clue Word", "http://www.puzzlestudio.example/clueWord/cw_icon/promo.png", "Clue Word, a new addition to the Sunday puzzle genre. For lovers of crosswords, anagrams, word search and word games.\n\nClue Word is a blend of crosswords and anagrams. There are 8 clues for 8 words which can be solved using letters in a given bank.\n\nClue Word is fun, challenging and easy to learn. Give it a go!", (error, result) =>
            {
                completionHandler(error, result);
            });
        }
    }

    public bool isSessionValid()
    {
        // Starts from the plugin's session check, as LogIn does; the server check answers later.
        bool isLoggedIn = FacebookCombo.isSessionValid();
        Facebook.instance.checkSessionValidityOnServer((isValid) => {
            isLoggedIn = isValid;
        });

        return isLoggedIn;
    }

    void OnDestroy()
    {

    }
}
