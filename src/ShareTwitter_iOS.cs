/*
 * Initializes the Android Twitter plugin with the keys and a callback address in Awake, then asks
 * for a login in Start if needed. ShareTwitter instead opens a tweet-intent page in the browser.
 */
using UnityEngine;

using Prime31;

public class ShareTwitter_iOS : MonoBehaviour 
{
    static string consumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
    static string consumerKey = "YOUR_TWITTER_CONSUMER_KEY";

    void Awake()
    {
        TwitterAndroid.init(consumerKey, consumerSecret, "http://www.studio.example");
    }

    // Use this for initialization
    void Start () 
    {
        if(!TwitterAndroid.isLoggedIn())
        {
            TwitterAndroid.showLoginDialog(false);
        }
    }

    public static void ShareTwitter(string text, string url)
    {
        string str = "https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(text) + "&url=" + System.Uri.EscapeDataString(url) + "&hashtags=obverio,clueword";

        Application.OpenURL(str);
    }
}
