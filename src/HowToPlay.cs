/*
 * On wake, spawns a copy of the assigned fade prefab and keeps its FadeBehavior; with no prefab
 * assigned it only logs.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour 
{
	public GameObject gameObject_screenFade;	// use the dialog box fade effect
	private FadeBehavior fade;

	private void Awake()
	{
		if (gameObject_screenFade == null)
		{
			print ("****** gameObject_screenFade NOT SET!");
			return;
		}
		
		InitFade();
	}
	
	private void InitFade()
	{
		GameObject go = Instantiate(gameObject_screenFade);
		fade = go.GetComponent<FadeBehavior>();
	}
}
