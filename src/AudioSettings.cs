/*
 * Holds the sound on/off switch. Start loads the saved setting from the shared stage record and
 * only updates the icons. ToggleSoundOption flips the setting and SetSound applies it: SetSound
 * sets AudioListener.volume to 0 or 1, plays the effect only when turning sound on, swaps the
 * images, and saves the setting back.
 */
using UnityEngine;

using UnityEngine.UI;

public class AudioSettings : MonoBehaviour
{
    public Image audio_on;
    public Image audio_off;

    private StageInfo stageInfoScript;

    public AudioSource au_soundEffect;

    private bool isAudioOn = true;

    private void Awake()
    {
        if (audio_on == null)
        {
            print("***** audio_on NOT SET!");
            return;
        }

        if (audio_off == null)
        {
            print("***** audio_off NOT SET!");
            return;
        }
    }

    private void Start()
    {
        GameObject loadStageObj = GameObject.Find("LoadStageInfo");

        if (loadStageObj == null)
        {
            print("*** COULD NOT GET STAGE INFO SCRIPT!");
        }
        else
        {
            stageInfoScript = loadStageObj.GetComponent<StageInfo>();

            // receive the PREVIOUS ANSWER
            isAudioOn = stageInfoScript.isAudioOn();

            SetToggleImage();
        }
    }

    public void SetSound()
    {
        // Volume is zeroed first and raised to 1 only when sound is on, so every path ends at
        // exactly 0 or 1.
        AudioListener.volume = 0;

        if (isAudioOn)
        {
            AudioListener.volume = 1; // SOUND ON

            // The effect plays after the volume is already 1, so it is heard; turning sound off
            // plays nothing.
            if (au_soundEffect != null)
            {
                // play sound effect
                // let them hear the sound of you turning on the sound
                au_soundEffect.Play();
            }
            else
            {
                print("****** au_soundEffect IS NOT SET!");
            }
        }

        // set image
        SetToggleImage();

        // CALL SAVE OPTIONS!

        // save the CURRENT SETTING
        stageInfoScript.setAudioOn(isAudioOn);
        stageInfoScript.Save();
    }

    public void ToggleSoundOption()
    {
        // we have to toggle against it's prev value

        isAudioOn = !isAudioOn;

        SetSound();
    }

    /// <summary>
    /// The off icon is the default and changes only when sound is on, so exactly one image is
    /// enabled.
    /// </summary>
    private void SetToggleImage()
    {
        // SET OFF
        audio_on.enabled = false;
        audio_off.enabled = true;

        if (isAudioOn == true)
        {
            audio_on.enabled = true;
            audio_off.enabled = false;
        }
    }
}
