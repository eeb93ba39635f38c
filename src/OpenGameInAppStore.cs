using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class OpenGameInAppStore : MonoBehaviour
{
	public bool availableAndroid;
	
	public string m_appID_IOS = string.Empty; // iOS app ID, warning hide the last bit, Apple will reject submission with it in!
	public string m_appID_Android = "com.obverio.pebbleJump"; // Android bundle ID
	
    void Start()
    {
		// if this ad is not available for this platform, then destroy this game object...
		if(availableAndroid == false)
		{
			Destroy ( this.gameObject );
		}
    }
    
    public void buttonPressedAction()
    {
		// get the name of this game object...
		string gameObjectName = this.gameObject.name;
		
		// log the external game ad event...
		string analyticsEvent = "Advertised Games by Obverio";
		
		Dictionary<string, object> paramsDic = new Dictionary<string, object>();
		paramsDic.Add("Game Ad", gameObjectName);
		Analytics.CustomEvent(analyticsEvent, paramsDic);
		
		// play a button click sound...
		AudioSource audio = this.GetComponent<AudioSource>();
		
		if(audio != null)
		{
			audio.Play ();
		}
		
		// start the coroutine...
		StartCoroutine(Handle_LaunchAppStore());
    }
	
	IEnumerator Handle_LaunchAppStore()
	{
		// wait a short period...
		yield return new WaitForSeconds(0.125f);

		if(!Application.isEditor)
		{
			Application.OpenURL("market://details?id=" + m_appID_Android);
		}
		else
			Debug.Log("AppstoreTestScene:: Cannot view app in Editor.");
	}
}
