/*
 * Holds the game's UI text and fonts as static tables indexed by the enums declared here. A
 * GAME_STRING value indexes the active string array, and a GAME_FONTS value indexes a font list
 * loaded from Resources. Awake selects English and loads the fonts, so GetFont depends on an
 * instance having woken first. SetLanguage can later swap the active table. A lookup past the end
 * of a shorter table falls back to the English one, which must stay in the same order as
 * GAME_STRING.
 */
using UnityEngine;
using System.Collections;

public class GameStrings : MonoBehaviour
{
	/// <summary>
	/// Member order must match strings_ENG entry for entry; END equals the number of English
	/// strings and bounds GetGameString.
	/// </summary>
	public enum GAME_STRING
	{
		STR_BUTTON_START = 0,
		STR_BUTTON_OPTIONS,
		STR_BUTTON_RATE,
		STR_BUTTON_SHARE,
		STR_BUTTON_LIKE,
		STR_LABEL_SELECT_GROUP,
		STR_LABEL_OTHER_GAMES,
		STR_BUTTON_GROUP,
		STR_LABEL_SELECT_STAGE,
		STR_BUTTON_OPT_ADD_HINTS,
		STR_BUTTON_OPT_ADD_PUZZLES,
		STR_BUTTON_OPT_SOUND,
		STR_BUTTON_OPT_COLORS,
		STR_BUTTON_OPT_RULES,
		STR_BUTTON_OPT_RATE,
		STR_BUTTON_OPT_SHARE,
		STR_BUTTON_OPT_FEEDBACK,
		STR_BUTTON_OPT_LIKE,
		STR_BUTTON_OPT_RESET_GAME,
		STR_LABEL_SELECT_COLOR,
		STR_BUTTON_COLOR_BLUE,
		STR_BUTTON_COLOR_RED,
		STR_BUTTON_COLOR_BROWN,
		STR_BUTTON_COLOR_GREEN,
		STR_BUTTON_COLOR_ORANGE,
		STR_BUTTON_COLOR_GRAY,
		STR_BUTTON_COLOR_PURPLE,
		STR_LABEL_GAME_ADDITIONS,
		STR_BUTTON_STORE_ADD_HINT,
		STR_BUTTON_STORE_UNLIMITED_HINT,
		STR_BUTTON_STORE_ADD_PUZZLES,
		STR_BUTTON_STORE_RESTORE,
		STR_BUTTON_GAME_QUIT,
		STR_BUTTON_GAME_RESET,
		STR_BUTTON_GAME_HINT,
		STR_BUTTON_GAME_SWAP,
		STR_BUTTON_GAME_REPLAY_TITLE,
		STR_BUTTON_GAME_REPLAY,
		STR_BUTTON_GAME_PUZZLE_BY,
		STR_DIALOG_BUTTON_YES,
		STR_DIALOG_BUTTON_NO,
		STR_DIALOG_BUTTON_CANCEL,
		STR_DIALOG_TITLE_RATE,
		STR_DIALOG_MSG_RATE,
		STR_DIALOG_BUTTON_RATE,
		STR_DIALOG_BUTTON_RATE_LATER,
		STR_DIALOG_BUTTON_RATE_NEVER,
		STR_DIALOG_TITLE_QUIT,
		STR_DIALOG_MSG_QUIT,
		STR_DIALOG_TITLE_RESET,
		STR_DIALOG_MSG_RESET,
		STR_DIALOG_TITLE_HINT,
		STR_DIALOG_MSG_HINT,
		STR_DIALOG_MSG_HINT_AD,
		STR_DIALOG_BUTTON_HINT,
		STR_DIALOG_BUTTON_HINT_AD,
		STR_WIN_TIME,
		STR_WIN_AUTHOR,
		STR_WIN_AMAZING,
		STR_WIN_CONGRATS,
		STR_WIN_WELL_DONE,
		STR_WIN_FANTASTIC,
		STR_WIN_INCREDIBLE,
		STR_WIN_DANDY,
		STR_WIN_FABULOUS,
		STR_WIN_SUPERB,
		STR_WIN_AWESOME,
		STR_WIN_GREAT,
		STR_WIN_EXCELLENT,
		STR_WIN_WICKED,
		STR_WIN_BEAUTIFUL,
		STR_WIN_BRILLIANT,
		STR_WIN_NICE,
		STR_WIN_RADICAL,
		STR_WIN_KILLER,
		STR_WIN_GROOVY,
		STR_WIN_OUTSTANDING,
		STR_WIN_WOW,
		STR_WIN_DAZZLING,
		STR_WIN_DELIGHTFUL,
		STR_WIN_DIVINE,
		STR_WIN_MIGHTY,
		STR_WIN_SMOOTH,
		STR_WIN_SPLENDID,
		END
	}
	
	public enum GAME_FONTS
	{
		FONT_BUTTONS = 0,
		FONT_DIALOG_BOX,
		END
	}
	
	public enum GAME_IDIOM
	{
		GAME_IDIOM_ENGLISH = 0,
		GAME_IDIOM_SPANISH,
		END
	}

	static GameStrings instance = null;
	public static GameStrings Instance{
		get { return instance; }
	}

	/// <summary>
	/// Holds the last id accepted by SetLanguage; Awake does not set it, so it stays 0 (English)
	/// until a call is made.
	/// </summary>
	public static int currentIdiom;
	/// <summary>
	/// The active string table; it is null until Awake or SetLanguage assigns it.
	/// </summary>
	public static string[] currentList;

	// Has the default idiom of English
	public static string[] strings_ENG = new string[]
	{
		"START",
		"OPTIONS",
		"RATE",
		"SHARE",
		"LIKE",
		"SELECT GROUP",
		"OTHER GAMES BY",
		"Group",
		"SELECT STAGE",
		"ADD HINTS…",
		"MORE PUZZLES…",
		"SOUND EFFECTS",
		"CHANGE COLORS",
		"HOW TO PLAY",
		"RATE GAME",
		"SHARE GAME",
		"SEND FEEDBACK",
		"LIKE ON FACEBOOK",
		"RESET GAME",
		"SELECT COLOR",
		"Blue",
		"Red",
		"Brown",
		"Green",
		"Orange",
		"Gray",
		"Purple",
		"GAME ADDITIONS",
		"ADDITIONAL HINT",
		"UNLIMITED HINTS",
		"ADD MORE GROUPS",
		"RESTORE PURCHASES",
		"QUIT",
		"RESET",
		"HINT",
		"SWAP",
		"This stage has been completed. What would you like to do?",
		"REPLAY",
		"by:",
		"YES",
		"NO",
		"CANCEL",
		"Rate Game",
		"Hope you are Enjoying the game. Your rating would mean a lot to us. Please take a moment to review Clue Word.",
		"Rate Game",
		"Ask me later",
		"Never",
		"ABANDON STAGE",
		"Save progress and abandon stage?",
		"RESET STAGE",
		"Erase answers and reset puzzle?",
		"ACTIVATE HINT",
		"Reveal a letter of unsolved answers?",
		"View an advertisement to reveal hint?",
		"SHOW HINT",
		"VIEW AD",
		"Time:",
		"Author:",
		"AMAZING!",
		"CONGRATS!",
		"WELL DONE!",
		"FANTASTIC!",
		"INCREDIBLE!",
		"DANDY!",
		"FABULOUS!",
		"SUPERB!",
		"AWESOME!",
		"GREAT!",
		"EXCELLENT!",
		"WICKED!",
		"BEAUTIFUL!",
		"BRILLIANT!",
		"NICE!",
		"RADICAL!",
		"KILLER!",
		"GROOVY!",
		"OUTSTANDING!",
		"WOW!",
		"DAZZLING!",
		"DELIGHTFUL!",
		"DIVINE!",
		"MIGHTY!",
		"SMOOTH!",
		"SPLENDID!"
	};
	
	// Spanish idiom
	public static string[] strings_ESP = new string[]
	{
		"Empezar",
		"Opciones"
	};
	
	// Fonts for specific usages
	private static string[] fontNames = new string[]
	{
		"fonts/grilledcheese_btn_toasted",
		"fonts/helsinki"
	};
	
	/// <summary>
	/// Filled in GAME_FONTS order by InitFontList, so a font id indexes it directly.
	/// </summary>
	private static ArrayList fontList;

	void Awake()
	{
		// Awake resets the table to English, so a SetLanguage call made before this component
		// wakes is overwritten.
		currentList = strings_ENG;
		
		// Initialize the list of possible fonts
		InitFontList();
	}

	// Set the language ideally before any other scene is created
	public static void SetLanguage(int langId)
	{
		// An id at or past END is rejected and leaves the current table and idiom unchanged.
		if(langId >= (int)GAME_IDIOM.END)
		{
			print("------ LANGUAGE NOT SET");
			return;
		}
	
		currentIdiom = langId;
		
		switch(currentIdiom)
		{
			case (int)GAME_IDIOM.GAME_IDIOM_ENGLISH:
			{
				print("------ LANGUAGE SET: ENGLISH");
				currentList = strings_ENG;
			} break;
		
			case (int)GAME_IDIOM.GAME_IDIOM_SPANISH:
			{
				print("------ LANGUAGE SET: ESPAÑOL");
				currentList = strings_ESP;
			} break;
		}
	}

	public static string GetGameString(int stringID)
	{
		// Ids at or past END return a visible placeholder. Below that, with Spanish active, id 0
		// returns the Spanish entry. Id 5 is past Spanish's two entries, so it yields the English
		// SELECT GROUP.
		if(stringID >= (int)GAME_STRING.END)
		{
			print("------ COULD NOT GET STRING!");
			return "-err-";
		}
		
		// a table without this string falls back to English
		if(stringID >= currentList.Length) return strings_ENG[stringID];
		return currentList[stringID];
	}
	
	// Fonts
	static void InitFontList()
	{
		// Recreated on every Awake, so each instance that wakes reloads both fonts from Resources.
		fontList = new ArrayList();
		
		// Add all fonts
		fontList.Add((Font)Resources.Load(fontNames[(int)GAME_FONTS.FONT_BUTTONS]));
		fontList.Add((Font)Resources.Load(fontNames[(int)GAME_FONTS.FONT_DIALOG_BOX]));
	}
	
	public static Font GetFont(int fontID)
	{
		// An id at or past END gives null, which callers must handle.
		if(fontID >= (int)GAME_FONTS.END)
		{
			print("------ COULD NOT GET FONT!");
			return null;
		}
		
		// A Resources path that failed to load leaves a null entry, and null comes back here.
		return (Font)fontList[fontID];
	}
}
