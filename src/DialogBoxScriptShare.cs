/*
 * A variant of the two-button dialog with the same wiring and exit sequence. It adds
 * SetDialogBoxMessage, which replaces the title and message while the dialog stays open, and makes
 * AnimateExit public. With isForShareWindow set, the left button only plays its sound, so the
 * dialog stays up while its text is updated; the right button and Escape start the 0.15-second
 * exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogBoxScriptShare : MonoBehaviour {
	
	public Text dialogTitle;
	public Text dialogMessage;
	public Button button_l;
	public Button button_r;
	public Image img_l;
	public Image img_r;

	public GameObject gameObject_rightButton;

	public Animator animator;
	public Animator animator_l;
	public Animator animator_r;
	public AudioSource au_leftButton;
	public AudioSource au_rightButton;

	public bool isForShareWindow;
	
	// Use this for initialization
	void Start () {
		if( dialogTitle == null ) {
			print("*** COULD NOT GET dialogTitle!");
			return;
		}
		if( dialogMessage == null ) {
			print("*** COULD NOT GET dialogMessage!");
			return;
		}
		if( button_l == null ) {
			print("*** COULD NOT GET button_l!");
			return;
		}
		if( button_r == null ) {
			print("*** COULD NOT GET button_r!");
			return;
		}
		if( animator == null ) {
			print("*** COULD NOT GET animator!");
			return;
		}
	}

    public void InitDialogBox(string t_title, string t_message, string t_buttonL, string t_buttonR) {
		dialogTitle.text = t_title;
		dialogMessage.text = t_message;
		button_l.GetComponentInChildren<Text>().text = t_buttonL;
        button_r.GetComponentInChildren<Text>().text = t_buttonR;

        // Handlers pile up across repeated InitDialogBox calls, since AddListener appends.
        button_l.onClick.AddListener (delegate() {
            		
            if( !isForShareWindow )
            {
                StartCoroutine(AnimateExit (true));
            }
            if(au_leftButton != null){
			au_leftButton.Play();
		}
        });
		button_r.onClick.AddListener (delegate() {
			StartCoroutine(AnimateExit (false));
			if(au_rightButton != null){
				au_rightButton.Play();
			}
		});
		
		// Removes the right button's object when no right label is given, after its text was set
		// to null above.
		if( t_buttonR == null ) {
			Destroy (gameObject_rightButton);
		}
	}

	// right is false, left is true
	public IEnumerator AnimateExit(bool left)
	{
		if( left ) {
			animator_l.SetTrigger("pressed");
		} else {
			animator_r.SetTrigger("pressed");
		}
		yield return new WaitForSeconds(0.15f);
		animator.SetBool("exit", true);
	}

	public void AddImageToButton(bool isLeftButton, Sprite buttonImage) {
		if( isLeftButton ) {
			img_l.sprite = buttonImage;
		} else {
			img_r.sprite = buttonImage;
		}
	}

    public void DismissDialogBox() {
        Destroy(gameObject);
    }

	public void ChangeButtonColor(bool changeLeftButton, bool changeRightButton, Color color)
	{
		if( changeLeftButton ) {
			ButtonColor(button_l, color);
        }

        if (changeRightButton)
        {
			ButtonColor(button_r, color);
		}
	}

	private void ButtonColor(Button button, Color color) {
		// ColorBlock is a struct, so the copy must be assigned back for the new normal color to
		// apply.
		ColorBlock buttonColor = button.colors;

		buttonColor.normalColor = color;

		button.colors = buttonColor;
	}


	/// <summary>
	/// Updates only the title and message; the buttons and their listeners stay as InitDialogBox
	/// left them.
	/// </summary>
	public void SetDialogBoxMessage(string t_title, string t_message)
    {
        dialogTitle.text = t_title;
        dialogMessage.text = t_message;
    }


    void Update()
    {
        // Escape runs the right button's listeners, so it starts the same exit and sound as
        // clicking it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            doAction();
        }
    }


    private void doAction()
    {
        button_r.onClick.Invoke();
    }

    private IEnumerator EscapeDialogBox()
    {
        yield return new WaitForSeconds(0.15f);
        animator.SetBool("exit", true);
        if (au_rightButton != null)
        {
            au_rightButton.Play();
        }
    }
}
