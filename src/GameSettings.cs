/*
 * Caps the application frame rate at 60 when this component wakes.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {
	void Awake(){
		 Application.targetFrameRate = 60;
	}
}
