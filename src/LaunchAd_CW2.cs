/*
 * Shows a one-time promo panel. On start it reads the shared stage record and drops out when the
 * panel was already seen or fewer than six games have been won. Otherwise it waits 1.25 seconds,
 * spawns the panel prefab under this object, and records the visit so that later starts skip it.
 */
using UnityEngine;
using System.Collections;

public class LaunchAd_CW2 : MonoBehaviour
{
    public GameObject gameObj_CW2;

    private GameObject stageInfo;
    private StageInfo stageInfoScript;

	// Use this for initialization
	void Start ()
    {
        stageInfo = GameObject.Find("LoadStageInfo");
        stageInfoScript = stageInfo.GetComponent<StageInfo>();

        if (stageInfoScript == null)
            print("*** COULD NOT GET STAGE INFO SCRIPT!");

        // check to see if it has already been visited!
        if (stageInfoScript.isClueWord2_Ad_Visited())
        {
            Destroy(this.gameObject);
        }

        // show if number of wins is 6 or more - ONCE!
        int gamesWon = stageInfoScript.getNumberOfGamesWon();

        // The threshold is inclusive, so the sixth win is the first that can show the panel, for
        // example 5 wins returns here and 6 continues.
        if (gamesWon < 6)
        {
            // quit
            return;
        }

        StartCoroutine(LaunchDialog());
    }

    IEnumerator LaunchDialog()
    {
        // The visited flag is written only after the delay and the spawn, so leaving the scene
        // during the wait leaves the panel still unseen.
        yield return new WaitForSeconds(1.25f);


        // ////// CREATE NEW PANEL - CW2 ///////////
        GameObject CW2 = (GameObject)Instantiate(gameObj_CW2);

        // make it a child of THIS panel
        CW2.transform.SetParent(this.transform, false);


        // set that an AD has been visited
        stageInfoScript.SetClueWord2_Ad_Visited(true);
        stageInfoScript.Save();
    }
}
