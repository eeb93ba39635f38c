/*
 * Spawns 40 hidden letter objects from the splashLetter prefab as children, all set up with one
 * shared random mode of 0 or 1. Staggered coroutines then reveal them one by one, the first after
 * 1 second and each next one 0.075 seconds later. SetEnd tells every tracked letter to fade out
 * and destroys this object 2 seconds later, which also removes its children.
 */
using UnityEngine;
using System.Collections;

public class SplashLetterEffect_win : MonoBehaviour
{

int splashMode;

public GameObject splashLetter;
/// <summary>
/// Every letter created here is added to this list so that SetEnd can reach it.
/// </summary>
ArrayList letterConffetti;

	// Use this for initialization
	void Start ()
	{

		float waitTime = 1.0f;
		float increment = 0.075f;
		// The integer Random.Range excludes its upper bound, so this yields only 0 or 1.
		splashMode = Random.Range(0,2);
                letterConffetti = new ArrayList();
		InitLetters();
		// This relies on InitLetters having just added 40 entries, so both loop counts must stay
		// equal. Letter i appears at about 1.0 + 0.075*i seconds, so the last one (i = 39) appears
		// at about 3.925 s.
		for (int i = 0;i < 40;i++)
		{
        	GameObject letter = (GameObject)letterConffetti[i];
        	StartCoroutine(DisplaySplashLetter(waitTime, letter));
        	waitTime += increment;
        }
	}

	void InitLetters()
	{
		for (int i = 0;i < 40;i++)
		{
        	GameObject letter = (GameObject)Instantiate(splashLetter);
        	// Passing false keeps the prefab's local position and scale relative to this object.
        	letter.transform.SetParent(gameObject.transform, false);
        	letter.GetComponent<SplashLetter_win>().InitSplashLetter(splashMode);
        	// The letter stays inactive, so its Update does not run until DisplaySplashLetter
        	// enables it.
        	letter.SetActive(false);
        	letterConffetti.Add(letter);
        }
	}

	IEnumerator DisplaySplashLetter(float waitTime, GameObject go)
	{
		yield return new WaitForSeconds(waitTime);
		go.SetActive(true);

	}

	/// <summary>
	/// Makes one letter after a delay and shows it at once. It is added to the list so that SetEnd
	/// also fades it.
	/// </summary>
	IEnumerator CreateSplashLetter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

        GameObject go = (GameObject)Instantiate(splashLetter);
        go.transform.SetParent(gameObject.transform, false);
        go.GetComponent<SplashLetter_win>().InitSplashLetter(splashMode);
        letterConffetti.Add(go);
        

	}

	public void StopSplashLetterEffect()
	{
		Destroy(this.gameObject);
	}
	public void SetEnd()
	{
		for (int i = 0;i < letterConffetti.Count;i++)
		{
			((GameObject)letterConffetti[i]).GetComponent<SplashLetter_win>().kill = true;
		}
		StartCoroutine(Finish());
	}
	
	IEnumerator Finish()
	{
		yield return new WaitForSeconds(2.0f);
		Destroy(this.gameObject);
	}
}
