/*
 * When destroyWithTime is set, destroys its own GameObject timerDelay seconds after Start;
 * otherwise it does nothing.
 */
using UnityEngine;
using System.Collections;

public class Destroy : MonoBehaviour {
	
	public bool destroyWithTime;
	public float timerDelay;
	
	// Use this for initialization
	void Start () {
	
		if( destroyWithTime ) {
			StartCoroutine( KillWithTime() );
		}
	
	}
	
	IEnumerator KillWithTime()
	{
		yield return new WaitForSeconds(timerDelay);
		Kill();
	}
	
	void Kill()
	{
		Destroy (gameObject);
	}
}
