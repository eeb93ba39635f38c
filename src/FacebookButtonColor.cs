/*
 * Colours the share button from the StageInfo background setting. Background 0 adds a ColorChange
 * component to this object, and any other value sets buttonColor to the fixed opaque RGB 59, 89,
 * 152.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookButtonColor : MonoBehaviour {
    public Image buttonColor;
    
    void Start()
    {
        GameObject stageInfo = GameObject.Find("LoadStageInfo");
        if (stageInfo == null)
        {
            print("***** stageInfo NOT FOUND!");
            return;
        }

        StageInfo stageInfoScript = stageInfo.GetComponent<StageInfo>();
        if (stageInfoScript == null)
        {
            print("***** stageInfoScript NOT FOUND!");
            return;
        }

        int bgColor = stageInfoScript.getBGColor();
        if (bgColor == 0)
        {
            gameObject.AddComponent < ColorChange>();
        }
        else
        {
            Color facebookBlue = new Color(59f / 255f, 89f / 255f, 152f / 255f, 255f / 255f);
            buttonColor.color = facebookBlue;
        }
    }
}
