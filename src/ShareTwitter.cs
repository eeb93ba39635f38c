/*
 * Starts the Twitter plugin with the stored consumer keys and, once the plugin reports it is
 * initialized, shows the login dialog if nobody is logged in. The handler stays subscribed only
 * while the component is enabled.
 */
using UnityEngine;

using Prime31;

public class ShareTwitter : MonoBehaviour 
{
	static string consumerKey = "YOUR_TWITTER_CONSUMER_KEY";
    static string consumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
    static string imagePath = "http://www.studio.example/game/clueWord/cw_icon/promo.png";

    public void InitiateTwitter(string message)
    {
        TwitterCombo.init(consumerKey, consumerSecret);
    }

    private void twitterInitializedEvent()
    {
        if (!TwitterCombo.isLoggedIn())
        {
            TwitterCombo.showLoginDialog();
        }
    }

    void OnEnable()
    {
        TwitterManager.twitterInitializedEvent += twitterInitializedEvent;
    }
    void OnDisable()
    {
        TwitterManager.twitterInitializedEvent -= twitterInitializedEvent;
    }
}
