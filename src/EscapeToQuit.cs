/*
 * Saves through StageInfo and quits the application when escape is pressed, but only after
 * EnableQuitWithEscape(true); the flag starts false.
 */
using UnityEngine;

public class EscapeToQuit : MonoBehaviour {
    /*
	 * VARIABLES
	 */
    bool enableQuitWithEscape;

    public void EnableQuitWithEscape(bool flag)
    {
        enableQuitWithEscape = flag;
    }

	void Update()
	{
        if (enableQuitWithEscape == false)
        {
            return;
        }

        if (Input.GetKeyDown("escape"))
        {
            GameObject stageInfo = GameObject.Find("LoadStageInfo");
            if (stageInfo == null)
            {
                print("*** COULD NOT GET STAGE INFO SCRIPT!");
            }
            else
            {
                StageInfo stageInfoScript = stageInfo.GetComponent<StageInfo>();
                stageInfoScript.Save();
            }
     
			// Quit runs even when LoadStageInfo is missing, and then nothing is saved.
			Application.Quit();
		}
	}
}
