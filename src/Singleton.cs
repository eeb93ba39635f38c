/*
 * Keeps one persistent static instance. In Awake it builds the version label and sets the
 * free-build flag. In Start it compares that label with the version StageInfo reports, asks
 * StageInfo to update on any mismatch, and mutes audio if StageInfo says audio is off.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
	// Note: Check for updates on GameObject LoadStageInfo

	//Decimal Version
	public static float VERSION_NUM = 2;
	public static float VERSION_DECIMAL;
	public static float VERSION_SUB_DECIMAL = 1;
	public static string VERSION_ID;
	public static bool VERSION_IOS_FREE;

	public static Singleton Instance {
		get {
			return instance;
		}
	}

	public static string GetVersionString()
	{
		return VERSION_ID;
	}

	private static Singleton instance;

	// Use this for initialization
	void Awake()
	{
		// Each Awake overwrites instance, so Instance returns the copy that woke most recently.
		instance = this;
		DontDestroyOnLoad(gameObject);

		// With VERSION_NUM 2, VERSION_DECIMAL at its default 0 and VERSION_SUB_DECIMAL 1, this
		// gives "Version 2.0.1".
		VERSION_ID = "Version " + VERSION_NUM + "." + VERSION_DECIMAL + "." + VERSION_SUB_DECIMAL;

		//patch: no longer responsive?
		Input.multiTouchEnabled = false;

		string theBundleID = Application.bundleIdentifier;


		VERSION_IOS_FREE = true;


	}

	void Start()
	{

		CheckVersion();
		InitAudioSetting();
	}

	void CheckVersion()
	{
		GameObject obj = GameObject.Find("LoadStageInfo");
		StageInfo stageInfoScript = obj.GetComponent<StageInfo>();
		if (stageInfoScript == null) { print("*** COULD NOT GET STAGE INFO SCRIPT!"); return; }
        float app_versionNum = stageInfoScript.getVersion_number();
        float app_versionDecimal = stageInfoScript.getVersion_decimal();
        float app_versionSubDecimal = stageInfoScript.getVersion_subdecimal();

		string ver_id_from_save = ("Version " + app_versionNum + "." + app_versionDecimal + "." + app_versionSubDecimal);
		// The versions are compared as text, so any difference, older or newer, triggers the
		// StageInfo update.
		if (ver_id_from_save != VERSION_ID)
		{
			stageInfoScript.UdpateGameToLatestVersion();
		}

	}

	public static void InitAudioSetting()
	{
		GameObject obj = GameObject.Find("LoadStageInfo");
		StageInfo stageInfoScript = obj.GetComponent<StageInfo>();
		if (stageInfoScript == null) { print("*** COULD NOT GET STAGE INFO SCRIPT!"); return; }

		// This only lowers the volume; when audio is on, the volume is left as it is.
		if (stageInfoScript.isAudioOn() == false)
		{
			AudioListener.volume = 0f;
		}
	}

}
