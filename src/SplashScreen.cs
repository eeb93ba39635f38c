/*
 * Waits 4.5 seconds after the scene starts, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;



public class SplashScreen : MonoBehaviour {

	private float delay = 4.5f;
	
	// Use this for initialization
	void Start ()
	{
		// Starting the coroutine by name lets StopCoroutine("LoadGame") cancel the load.
		StartCoroutine ("LoadGame", delay);
	}

	IEnumerator LoadGame( float waitTime)
	{
		
		print("Loading Game...");
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(1);
	}

}
