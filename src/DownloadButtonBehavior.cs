/*
 * On press, slides the main menu out and the stage select menu in, then has the front-end
 * controller, found by name, hide the group select scroll view.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownloadButtonBehavior : MonoBehaviour
{
	public MenuMainController 			mainMenuScript;
	public MenuStageSelectController	stageSelectScript;

	public void doAction()
	{
		mainMenuScript.MoveOut (); 
		stageSelectScript.MoveIn ();

		GameObject frontEnd = GameObject.Find ("FrontEnd Controller");
		frontEnd.GetComponent<FrontEndController>().EnableGroupSelectScrollView(false);
	}
}
