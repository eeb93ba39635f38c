/*
 * Runs the screen shown when a puzzle group is finished. Awake finds or creates the shared
 * LoadStageInfo object, records this scene in it and spawns a fade overlay. Start fades in, writes
 * the group name and flags the share button as a group victory. Taps are ignored for four seconds;
 * after that, a tap outside the share button returns to the launch screen, while a tap on it only
 * marks that share was pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WinGroupCelebrations : MonoBehaviour {
    public Text t_groupName;

    private StageInfo stageInfoScript;
    private bool enableTouch;
    public GameObject gameObject_screenFade;
    public GameObject gameObject_shareButton;

    private StageInfo temp_stageInfoScript;
    private FadeBehavior fade;
    private bool didPressShare;

    void Awake() {

        // StageInfo lives on a GameObject found by name; if none exists, a new one is built so
        // that later calls have a target.
        GameObject g = GameObject.Find("LoadStageInfo");
        if (g == null) {
            print("*** COULD NOT GET STAGE INFO SCRIPT!");
            print("*** FORCING A STAGE INFO TO BE LOADED");
            g = new GameObject();
            g.name = "LoadStageInfo";
            temp_stageInfoScript = stageInfoScript = g.AddComponent<StageInfo>();
        }
        else {
            stageInfoScript = g.GetComponent<StageInfo>();
        }

        stageInfoScript.currentScene = (int)StageInfo.SCENE_ID.SCREEN_GROUP_WIN;

        InitFade();
    }

    private void InitFade() {

        if (gameObject_screenFade == null) {
            print("*** COULD NOT GET gameObject_screenFade!");
            return;
        }

        // instantiate the screen
        gameObject_screenFade = (GameObject)Instantiate(gameObject_screenFade);
        fade = gameObject_screenFade.GetComponent<FadeBehavior>();
    }


    // Use this for initialization
    void Start() {
        if (fade != null) {
            fade.Fade(false);
        }

        // get the name of the group and set the text here
        if (stageInfoScript != null) {
            t_groupName.text = stageInfoScript.getCurrentGroupName() + "\n Completed!";
        }
        else {
            print("***** Could not get group name!");
            t_groupName.text = "Group Completed!";
        }

        // The share button must carry a ShareGame component.
        gameObject_shareButton.GetComponent<ShareGame>().groupVictory = true;

        // enable the touching of the screen with a delay
        StartCoroutine(EnableTouch(4.0f));

    }


    IEnumerator EnableTouch(float delay) {
        yield return new WaitForSeconds(delay);

        // A share press during the wait keeps touch turned off.
        if (didPressShare)
            yield break;

        enableTouch = true;
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            if (enableTouch) {

                Vector2 pos = Input.mousePosition;

                // A tap on the share button returns early, so the same tap does not also leave the
                // scene.
                if (HandleShareButton(pos)) {
                    return;
                }

                QuitGame();
            }
        }
    }

    void QuitGame() {
        // LOADS SECTION 1 UPON EXIT
        if (stageInfoScript != null) {
            stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_MAIN_MENU, (int)StageInfo.MAIN_MENU.SCREEN_GROUP);
        }
       }


    private bool HandleShareButton(Vector2 pos) {

        RectTransform rt = gameObject_shareButton.GetComponent<RectTransform>();

        if (rt == null) {
            print("***** COULD NOT GET rectTransform FOR gameObject_shareButton!");
            return false;
        }

        // Camera.main maps the button rectangle into screen space for the hit test.
        if (RectTransformUtility.RectangleContainsScreenPoint(rt, pos, Camera.main)) {

            didPressShare = true;

            return true;
        }

        return false;
    }

    // don't load into level while screen is transitioning
    public void SetEnableTouch(bool flag) {
        // Turning touch on clears the share flag and waits 1.5 seconds; turning it off takes
        // effect at once.
        if (flag) { // wait then enable touch
            didPressShare = false;
            StartCoroutine(EnableTouch(1.5f));
        }
        else {
            enableTouch = flag; // turn it off
        }
    }
}
