/*
 * Sends the player to the in-app store scene from either the stage list or the group list, and
 * removes the store button when saved progress shows it is not needed. Awake and LaunchStoreScene
 * both read the StageInfo component on the persistent object named LoadStageInfo. LaunchStoreScene
 * saves the scroll position of the list that is showing, records which menu screen to return to,
 * and then switches scene. isAddMoreGroups picks the group-list path in every step.
 */
using UnityEngine;

public class LaunchStore : MonoBehaviour
{
	public bool isAddMoreGroups = false;

	// Use this for initialization
	void Awake()
	{
		GameObject stageInfo = GameObject.Find("LoadStageInfo");

		// OBTAIN THE STAGEINFO SCRIPT
		if(stageInfo == null)
		{
			print("*** COULD NOT GET STAGE INFO SCRIPT!");
			return;
		}
		else
		{
			StageInfo s_script = stageInfo.GetComponent<StageInfo>();

			if(s_script == null)
			{
				print("*** COULD NOT GET STAGE INFO SCRIPT!");
				return;
			}
			else
			{
				// Only the non-group button removes itself. Any one condition is enough: fewer
				// than two games won, unlimited hints on, a group stage count of zero, or five or
				// more additional hints.
				if(isAddMoreGroups == false)
				{
					// Check to see if it is needed and if not, destroy itself...
					if(s_script.getNumberOfGamesWon() < 2	||
						s_script.isUnlimitedHintsSet()		||
						s_script.getGroupStageCount() == 0 	||
						s_script.getNumberOfAdditionaHints() >= 5 )
					{
						Destroy(gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Requires the LoadStageInfo object with a StageInfo component to be present.
	/// </summary>
	public void LaunchStoreScene()
	{
		GameObject stageInfoGO = GameObject.Find("LoadStageInfo");
		StageInfo stageInfoScript = stageInfoGO.GetComponent<StageInfo>();

		// The scroll position is saved before switchScene is called.
		SaveScreenYPosition();

		if(isAddMoreGroups)
			stageInfoScript.SetPreviousMainMenuScreen((int)StageInfo.MAIN_MENU.SCREEN_GROUP);
		else
			stageInfoScript.SetPreviousMainMenuScreen((int)StageInfo.MAIN_MENU.SCREEN_MAIN);

		stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_INAPPSTORE, 0);
	}

	private void SaveScreenYPosition()
	{
		if(isAddMoreGroups)
		{
			GameObject groupSelectGO = GameObject.FindGameObjectWithTag("GroupSelectView");

			if(groupSelectGO != null)
			{
				MenuGroupController menuGroup_script = groupSelectGO.GetComponent<MenuGroupController>();

				if(menuGroup_script != null)
				{
					menuGroup_script.SaveScrollRectPosition();
				}
				else
				{
					print ("***** COULD NOT FIND MenuGroupController SCRIPT");
				}
			}
			else
			{
				print ("***** COULD NOT FIND GroupSelectView");
			}
		}
		else
		{
			GameObject stageSelectGO = GameObject.FindGameObjectWithTag("StageSelectView");

			if(stageSelectGO != null)
			{
				StageSelect stageSelect_script = stageSelectGO.GetComponent<StageSelect>();

				if(stageSelect_script != null)
				{
					stageSelect_script.SaveScrollRectPosition();
				}
				else
				{
					print ("***** COULD NOT FIND StageSelect SCRIPT");
				}
			}
			else
			{
				print ("***** COULD NOT FIND StageSelectView");
			}
		}
	}
}
