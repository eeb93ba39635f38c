/*
 * Each time this object becomes enabled, the group controller reloads its button states.
 */
using UnityEngine;

public class ScrollViewActivate : MonoBehaviour {

	public MenuGroupController groupController;

	void OnEnable(){
		groupController.ReLoadButtonState ();
	}
}
