/*
 * Closes the rules panel: it unpauses the game through the GameController's
 * QuestionViewController, if present, and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class RulesExit : MonoBehaviour {
	
    void KillRules()
    {
		GameObject gameObject_GC = GameObject.FindGameObjectWithTag ("GameController");
		if (gameObject_GC != null) {
			gameObject_GC.GetComponent<QuestionViewController>().PauseGame (false);
		}

        Destroy(gameObject);
    }
}
