/*
 * Forwards help button presses to the object named "Panel - toolbar". In play, it calls the
 * quit-game script's handler with id 4; in the editor, it calls the editor toolbar's help action.
 * If the panel or script is missing, nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_Help : MonoBehaviour
{
	public GameObject gameObject_howToPlay;
	
#pragma mark Front end
	public void buttonPressedAction()
	{
		GameObject toolbarPanel = GameObject.Find("Panel - toolbar");
		
		if(toolbarPanel != null)
		{
			ButtonQuitGame quitGameScript = toolbarPanel.GetComponent<ButtonQuitGame>();
			
			if(quitGameScript != null)
			{
				quitGameScript.buttonPressedAction(4);	// help
			}
		}
	}
	
#pragma mark Editor
	public void buttonPressedAction_Editor()
	{
		GameObject toolbarPanel = GameObject.Find("Panel - toolbar");
		
		if(toolbarPanel != null)
		{
			Editor_ToolbarController toolbarScript = toolbarPanel.GetComponent<Editor_ToolbarController>();
			
			if(toolbarScript != null)
			{
				toolbarScript.buttonPressAction((int)Editor_ToolbarController.EDITOR_BUTTONS.EDITOR_HELP);
			}
		}
	}

}
