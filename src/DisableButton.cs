/*
 * Makes the Button on this object non-interactable for disableTime seconds, 3 by default, then a
 * coroutine makes it interactable again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DisableButton : MonoBehaviour
{
	public float disableTime = 3f;

	public void DisableButtonObject()
	{
		gameObject.GetComponent<Button> ().interactable = false;
		StartCoroutine (EnableButtonObject ());
	}

	IEnumerator EnableButtonObject()
	{
		yield return new WaitForSeconds (disableTime);
		gameObject.GetComponent<Button> ().interactable = true;
	}
}
