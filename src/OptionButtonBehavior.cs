/*
 * Forwards an options button press to MenuMainController.spawnOptionsScreen; Awake only logs a
 * missing reference.
 */
using UnityEngine;

public class OptionButtonBehavior : MonoBehaviour
{
	public MenuMainController mainMenuScript;

	void Awake()
	{
		if(mainMenuScript == null)
		{
			print("***** mainMenuScript NOT SET");
		}
	}
	
	public void doAction()
	{
		mainMenuScript.spawnOptionsScreen();
	}
}
