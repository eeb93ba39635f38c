using UnityEngine;
using System.Collections;
using UnityEngine.Events;
#if UNITY_ANDROID
using UnityEngine.Analytics;
#endif
/*
* 	Buttons used within the Editor Select Scene (New / Delete / Done)
*/
public class EditNewButton : MonoBehaviour
{
    #region Enumerations
    enum EDIT_SELECT_BUTTONS
    {
        BUTTON_NEW,
        BUTTON_DELETE,
        BUTTON_DONE
    }
    #endregion

    public GameObject gameObject_screenFade;        // assign the screen fader to this

    private FadeBehavior fade;                      // "IrisFade" game object

    bool deleteButton = false;

    float delay = 0.15f;

    public EditSelectController editSelectControllerScript;

    #region Monobehaviour Methods
    void Awake()
    {
        if(gameObject_screenFade == null)
        {
            print("****** COULD NOT FIND gameObject_screenFade FOR EDITOR!");
            return;
        }

        if(editSelectControllerScript == null)
        {
            print("****** COULD NOT FIND editSelectControllerScript FOR EDITOR!");
            return;
        }
    }
    #endregion

    #region Methods
    void InitFade()
    {
        // initialize iris fade
        GameObject obj = (GameObject)Instantiate(gameObject_screenFade);

        fade = obj.GetComponent(typeof(FadeBehavior)) as FadeBehavior;
        
        // false - fade in, true - fade out
        fade.Fade(true);
    }
    #endregion

    #region Button Logic
    public void ResetDeleteButton()
    {
        deleteButton = false;
    }

    public void buttonPressedAction(int buttonId)
    {
        switch(buttonId)
        {
        case (int)EDIT_SELECT_BUTTONS.BUTTON_NEW:
            HandleButton_New();
            break;
        case (int)EDIT_SELECT_BUTTONS.BUTTON_DELETE:
            HandleButton_Delete();
            break;
        case (int)EDIT_SELECT_BUTTONS.BUTTON_DONE:
            break;
        }
    }

    // ------------ Button Logic! Yeahhhh!
    void HandleButton_New()
    {
        // once player chooses option to make new puzzle,
        // init iris fade so the screen closes and
        // then loads the editor
        InitFade();
        
		// get unique name for NEW PUZZLE! option, the 'true' flag lets
        // the editor know to create a new file!
        string id = editSelectControllerScript.GetUniqueNameForNewPuzzle();

        EditorVariables.FileToLoad(id, true);

        StartCoroutine(LoadEditor());
    }

    public void HandleButton_Delete()
    {
        deleteButton = !deleteButton;

        editSelectControllerScript.EnableDeleteButtons(deleteButton);
    }

    IEnumerator LoadEditor()
    {
        yield return new WaitForSeconds(delay);

        GameObject stageInfo = GameObject.Find("LoadStageInfo");

        if(stageInfo == null)
        {
            print("*** NO LoadStageInfo GAME OBJECT FOUND!");
            yield break;
        }
        else    // load the editor
        {
            stageInfo.GetComponent<StageInfo>().switchScene((int)StageInfo.SCENE_ID.SCREEN_EDITOR, 2); // see StageInfo.cs for using this method
        }
    }
    #endregion
}
