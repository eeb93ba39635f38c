/*
 * Forwards an escape press to feScript as a press of button buttonId; EnableEscapeButton switches
 * this on or off by activating the GameObject.
 */
using UnityEngine;

public class EscapeBackButton : MonoBehaviour {
	/*
	 * VARIABLES
	 */
	//used to get the reference to the Backmost button tag
	public int buttonId;
	public FrontEnd_BackButton feScript;

	void Update() {
		if (Input.GetKeyDown("escape"))
		{
            doAction ();
		}
	}

	void doAction() {
		feScript.buttonPressedAction(buttonId);
	}

	public void EnableEscapeButton(bool flag) {
		this.gameObject.SetActive (flag);
	}
}
