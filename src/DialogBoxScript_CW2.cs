using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DialogBoxScript_CW2 : MonoBehaviour
{
	public Button				button_l;
	public Button				button_r;
	public Image				img_l;
	public Image				img_r;
	public GameObject			gameObject_rightButton;

	public Animator				animator;
	public Animator				animator_l;
	public Animator				animator_r;

	public AudioSource			au_leftButton;
	public AudioSource			au_rightButton;

	private string				m_appID_IOS			= "YOUR_IOS_APP_ID";
	private string				m_appID_Android		= "YOUR_ANDROID_APP_ID";

	void Start ()
	{
		if (animator == null) { print ("*** COULD NOT GET animator!"); return; }
		InitDialogBox ();
	}

	public void InitDialogBox ()
	{
		button_l.onClick.AddListener(() => { StartCoroutine(AnimateExit(true)); if (au_leftButton != null) { au_leftButton.Play(); } StartCoroutine(Handle_LaunchAppStore()); } );
		button_r.onClick.AddListener(() => { StartCoroutine(AnimateExit(false)); if (au_rightButton != null) { au_rightButton.Play(); } } );
	}

	IEnumerator AnimateExit(bool left)
	{
		if (left) 	 { animator_l.SetTrigger ("pressed"); }
		else  		 { animator_r.SetTrigger ("pressed"); }
		yield return new WaitForSeconds (0.150f);	
		animator.SetBool ("exit", true);
	}

	public void AddImageToButton(bool isLeftButton, Sprite buttonImage)
	{
		if (isLeftButton) { img_l.sprite = buttonImage; }
		else			  { img_r.sprite = buttonImage; }
	}

	public void DismissDialogBox ()
	{
		Destroy (gameObject);
	}

	public void ChangeButtonColor(bool changeLeftButton, bool changeRightButton, Color color)
	{
		if (changeLeftButton) 	{ ButtonColor(button_l, color); }
		if (changeRightButton) 	{ ButtonColor(button_r, color); }
	}

	private void ButtonColor(Button button, Color color)
	{
		ColorBlock colors = button.colors;
		colors.normalColor = color;
		button.colors = colors;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) { doAction(); }
	}

	private void doAction() { button_r.onClick.Invoke (); }

	IEnumerator EscapeDialogBox()
	{
		yield return new WaitForSeconds (0.150f);	
		animator.SetBool ("exit", true);
		if (au_rightButton != null) { au_rightButton.Play(); }
	}

	IEnumerator Handle_LaunchAppStore()
	{
		yield return new WaitForSeconds (0.125f);	

		string storeLink = "market://details?id="+m_appID_Android;
#if UNITY_IOS
		storeLink = "itms-apps://itunes.apple.com/app/id"+m_appID_IOS;
#endif
		if (!Application.isEditor) 	{ Application.OpenURL (storeLink); } 
		else						{ Debug.Log ("AppstoreTestScene:: Cannot view app in Editor."); }
	}
}
