using UnityEngine;
using System;

public class HintAlert : MonoBehaviour 
{
	public GameObject gameObject_toolbar;
	public GameObject gameObject_hintButton;
	
	private bool screenTouched;
	
	private float timer_touch;
	private TimeSpan timeElapsed_touch;
	private float waitTimer_touch = 20.0f;

	private float timer_answer;
	private TimeSpan timeElapsed_answer;
	private float waitTimer_answer = 60.0f;

	private bool pause;	
	private int hintAlertsShownCount;
	
	public bool gameIsWon;	// flag to turn off hints alerts when game is won - set in gamecontroller

	
	// PAUSE HINT ALERT
	public void PauseAlerts(bool flag)
	{
		pause = flag;	// set this flag in hintscript and when module is active
	}
	
	
	void Update()
	{
		if (pause || gameIsWon) 
		{
			return;
		}
		
		// this will suppress both checks from occuring
		if (hintAlertsShownCount >= 3)
		{
			return;
		}
		
		CheckForNoTouch();
		CheckForNoAnswer();
	}
	
	
	private void CheckForNoTouch()
	{
		if (Input.GetMouseButton (0))
		{
			ResetCounter_touch();	// player is touching the screen
			screenTouched = true;
		}
		
		timer_touch += Time.deltaTime;
		timeElapsed_touch = TimeSpan.FromSeconds(timer_touch);
		
		// check timer, display items
		if ((timeElapsed_touch.Seconds > waitTimer_touch) && (screenTouched == false))
		{
			CreateRings();
		}
		else
		{
			screenTouched = false;
		}
	}
	
	public void DidGetAnswer()
	{
		ResetCounter_answer();
	}
	

	private void CheckForNoAnswer()
	{
		timer_answer += Time.deltaTime;
		timeElapsed_answer = TimeSpan.FromSeconds(timer_answer);
		
		if (timeElapsed_answer.TotalSeconds > waitTimer_answer)
		{
			CreateRings();
		}
	}
	
	private void CreateRings()
	{
		gameObject_toolbar.GetComponent<ButtonQuitGame>().LaunchRingEffect(4, true);
		
		ResetCounter_touch();
		ResetCounter_answer();
		
		hintAlertsShownCount++;
	}
	
	public void ResetCounter_touch()
	{
		timer_touch = 0.0f;
	}
	
	public void ResetCounter_answer()
	{
		timer_answer = 0.0f;
	}
}
