/*
 * Controls the answer box's delete button. The button starts hidden and only forwards presses to
 * AnswerBoxController.DeleteLetterToAnswer while enabled; EnableDeleteButton shows or hides it
 * through Animator triggers.
 */
using UnityEngine;

public class CapsuleDeleteButtonBehavior : MonoBehaviour 
{	
	/**************************************************
		GLOBALS
	**************************************************/
	private AnswerBoxController answerBoxScript;
	public AudioSource audio_Delete;
	/// <summary>
	/// Gates presses; stays false until EnableDeleteButton(true) is called.
	/// </summary>
	private bool isEnabled;

	/**************************************************
		SETUP
	**************************************************/
	void Start()
	{
		GameObject local_AnswerBox = GameObject.FindGameObjectWithTag("AnswerBox");
		if( local_AnswerBox == null ) {
			print("*** COULD NOT FIND ANSWER BOX GAME OBJECT!");
			return;
		}
		answerBoxScript = local_AnswerBox.GetComponent<AnswerBoxController>();
		if( answerBoxScript == null ) {
			print("*** COULD NOT OBTAIN AnswerBoxController SCRIPT!");
			return;
		}

		// The button is hidden at start only when the answer box was found; the early returns
		// above leave isEnabled false but play no hide animation.
		EnableDeleteButton( false );
	}
	
	/**************************************************
	 	 ACTION -- BUTTON PRESS .. answerBox delete letter
	**************************************************/
	public void buttonPressedAction()
	{
		if( !isEnabled ) {
			return;
		}
		answerBoxScript.DeleteLetterToAnswer();
		if(audio_Delete != null){
			audio_Delete.Play();
		}
		GetComponent<Animator>().SetTrigger("pressed");
	}
	
	/**************************************************
		ACTION -- GO AWAY
	**************************************************/
	public void EnableDeleteButton(bool flag)
	{
		if( !flag ) {
			isEnabled = false;
			GetComponent<Animator>().SetTrigger("hide");
			return;
		}
		// Showing an already shown button does nothing, so "show" is not fired again, whereas
		// hiding always fires "hide".
		if( isEnabled ) {
			return;
		}
		isEnabled = true;
		GetComponent<Animator>().SetTrigger("show");
	}
}
