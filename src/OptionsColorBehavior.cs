/*
 * Shows the color-theme picker. Start fills seven swatches and labels from ColorTheme indices 0 to
 * 6 and tints each label with its swatch color. buttonPressedAction locks input for a second, maps
 * the back id -1 to the current color, and after 0.15 s HandleAction applies ColorTheme.SetColor,
 * runs the return animations, hands Escape back to OptionsController and recolors both back
 * buttons. Update listens for Escape only while isOptionsColorScreenActive is true;
 * OptionsBehavior.Handle_Color sets it and HandleAction clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class OptionsColorBehavior: MonoBehaviour {
	
	public enum COLOR_OPTIONS {COLOR_0, COLOR_1, COLOR_2, COLOR_3, COLOR_4};

	public OptionsController optControllerScript;

	public Animator anim_options;		// assignable in Oject Inspector, for layout
	public Animator anim_colorOptions;		// assignable in Oject Inspector, for layout
	public Animator anim_backButton;

	public AudioSource au_backButton;

	private int actionID;

	public Image color_0;
	public Image color_1;
	public Image color_2;
	public Image color_3;
	public Image color_4;
	public Image color_5;
	public Image color_6;

	public Text name_0;
	public Text name_1;
	public Text name_2;
	public Text name_3;
	public Text name_4;
	public Text name_5;
	public Text name_6;

	public GameObject button_back_1;
	public GameObject button_back_2;

	/// <summary>
	/// Gates the Escape check in Update. It becomes true when the color panel opens and false again
	/// once a choice has been applied.
	/// </summary>
	public bool isOptionsColorScreenActive = false;

	private bool enableTouch = true;

	private void Awake()
	{
		if (anim_options == null) {
			print ("****** anim_options NOT SET!");
		} 
		if (anim_colorOptions == null) {
			print ("****** anim_colorOptions NOT SET!");
		} 
		if (anim_backButton == null) {
			print ("****** anim_backButton NOT SET!");
		} 
		if (au_backButton == null) {
			print ("****** au_backButton NOT SET!");
		} 
		
	}

	private void Start()
	{
		color_0.color = ColorTheme.GetGradientColor_top (0);
		color_1.color = ColorTheme.GetGradientColor_top (1);
		color_2.color = ColorTheme.GetGradientColor_top (2);
		color_3.color = ColorTheme.GetGradientColor_top (3);
		color_4.color = ColorTheme.GetGradientColor_top (4);
		color_5.color = ColorTheme.GetGradientColor_top (5);
		color_6.color = ColorTheme.GetGradientColor_top (6);

		name_0.text = ColorTheme.GetColorName (0);
		name_1.text = ColorTheme.GetColorName (1);
		name_2.text = ColorTheme.GetColorName (2);
		name_3.text = ColorTheme.GetColorName (3);
		name_4.text = ColorTheme.GetColorName (4);
		name_5.text = ColorTheme.GetColorName (5);
		name_6.text = ColorTheme.GetColorName (6);

		name_0.color = color_0.color;
		name_1.color = color_1.color;
		name_2.color = color_2.color;
		name_3.color = color_3.color;
		name_4.color = color_4.color;
		name_5.color = color_5.color;
		name_6.color = color_6.color;
	}

	public void buttonPressedAction(int buttonId)
	{
		if (!enableTouch) return;
		DisableTouch();

		// Back and Escape re-apply the current color, so closing without a choice keeps the theme
		// but still runs the full return sequence. For example, with currentColor 3 this calls
		// SetColor(3).
		if (buttonId == -1) {
			anim_backButton.SetTrigger ("pressed");
			au_backButton.Play ();
			actionID = ColorTheme.currentColor;
		} else {
			actionID = buttonId;
		}
		StartCoroutine (HandleAction());
	}

	private IEnumerator HandleAction (){
		yield return new WaitForSeconds (0.15f);

		switch(actionID) {
		    case (int)COLOR_OPTIONS.COLOR_0:
				break;			
		    case (int)COLOR_OPTIONS.COLOR_1:
				break;
		    case (int)COLOR_OPTIONS.COLOR_2:
				break;			
		    case (int)COLOR_OPTIONS.COLOR_3:
				break;
		    case (int)COLOR_OPTIONS.COLOR_4:
				break;		
		}
		// Every id reaches SetColor unchanged, including 5 and 6, which have no enum names.
		ColorTheme.SetColor(actionID);
		anim_options.SetTrigger ("colors_hide");
		anim_colorOptions.SetTrigger ("menu");
		// Returns Escape handling to the options screen, so the next Escape leaves options rather
		// than this panel.
		optControllerScript.SetOptionsScreenActive(true);
		isOptionsColorScreenActive = false;
		button_back_1.GetComponent<ColorChange>().ChangeColor();
		button_back_2.GetComponent<ColorChange>().ChangeColor();

	}


	private void DisableTouch()
	{
		enableTouch = false;
		StartCoroutine(EnableTouch());
	}

	private IEnumerator EnableTouch()
	{
		yield return new WaitForSeconds(1.0f);
		enableTouch = true;
	}

	public void SetOptionsColorScreenActive (bool flag)
	{
		isOptionsColorScreenActive = flag;
	}

	/// <summary>
	/// Runs every frame but does nothing unless the color screen is marked active.
	/// </summary>
	void Update () 
	{
		if (!isOptionsColorScreenActive) return;

		// close color options screen
		if (Input.GetKeyDown(KeyCode.Escape)) buttonPressedAction(-1);
	}



}
