using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an editor error by activating its own GameObject and setting the message text.
/// </summary>
public class Editor_Error : MonoBehaviour
{
    public Text t_errorMessage;

    private void Awake()
    {
        if(t_errorMessage == null)
        {
            print("***** t_errorMessage NOT SET");
        }
    }

    public void InitErrorMessage(string text)
    {
        gameObject.SetActive(true);
        t_errorMessage.text = text;
    }
}
