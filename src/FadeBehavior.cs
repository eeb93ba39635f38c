/*
 * Keeps an overlay hidden until Fade activates it and fires the fade_in or fade_out trigger on
 * animController.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeBehavior : MonoBehaviour {
    public Animator animController;

    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void Fade(bool fadeIn)
    {
        gameObject.SetActive(true);

        if (fadeIn == true)
        {
            animController.SetTrigger("fade_in");
        } else
        {
            animController.SetTrigger("fade_out");
        }

    }
}
