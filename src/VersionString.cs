/*
 * Shows the version string from Singleton in a text field and adds "f" for the free iOS build; it
 * does nothing when the field is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionString : MonoBehaviour {

	public Text t_version;

	void Start()
	{
		if (t_version == null) {
			return;
		}

		t_version.text = Singleton.GetVersionString ();

		if (Singleton.VERSION_IOS_FREE) {
			t_version.text += "f"; // rembrance that the free building version is for ios
		}
	}
}
