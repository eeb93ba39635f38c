/*
 * Briefly shows its own GameObject. Start stores the object in a static field and calls
 * BeginPauseTouch, which activates it and then deactivates it 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PauseTouch: MonoBehaviour {
	
	private static PauseTouch instance = null;
	public static PauseTouch Instance {
		get {
			return instance;
		}
	}


	/// <summary>
	/// Static, so every instance shares the object that ran Start most recently.
	/// </summary>
	private static GameObject thisGo;



	private void Start()
	{

		thisGo = gameObject;
		BeginPauseTouch ();
	}


	public void BeginPauseTouch ()
	{
		thisGo.SetActive (true);
		StartCoroutine (EnablePauseTouch());
	}
	
	private IEnumerator EnablePauseTouch ()
	{
		yield return new WaitForSeconds (0.2f);
		thisGo.SetActive(false);

	}
	

}
