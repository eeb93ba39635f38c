/*
 * Sometimes makes one button play its attention animation one second after the scene starts. In
 * gameplay mode it checks the number of games won and picks the rate, share or facebook button at
 * random. In groups mode it animates only the purchase-groups button, with a chance that depends
 * on the share of games won, and only while some group is still locked. Awake logs
 * missing animators only for the mode in use.
 */
using UnityEngine;
using System.Collections;

public class ButtonGetAttention : MonoBehaviour {

    public Animator anim_rate;
    public Animator anim_share;
    public Animator anim_facebook;
    public Animator anim_purchase_groups;

    public bool isForGroups = false;

    void Awake ()
    {
        // for gameplay button attraction
        if(isForGroups == false)
        {
            if (anim_rate == null)
                print("***** anim_rate NOT FOUND!");
            if (anim_share == null)
                print("***** anim_share NOT FOUND!");

            if (anim_facebook == null)
                print("***** anim_facebook NOT FOUND!");

        }
        else
        {
            if(anim_purchase_groups == null)
                print("***** anim_purchase_groups NOT FOUND!");
        }
    }

	// Use this for initialization
	void Start ()
    {
        GameObject stageInfo = GameObject.Find("LoadStageInfo");
        StageInfo stageInfoScript = stageInfo.GetComponent<StageInfo>();

        if (stageInfoScript == null)
        {
            print("*** COULD NOT GET STAGE INFO SCRIPT!");
        }


        // ###################################################
        // used for GAMEPLAY - NORMAL
        if (isForGroups == false)
        {
            int gamesWon = stageInfoScript.getNumberOfGamesWon();

            // Both conditions must hold, so multiples of 5 from 15 upward fire, for example 15, 20
            // and 25, while 10 and 12 do not.
            if (gamesWon % 5 == 0 && gamesWon >= 12)
            {
                StartCoroutine(GetAttention());
            }
        }
        else
        {
            // *****************************************
            // used for purchasing groups - button points out the store

            // depending on the percentage of games won and % of groups unlocked
            float percentagePass = stageInfoScript.getPercentageOfGamesWon();
            int unlockedGroups = stageInfoScript.getNumberOfGroupsUnlocked();
            int totalGroups = stageInfoScript.getGroupCount();
            // lockedGroups counts groups not yet unlocked; zero means there is nothing
            // left to point the player towards.
            int lockedGroups = totalGroups - unlockedGroups;

            // nothing to unlock
            if (lockedGroups == 0)
                return;
            


            // The tiers are checked from the top and each returns. At 0.95 or more the chance is 1
            // in 3, above 0.75 it is 1 in 5, and at 0.75 or below nothing fires; for example, 0.8
            // takes the second tier. The int form of Random.Range excludes its upper bound.
            if (percentagePass >= 0.95f)
            {
                // 33% of appearing
                int randNum = Random.Range(0, 3);           // 0 to 2

                if (randNum == 2)
                {
                    StartCoroutine(GetAttention());
                }
                return;
            }
            

            if (percentagePass > 0.75f)
            {
                // 20% of appearing
                int randNum = Random.Range(0, 5);           // 0 to 4

                if (randNum == 2)
                {
                    StartCoroutine(GetAttention());
                }
                return;
            }            

        }
    }

    private IEnumerator GetAttention()
    {
        int randChoice = 0;
        Animator animAttention = anim_rate;

        // Groups mode forces choice 3. Otherwise Random.Range(0, 3) gives 0 to 2, an equal chance
        // for each of the three gameplay buttons.
        if (isForGroups == true)
            randChoice = 3;
        else
            randChoice = Random.Range(0, 3);

        switch(randChoice)
        {
            case 0: animAttention = anim_rate; break;
            case 1: animAttention = anim_share; break;
            case 2: animAttention = anim_facebook; break;
            case 3: animAttention = anim_purchase_groups; break;
            default: break;
        }

        yield return new WaitForSeconds(1.0f);

        // The chosen Animator needs a trigger parameter named attention for this to start the
        // animation.
        animAttention.SetTrigger("attention");

    }

}
