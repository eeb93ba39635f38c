/*
 * Spawns a fixed set of drifting letters as children, all moving up or all moving down as picked
 * once at start, and keeps the object alive across scene loads. Letters start inactive and switch
 * on one by one. ShiftLetters nudges them all sideways, and StopSplashLetterEffect destroys them
 * so that LoadLetters can spawn a new set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplashLetterEffect : MonoBehaviour 
{
    public enum SPLASH_MODE
    {
        MOVE_UP,
        MOVE_DOWN,
    }

    public enum SPLASH_SHIFT
    {
        SHIFT_LEFT,
        SHIFT_RIGHT,
        SHIFT_UP,
        SHIFT_DOWN,
    }

    int splashMode = (int)SPLASH_MODE.MOVE_UP;

    public GameObject splashLetter;

    bool lettersLoaded;
    int letterCount = 40;

    void Start()
    {
        // An integer Random.Range excludes 2, so this is 0 or 1, and each value maps to one
        // direction.
        splashMode = Random.Range(0, 2);
        if (splashMode == 1)
        {
            splashMode = (int)SPLASH_MODE.MOVE_DOWN;
        }
        else
        {
            splashMode = (int)SPLASH_MODE.MOVE_UP;
        }

        LoadLetters();
        DontDestroyOnLoad(this);
    }

    public void StopSplashLetterEffect()
    {
        UnloadLetters();
    }

    public void ShiftLetters(int shiftLetterDirection)
    {
        foreach (Transform letter in gameObject.transform)
        {
            letter.gameObject.GetComponent<SplashLetter>().ShiftLetters(shiftLetterDirection);
        }
    }

    public void LoadLetters()
    {
        // Guards against spawning a second set; UnloadLetters clears the flag.
        if (lettersLoaded)
        {
            return;
        }

        float intervalTime = 1.0f;
        float intervalIncrement = 0.125f;

        List<GameObject> letters = new List<GameObject>();
        for(int ctr=0; ctr < letterCount; ctr++)
        {
            GameObject go = Instantiate(splashLetter);
            go.transform.SetParent(gameObject.transform, false);
            go.GetComponent<SplashLetter>().InitSplashLetter(splashMode);
            go.SetActive(false);
            letters.Add(go);
        }
        
        // Staggered start: the first letter appears after 1 second and each next one 0.125 seconds
        // later, so with 40 letters the last appears at 5.875 seconds.
        foreach(GameObject letter in letters)
        {
            StartCoroutine(ActivateLetter(letter, intervalTime));
            intervalTime += intervalIncrement;
        }

        lettersLoaded = true;
    }

    IEnumerator ActivateLetter(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        // The letter may have been destroyed by UnloadLetters before its delay ends.
        if (go != null)
        {
            go.SetActive(true);
        }
    }

    void UnloadLetters()
    {
        foreach (Transform letter in transform)
        {
            Destroy(letter.gameObject);
        }

        lettersLoaded = false;
    }
}
