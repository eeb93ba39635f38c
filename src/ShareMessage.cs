/*
 * Shows one of eight short share prompts, picked at random when the object starts; an integer
 * Random.Range excludes its upper bound, so any index from 0 to 7 can come up.
 */
using UnityEngine;

using UnityEngine.UI;

public class ShareMessage : MonoBehaviour 
{
    public Text t_text;

    string[] shareMessages = { "Tell the world!", "Brag about it!", "Tell friends!", "Show off!", "Share win!", "Scream victory!", "Rejoice triumph!", "Spread the joy!" };

    void Start()
    {
        int randIndex = Random.Range(0, shareMessages.Length);
        string message = shareMessages[randIndex];

        t_text.text = message;
    }
}
