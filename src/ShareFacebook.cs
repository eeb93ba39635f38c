/*
 * Starts a login through FB_Manager, keeps the message and link, and posts once a session is open:
 * Update launches one delayed post whenever the logged-in flag is set and nothing has been posted
 * yet. The session-opened and login-failed events both reset the posted flag, so each new session
 * posts again.
 */
using UnityEngine;
using System.Collections;

using Prime31;

public class ShareFacebook : MonoBehaviour 
{
	private FB_Manager fb_manager;
	private FB_Listener fb_listener;

	string t_link;
	string t_message;

	bool isLoggedIntoFacebook;
	bool isPosted;

	bool isForSharePuzzle;

	void Start()
	{
		fb_manager = gameObject.GetComponent<FB_Manager>();
		fb_listener = gameObject.GetComponent<FB_Listener>();
	}

	public void InitiateFacebook(string message, string link, bool postPreview)
	{
		fb_manager.LogIn();
		
		t_link = link;
		t_message = message;

		isLoggedIntoFacebook = FacebookCombo.isSessionValid();
		isPosted = false;

		isForSharePuzzle = postPreview;
	}

	void Update()
	{
		// isPosted is set in the same frame the coroutine starts, so only one post is queued; that
		// post runs one second later.
		if ((isLoggedIntoFacebook) && (!isPosted))
		{
			StartCoroutine(AttemptPost());

			isPosted = true;
		}
	}

	IEnumerator AttemptPost()
	{
		yield return new WaitForSeconds(1f);

		fb_manager.SharePost(t_message, t_link ,isForSharePuzzle);
	}

	void OnEnable()
	{
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
	}


	void OnDisable()
	{
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
	}

	void sessionOpenedEvent()
	{
		isLoggedIntoFacebook = true;
		isPosted = false;
	}

	void loginFailedEvent(P31Error error)
	{
		isLoggedIntoFacebook = false;
		isPosted = false;
	}
}
