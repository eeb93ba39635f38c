/*
 * Drives a dialog with up to three stacked buttons. InitDialogBox fills in the title, message and
 * button labels, and wires each button to play its press animation and sound before the whole
 * dialog plays its exit animation. A null middle or bottom label removes that button, while the
 * top button is always kept. Pressing Escape runs the bottom button's click handlers,
 * DismissDialogBox destroys the dialog object, and ChangeButtonColor recolors any chosen buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DialogBoxThreeScript : MonoBehaviour
{
	public Text  			dialogTitle;
	public Text				dialogMessage;
	public Button			button_t;
	public Button			button_m;
	public Button			button_b;
	public GameObject		gameObject_midButton;
	public GameObject		gameObject_botButton;

	public Animator			animator;
	public Animator			animator_t;
	public Animator			animator_m;
	public Animator			animator_b;

	public AudioSource		au_leftButton;
	public AudioSource		au_rightButton;

	/// <summary>
	/// Start only checks the references and logs the first missing one. It wires nothing, so the
	/// creator of the dialog must call InitDialogBox.
	/// </summary>
	void Start ()
	{
		if (dialogTitle == null)	{ print ("*** COULD NOT GET dialogTitle!"); 	return; }
		if (dialogMessage == null)	{ print ("*** COULD NOT GET dialogMessage!"); 	return; }
		if (button_t == null)		{ print ("*** COULD NOT GET button_t!"); 		return; }
		if (button_m == null) 		{ print ("*** COULD NOT GET button_m!"); 		return; }
		if (button_b == null)		{ print ("*** COULD NOT GET button_b!"); 		return; }
		if (animator == null) 		{ print ("*** COULD NOT GET animator!"); return; }
	}

	public void InitDialogBox (string t_title, string t_message, string t_buttonT, string t_buttonM, string t_buttonB)
	{
		dialogTitle.text = t_title;
		dialogMessage.text = t_message;

		button_t.GetComponentInChildren<Text> ().text = t_buttonT;
		button_m.GetComponentInChildren<Text> ().text = t_buttonM;
		button_b.GetComponentInChildren<Text> ().text = t_buttonB;

		// Indexes 0, 1 and 2 pick the top, middle and bottom animators in AnimateExit. Top and
		// middle share the left sound, and bottom uses the right sound. AddListener appends, so
		// calling InitDialogBox again stacks a second set of handlers.
		button_t.onClick.AddListener (() => {	StartCoroutine (AnimateExit (0)); if (au_leftButton != null)  { au_leftButton.Play(); }	});
		button_m.onClick.AddListener (() => {	StartCoroutine (AnimateExit (1)); if (au_leftButton != null)  { au_leftButton.Play(); }	});
		button_b.onClick.AddListener (() => {	StartCoroutine (AnimateExit (2)); if (au_rightButton != null) { au_rightButton.Play(); }	});

		// Passing null for the middle or bottom label destroys that button's whole object,
		// although its text was already assigned above.
		if (t_buttonM == null) { Destroy (gameObject_midButton); }
		if (t_buttonB == null) { Destroy (gameObject_botButton); }
	}

	/// <summary>
	/// The 0.15 s wait lets the button's press animation show before the exit bool starts the
	/// dialog's leave animation. An index outside 0 to 2 triggers no press animation and goes
	/// straight to the wait.
	/// </summary>
	IEnumerator AnimateExit(int buttonIndex)
	{
		switch (buttonIndex)
		{
		case 0: animator_t.SetTrigger ("pressed"); if (au_leftButton != null) { au_leftButton.Play(); }  break;
		case 1: animator_m.SetTrigger ("pressed"); if (au_leftButton != null) { au_leftButton.Play(); }  break;
		case 2: animator_b.SetTrigger ("pressed"); if (au_rightButton != null) { au_rightButton.Play(); }  break;
		}
		yield return new WaitForSeconds (0.150f);	
		animator.SetBool ("exit", true);
	}

	public void DismissDialogBox ()
	{
		Destroy (gameObject);
	}

	public void ChangeButtonColor(bool changeTopButton, bool changeMidButton, bool changeBotButton, Color color)
	{
		if (changeTopButton) 	{ ButtonColor(button_t, color); }
		if (changeMidButton) 	{ ButtonColor(button_m, color); }
		if (changeBotButton) 	{ ButtonColor(button_b, color); }
	}

	private void ButtonColor(Button button, Color color)
	{
		// ColorBlock is a struct, so it has to be copied, changed and assigned back before the new
		// normal color takes effect.
		ColorBlock colors = button.colors;
		colors.normalColor = color;
		button.colors = colors;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) { doAction(); }
	}

	/// <summary>
	/// Escape goes through the bottom button's full onClick, so every listener added to that button
	/// runs.
	/// </summary>
	private void doAction() { button_b.onClick.Invoke (); }

	IEnumerator EscapeDialogBox()
	{
		yield return new WaitForSeconds (0.150f);	
		animator.SetBool ("exit", true);
		if (au_rightButton != null) { au_rightButton.Play(); }
	}
}
