/*
 * Holds a color palette in static fields shared by all callers: for each index 0–6, a plain color,
 * a top/bottom gradient pair and a localized name. Awake builds the color and gradient lists and
 * keeps the object across scene loads. Start reads the saved index from StageInfo and builds the
 * names. SetColor changes the index, repaints the BackgroundGradient and saves the index back, and
 * the static getters read the lists directly, so they need Awake (and, for names, Start) to have
 * run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColorTheme : MonoBehaviour {
	
	/// <summary>
	/// A top and bottom color pair describing one background gradient.
	/// </summary>
	public class GradientColor {
		public Color top;
		public Color bottom;
	}
    
	/// <summary>
	/// Filled by Awake in the same index order as colorList, so one index selects matching entries
	/// in both.
	/// </summary>
	private static List<GradientColor> backgroundColors;
	private static string[] colorNames;
	/// <summary>
	/// A non-generic ArrayList stores each Color boxed, so the getters cast entries back to Color.
	/// </summary>
	private static System.Collections.ArrayList colorList;
	
	private static ColorTheme instance = null;
	public static ColorTheme Instance { get { return instance; } }
	
	/// <summary>
	/// Index into the lists. Being public and static, code outside this class can change it without
	/// the checks in SetColor.
	/// </summary>
	public static int currentColor = 0;

	//Regular colors
	static Color color_0 = new Color(18f/255f, 171f/255f, 199f/255f);
	static Color color_1 = new Color(0.875f, 0.37316176f, 0.37316176f);
	static Color color_2 = new Color(0.4044118f, 0.3122297f, 0.3122297f);
	static Color color_3 = new Color(0.40873703f, 0.5147059f, 0.40946785f);
	static Color color_4 = new Color(0.9338235f, 0.68985504f, 0.16479237f);
	static Color color_5 = new Color(98f/255f, 98f/255f, 98f/255f);
	static Color color_6 = new Color(0.41058037f, 0.23907872f, 0.4852941f);
	
	static Color color_0_button = new Color(0.7f, 0.70588255f, 0.78039217f);

	static Color color_1_button = new Color(0.7f, 0.7316176f, 0.37316176f);
	static Color color_2_button = new Color(0.1f, 0.12229693f, 0.3122297f);
	static Color color_3_button = new Color(0.8f, 0.14705896f, 0.40946785f);
	static Color color_4_button = new Color(0.9f, 0.8985504f, 0.16479237f);
	static Color color_5_button = new Color(0.3f, 0.8431373f, 0.38431373f);

	static Color color_6_button = new Color(0.4f, 0.3f, 0.4852941f);
	
	static Color color_0_top = new Color(0f/255f, 210f/255f, 255f/255f);
	static Color color_0_bot = new Color(58f/255f, 123f/255f, 213f/255f);
	
	static Color color_1_top = new Color(255f/255f, 107f/255f, 109f/255f);
	static Color color_1_bot = new Color(211f/255f, 48f/255f, 100f/255f);
	
	static Color color_2_top = new Color(154f/255f, 89f/255f, 68f/255f);
	static Color color_2_bot = new Color(80f/255f, 44f/255f, 37f/255f);
	
	static Color color_3_top = new Color(114f/255f, 122f/255f, 23f/255f);
	static Color color_3_bot = new Color(65f/255f, 77f/255f, 11f/255f);
	
	static Color color_4_top = new Color(255f/255f, 200f/255f, 55f/255f);
	static Color color_4_bot = new Color(225f/255f, 128f/255f, 8f/255f);
	
	static Color color_5_top = new Color(96f/255f, 108f/255f, 136f/255f);
	static Color color_5_bot = new Color(63f/255f, 76f/255f, 106f/255f);
	
	static Color color_6_top = new Color(170f/255f, 7f/255f, 107f/255f);
	static Color color_6_bot = new Color(97f/255f, 4f/255f, 95f/255f);
	
	void Awake() {
		// Keeps this object alive across scene loads. Each Awake rebuilds the static lists, so a
		// later instance replaces them with the same contents.
		DontDestroyOnLoad(gameObject);
		colorList = new System.Collections.ArrayList();
		colorList.Add (color_0);
		colorList.Add (color_1);
		colorList.Add (color_2);
		colorList.Add (color_3);
		colorList.Add (color_4);
		colorList.Add (color_5);
		colorList.Add (color_6);
	GradientColor color0 = new GradientColor();
	GradientColor color1 = new GradientColor();
	GradientColor color2 = new GradientColor();
	GradientColor color3 = new GradientColor();
        GradientColor color4 = new GradientColor();
        GradientColor color5 = new GradientColor();
        GradientColor color6 = new GradientColor();
        
	color0.top = color_0_top;
	color0.bottom = color_0_bot;
	
	color1.top = color_1_top;
	color1.bottom = color_1_bot;
	
	color2.top = color_2_top;
	color2.bottom = color_2_bot;
	
	color3.top = color_3_top;
	color3.bottom = color_3_bot;
	
	color4.top = color_4_top;
	color4.bottom = color_4_bot;
	
	color5.top = color_5_top;
	color5.bottom = color_5_bot;
	
	color6.top = color_6_top;
	color6.bottom = color_6_bot;
	
	backgroundColors = new List<GradientColor>();
	backgroundColors.Add(color0);
	backgroundColors.Add(color1);
	backgroundColors.Add (color2);
	backgroundColors.Add (color3);
	backgroundColors.Add (color4);
	backgroundColors.Add (color5);
	backgroundColors.Add (color6);
	}
	
	void Start () {
		
		GameObject l_gameObject = GameObject.Find("LoadStageInfo");
		
		if (l_gameObject == null) {
			print("***** stageInfo NOT FOUND!");
			return;
		}
		StageInfo stageInfoScript = l_gameObject.GetComponent<StageInfo>();
		
		if(stageInfoScript == null) {
			print("***** stageInfoScript NOT FOUND!");
			return;
		}
		
		// Restores the saved background index so the getters start on the stored theme.
		currentColor = stageInfoScript.getBGColor ();

		// Names follow the list order (blue, red, brown, green, orange, gray, purple), so
		// colorNames[i] labels index i.
		colorNames = new string[] { GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_BUTTON_COLOR_BLUE), GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_BUTTON_COLOR_RED), GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_BUTTON_COLOR_BROWN), GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_BUTTON_COLOR_GREEN), GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_BUTTON_COLOR_ORANGE), GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_BUTTON_COLOR_GRAY), GameStrings.GetGameString((int)GameStrings.GAME_STRING.STR_BUTTON_COLOR_PURPLE)};

	}
	
	public static void SetColor(int colorID) {
		
		// Calls made before Awake has built colorList are ignored.
		if (colorList == null) {
			print("***** ColorTheme NOT INITIALIZED... IGNORING!");
			return;
		}
		
		GameObject l_gameObject = GameObject.Find("LoadStageInfo");
		if (l_gameObject == null) {
			print("***** stageInfo NOT FOUND!");
			return;
		}
		StageInfo stageInfoScript = l_gameObject.GetComponent<StageInfo>();
		
		if(stageInfoScript == null) {
			print("***** stageInfoScript NOT FOUND!");
			return;
		}

		// IDs at or beyond the list count of 7 are ignored. E.g. SetColor(3) updates currentColor,
		// repaints the background and saves 3 to StageInfo, while SetColor(9) changes nothing. The
		// index is saved even when no BackgroundGradient is found.
		if (colorID < colorList.Count) {
			currentColor = colorID;
			BackgroundGradient localBG = FindObjectOfType<BackgroundGradient>();
			if (localBG != null) {
				localBG.SetBackgroundGradient(currentColor);
			}
			else {
				print("***** BackgroundGradient NOT FOUND!");
			}
			stageInfoScript.setBGColor(currentColor);
		}
	}

	public static Color GetCurrentColor() {
		// Unboxes the stored Color. Throws if called before Awake has built the list, or with an
		// index outside 0–6.
		return (Color)colorList[currentColor];
	}
	
	public static Color GetCurrentColorID() {
		return (Color)colorList[currentColor];
	}

	public static Color GetColor(int colorID) {
		return (Color)colorList[colorID];
	}

	public static string GetColorName(int colorID) {
		// colorNames is only set in Start, so this needs Start to have run.
		return colorNames[colorID];
	}
	public static GradientColor GetCurrentGradientColor()
	{
		return backgroundColors[currentColor];
	}
	public static Color GetGradientColor_top(int colorID)
	{
		// Before Awake builds the gradient list, returns white here (and black for the bottom
		// color) instead of failing.
		if( backgroundColors == null ) {
			return Color.white;
		}
		return backgroundColors[colorID].top;
	}
	public static Color GetGradientColor_bottom(int colorID)
	{
		if( backgroundColors == null ) {
			return Color.black;
		}
		return backgroundColors[colorID].bottom;
	}

}
