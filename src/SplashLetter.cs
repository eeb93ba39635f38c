/*
 * Animates one splash letter in a loop. ResetLetter gives it a random glyph, scale, peak opacity,
 * position and vertical speed, and Update grows it, fades it in, then fades it out while it
 * drifts, resetting it once opacity falls near zero.
 */
using UnityEngine;
using System.Collections;

public class SplashLetter : MonoBehaviour 
{
    float newSize;
	float newAlpha;
	float speed;

	float size_start = 1.0f;
    float size_end = 1.0f;

	float alpha_end = 196.0f;

	int mode = 1;

    public TextMesh letter;

    int splashMode;

	float delay = 0.325f;
	bool shiftLetters;
	bool shiftLeft;
	float xAxisIncrement;

	public void InitSplashLetter(int effectMode){

        splashMode = effectMode;

		ResetLetter ();
	}

	void Update () 
	{		
		// newSize keeps accumulating and is added to the current scale every frame, so growth
		// speeds up over the letter's life.
		newSize += Time.deltaTime * 0.00002f;
        float tempSize = newSize + letter.transform.localScale.x;
        letter.transform.localScale = new Vector2(tempSize, tempSize);

		if(mode > 0) {

			// Fade-in lasts until the scale reaches half of size_end. A letter that starts at 0.07
			// with a size_end of 0.10 switches at once and, still at alpha 0, is reset in the same
			// frame.
			if (tempSize >= size_end / 2f) {
				mode = -1;
			}
			else{
                newAlpha += 0.005f * mode;
            }
		}
		 else{
            newAlpha = Mathf.Lerp(newAlpha, 0f, 2f * Time.deltaTime);
		}

		if(newAlpha > alpha_end){
			newAlpha = alpha_end;
		}

        newAlpha = (float)System.Math.Round(newAlpha, 6);

        letter.color = new Color(1, 1, 1, newAlpha);

        letter.transform.localPosition = new Vector3( letter.transform.localPosition.x, letter.transform.localPosition.y + speed, 500f);

		if (shiftLetters) {
			Shift(shiftLeft);
		}

		if (newAlpha <= 0.0025f) {
			ResetLetter();
		}
	}

	void ResetLetter()
	{        
		mode = 1;

		newSize = 0;
		newAlpha = 0;

		string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		string randLetter = alphabet[Random.Range(0, alphabet.Length)].ToString();
        letter.text = randLetter;

		// Integer ranges give a start scale of 0.025 to 0.07, an end scale of 0.10 to 0.19, a peak
		// alpha of 16 to 47 out of 255, and a speed of 0.00375 to 0.01425 units per frame.
		size_start = Random.Range (5, 15) * 0.005f;
		size_end = Random.Range (10, 20) * 0.01f;

        letter.transform.localScale = new Vector2(size_start, size_start);

		alpha_end = Random.Range (16, 48) / 255f;
        letter.color = new Color(1, 1, 1, 0f);

		float vertExtent = Camera.main.orthographicSize;
		// The horizontal range is 1.25 times the half-width of the main camera's orthographic
		// view, so some letters start off the sides.
		float horzExtent = Camera.main.aspect * vertExtent * 1.25f;

		float randPosX = Random.Range(-horzExtent, horzExtent);
		float randPosY = Random.Range(-vertExtent, vertExtent);
        letter.transform.localPosition = new Vector3(randPosX, randPosY, 500f);

		speed = Random.Range (5, 20) * 0.00075f;

        switch (splashMode)
        {
            case (int)SplashLetterEffect.SPLASH_MODE.MOVE_UP:
                break;
            case (int)SplashLetterEffect.SPLASH_MODE.MOVE_DOWN:
                speed *= -1f;
                break;
        }
	}

	IEnumerator ResetShift(float delay){
		
		yield return new WaitForSeconds(delay);
		shiftLetters = false;
	}

	public void ShiftLetters(int shiftLetterDirection)
	{
		shiftLetters = true;

        switch (shiftLetterDirection)
        {
            case (int)SplashLetterEffect.SPLASH_SHIFT.SHIFT_LEFT:
                shiftLeft = true;
                break;
            case (int)SplashLetterEffect.SPLASH_SHIFT.SHIFT_RIGHT:
                shiftLeft = false;
                break;
            default:
                break;
        }

        // Coroutines cannot start on an inactive object, so the timed stop after 0.325 seconds is
        // scheduled only for active letters.
        if(this.gameObject.activeSelf)
        {
		    StartCoroutine (ResetShift (delay));
        }

		xAxisIncrement = 0.15f;
	}

	void Shift(bool left)
	{
		// The push starts at 0.15 units per frame and eases toward zero by 0.325 × deltaTime of
		// the remainder each frame.
		xAxisIncrement = Mathf.Lerp (xAxisIncrement, 0f, delay * Time.deltaTime);

		float xAxis = xAxisIncrement;

		if (left) {
			xAxis *= -1f;
		}

        letter.transform.localPosition = new Vector3(letter.transform.localPosition.x + xAxis, letter.transform.localPosition.y, 500f);

	}

}
