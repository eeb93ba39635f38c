/*
 * Handles the small menu and win-screen buttons: rating the game in the store, opening the game's
 * social page, or opening a share dialog. buttonPressed waits an eighth of a second, then
 * dispatches on miniButtonID. The share dialog is spawned from Resources and parented to a canvas
 * chosen by the current scene. On win scenes it blocks touch on the win screen until its right
 * button is pressed. Its left button either builds a puzzle preview, for stage victories outside
 * user groups, or switches the dialog to the share-method icons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Prime31;

public class ShareGame : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector; either flag swaps the dialog text to the victory wording and is passed
    /// on to the share-method buttons.
    /// </summary>
    public bool stageVictory;
    public bool groupVictory;

    /// <summary>
    /// 0 rates the game, 1 and 3 open the share dialog, and 2 opens the social page; -1 and any
    /// other value do nothing.
    /// </summary>
    public int miniButtonID = -1;

    public GameObject gameObject_previewGenerator;

    /// <summary>
    /// Set by OnApplicationPause; OpenFacebookPage reads it to tell whether the app URI took the
    /// player out of the game.
    /// </summary>
    bool leftApp;

    string body_dialog_spreadGame = "Spread the word. Let your friends know about Clue Word!";
    string body_dialog_spreadVictory = "Let the world know about your VICTORY!";

    string bitLink_iOS_free = "http://apple.co/1L1OkR7";
    //PAID
    string bitLink_iOS_paid = "http://apple.co/20AMEtj";

    /// <summary>
    /// Chooses the victory wording when either flag is set and opens the dialog with an empty
    /// header, which the dialog coroutine replaces with a fixed title.
    /// </summary>
    public void ShareWithOthers()
    {
        string body = body_dialog_spreadGame;
        if(stageVictory || groupVictory)
        {
            body = body_dialog_spreadVictory;
        }

        StartCoroutine(Handle_ShareGameDialogBox(string.Empty, body));
    }

    /// <summary>
    /// Instantiates the preview generator under the win-preview canvas with empty puzzle names; it
    /// does nothing if no prefab is assigned or if that canvas is not active in the scene.
    /// </summary>
    void CreatePuzzlePreview()
    {
        if(gameObject_previewGenerator != null)
        {
            GameObject canvasPreview = GameObject.Find("Canvas - Win Preview");
            if(canvasPreview == null)
            {
                print("***** canvasPreview NOT FOUND");
                return;
            }

            GameObject generateInstance = Instantiate(gameObject_previewGenerator);
            generateInstance.name = "Preview Generator";

            PreviewGenerate genScript = generateInstance.GetComponent<PreviewGenerate>();
            genScript.SetPuzzleName(string.Empty,string.Empty);

            generateInstance.transform.SetParent(canvasPreview.transform, false);
        }
        else
        {
            return;
        }
    }

    public void ShareWithFacebook()
    {
        //*PAGE LINK
        string obverioLink = "https://www.facebook.com/pages/Clue-Word/564930193542760?ref=aymt_homepage_panel";

        StartCoroutine(OpenFacebookPage());
    }

    public void RateGame()
    {
        EtceteraAndroid.openReviewPageInPlayStore(false);
    }

    public void Handle_MiniButton()
    {
        switch (miniButtonID)
        {
            case 0:
                RateGame();
                break;
            case 1:
                ShareWithOthers();
                break;
            case 2:
                ShareWithFacebook();
                break;
            case 3:
                ShareWithOthers();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Clears the flag and tries the app URI first. If the app was paused within one second, the
    /// flag is cleared; otherwise the browser page opens as a fallback.
    /// </summary>
    IEnumerator OpenFacebookPage()
    {
        leftApp = false;
        Application.OpenURL("fb://page/564930193542760");

        yield return new WaitForSeconds(1f);

        if (leftApp)
        {
            leftApp = false;
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/pages/Clue-Word/564930193542760");
        }
    }

    void OnApplicationPause()
    {
        leftApp = true;
    }

    public void buttonPressed()
    {
        StartCoroutine(Handle_ShareGame());
    }

    IEnumerator Handle_ShareGame()
    {
        yield return new WaitForSeconds(0.125f);
        Handle_MiniButton();
    }

    /// <summary>
    /// Stops early when LoadStageInfo or its StageInfo is missing.
    /// </summary>
    IEnumerator Handle_ShareGameDialogBox(string header, string message)
    {
        GameObject stageInfo = GameObject.Find("LoadStageInfo");
        StageInfo stageInfoScript = null;
        if(stageInfo == null)
        {
            yield break;
        }

        stageInfoScript = stageInfo.GetComponent<StageInfo>();
        if(stageInfoScript == null)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.125f);
        //*** spawn dialog box

        GameObject dialogBox_new = (GameObject)Instantiate(Resources.Load("Dialog Box Share"));
        GameObject go_parent = null;

        int currentScene = stageInfoScript.GetCurrentScene();
        // Parent chosen per scene; for any other scene the dialog stays at the root of the
        // hierarchy.
        switch (currentScene)
        {
            case (int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU:
                go_parent = GameObject.Find("Panel_Main Menu");
                break;
            case (int)StageInfo.SCENE_ID.SCREEN_GAME:
                go_parent = GameObject.Find("Canvas - letters");
                break;
            case (int)StageInfo.SCENE_ID.SCREEN_GROUP_WIN:
                go_parent = GameObject.Find("Canvas - background");
                break;
            case (int)StageInfo.SCENE_ID.SCREEN_OPTIONS:
                go_parent = GameObject.Find("Canvas");
                break;
            default:
                break;
        }

        if (currentScene == (int)StageInfo.SCENE_ID.SCREEN_GAME || currentScene == (int)StageInfo.SCENE_ID.SCREEN_GROUP_WIN) //*** this is for disabling the control of the 'win' scene
        {
            GameObject winScreen = GameObject.FindGameObjectWithTag("WinScreen");
            if (winScreen != null)
            {
                if (currentScene == (int)StageInfo.SCENE_ID.SCREEN_GAME)
                {
                    WinMessageScript winScript = winScreen.GetComponent<WinMessageScript>();
                    winScript.SetEnableTouch(false);

                    dialogBox_new.GetComponent<DialogBoxScriptShare>().button_l.onClick.AddListener(() =>
                    {
                        return;
                    });

                    // Only the right button gives touch back to the win screen.
                    dialogBox_new.GetComponent<DialogBoxScriptShare>().button_r.onClick.AddListener(() =>
                    {
                        winScript.SetEnableTouch(true);
                        return;
                    });
                }
                else
                {
                    WinGroupCelebrations winGroupScript = winScreen.GetComponent<WinGroupCelebrations>();
                    winGroupScript.SetEnableTouch(false);

                    dialogBox_new.GetComponent<DialogBoxScriptShare>().button_l.onClick.AddListener(() =>
                    {
                        return;
                    });

                    dialogBox_new.GetComponent<DialogBoxScriptShare>().button_r.onClick.AddListener(() =>
                    {
                        winGroupScript.SetEnableTouch(true);
                        return;
                    });
                }
            }
        }

        if (go_parent != null)
        {
            dialogBox_new.transform.SetParent(go_parent.transform,false);
        }

        //*** set properties
        dialogBox_new.name = "Dialog Box - Share";

        header = "Share the Love";
        dialogBox_new.GetComponent<DialogBoxScriptShare>().InitDialogBox(header, message, "Share", "Not yet");

        //*** if not victory OR user made puzzle
        bool isUser = false;
        if (stageInfoScript.isUserGroup())
        {
            isUser = true;
        }
        // Stage victories outside user-made groups go to the preview: the left button builds it,
        // animates the dialog out and keeps win-screen touch off.
        if (stageVictory && !isUser)
        {
            dialogBox_new.GetComponent<DialogBoxScriptShare>().button_l.onClick.AddListener(() =>
            {
                CreatePuzzlePreview();
                StartCoroutine(dialogBox_new.GetComponent<DialogBoxScriptShare>().AnimateExit(true));

                GameObject winScreen = GameObject.FindGameObjectWithTag("WinScreen");
                if (winScreen != null)
                {
                    WinMessageScript winScript = winScreen.GetComponent<WinMessageScript>();
                    winScript.SetEnableTouch(false);
                }
            });
        }
        else
        {
            // Otherwise, the left button turns the same dialog into the share-method picker.
            dialogBox_new.GetComponent<DialogBoxScriptShare>().button_l.onClick.AddListener(() =>
            {
                //*** SET MESSAGE TO SHARE METHOD
                string title2 = "Share Method";
                string message2 = "Select a method to share...";

                dialogBox_new.GetComponent<DialogBoxScriptShare>().SetDialogBoxMessage(title2, message2);
                DisplayShareIcons();
            });
        }
    }

    /// <summary>
    /// Finds the dialog by the name set above, so this works only while that dialog exists; it
    /// passes the victory flags to ShareChooseMethod.
    /// </summary>
    void DisplayShareIcons()
    {
        GameObject go = GameObject.Find("Dialog Box - Share");

        ShareChooseMethod scm;

        if (go != null)
        {
            scm = go.GetComponent<ShareChooseMethod>();
        }
        else
        {
            print("***** GameObject shareDialogBox not found!");
            return;
        }

        if (scm == null)
        {
            print("***** ShareChooseMethod not found!");
            return;
        }

        scm.InitShareButtons(groupVictory, stageVictory);
    }
}
