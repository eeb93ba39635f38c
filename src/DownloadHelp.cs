/*
 * After a 0.125 s delay, shows a one-button help dialog about downloading shared puzzles. The
 * dialog is built from the "Dialog Box" Resources prefab and parented under the Canvas.
 */
using UnityEngine;
using System.Collections;

public class DownloadHelp : MonoBehaviour
{
	public void buttonPressedAction()
	{
		StartCoroutine (SearchPuzzlesHelp ());
	}

	IEnumerator SearchPuzzlesHelp()
	{
		yield return new WaitForSeconds (0.125f);

		GameObject db = (GameObject)Instantiate (Resources.Load ("Dialog Box"));
		GameObject canvas = GameObject.Find ("Canvas");
		// Passing false keeps the prefab's local layout instead of preserving its world position.
		db.transform.SetParent (canvas.transform, false);
		db.name = "Dialog Box - Search Help";
		db.GetComponent<DialogBoxScript> ().InitDialogBox ("Download Puzzles", 
														   "Puzzles created in the 'Puzzle Editor' can be shared.\n\nDownload puzzles your friends create! Ask them for the puzzle share code. (e.g. OBVERIO)", 
														   "Got it!", null);
		// This listener does nothing, so the button's behavior comes only from the dialog's own
		// handlers.
		db.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => { return; });
	}
}
