/*
 * Each letter takes a random capital, scale, transparency, position and downward speed. Update
 * moves it by that speed once per frame, so its fall rate depends on frame rate. When it drops
 * below a limit just under the camera's lower edge, it respawns with new random values. Once kill
 * is set, it loses 0.05 alpha every frame. InitSplashLetter must run first, because speed starts
 * at zero.
 */
using UnityEngine;

public class SplashLetter_win : MonoBehaviour
{

float speed;
public TextMesh letter;
int splashMode;
float boundsY;
public bool kill = false;
float size_start = 1.0f;

	public void InitSplashLetter(int effectMode)
	{
		splashMode = effectMode;
		ResetLetter();
		// The limit is 10% of the half-height below the bottom. For example, with an orthographic
		// size of 5 the limit is -5.5.
		boundsY = -Camera.main.orthographicSize - Camera.main.orthographicSize * 0.1f;
	}

	// Update is called once per frame
	void Update ()
	{
		// Only y changes. Depth stays fixed at 500 on every frame.
		letter.transform.localPosition = new Vector3(letter.transform.localPosition.x, letter.transform.localPosition.y + speed, 500.0f);
		
		float yPos = letter.transform.localPosition.y;
		
		if (yPos < boundsY)
		{
			float camHeight = Camera.main.orthographicSize;
            float camWidth = Camera.main.aspect * camHeight ;
            float xPos = Random.Range(-camWidth, camWidth);
            
            ResetLetter();
		}

		// The starting alpha is at most 127/255, about 0.5, so a letter fades out within about 10
		// frames.
		if (kill) {
			Color col = letter.color;
			float alpha = col.a - 0.05f;
			letter.color = new Color (col.r, col.g, col.b, alpha);
		}
	}
	
	void ResetLetter(){

		string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		string currentChar = chars[Random.Range(0, chars.Length)].ToString();
        
		letter.text = currentChar;
        // The integers 8 to 21 give a scale from 0.04 to 0.105.
        size_start = (float)Random.Range(8,22) * 0.005f;
		letter.transform.localScale = new Vector2(size_start, size_start);
		
		
		// When kill is set, a respawned letter keeps its faded alpha and does not pop back into
		// view.
		if (!kill) {
			float alpha = ((float)Random.Range(32,128))/255.0f;
			letter.color = new Color (1,1,1,alpha);
		}
		
		float camHeight = Camera.main.orthographicSize;
        // The extra 1.25 factor spreads letters slightly past the left and right edges.
        float camWidth = Camera.main.aspect * camHeight * 1.25f;
        float xPos = Random.Range(-camWidth, camWidth);
      	// With a half-height of 5, the new y falls between -2.5 and 7.5, so many letters start
      	// above the view.
      	float yPos = Random.Range(-camHeight, camHeight) + camHeight/2;
         
		letter.transform.localPosition = new Vector3(xPos, yPos, 500.0f);
		// The integers 5 to 19 give a fall of 0.0375 to 0.1425 units per frame.
		speed = -(float)Random.Range(5,20) * 0.0075f;
	}
}
