/*
 * Tints the attached Image with a fixed color picked by the background color index stored in
 * StageInfo. The tint is applied once in Start and again whenever ChangeColor is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorChange : MonoBehaviour {

    public bool useTop;
    public float intensity = 1.6f;
    public float brightnessAdd;
    public Color changedColor;
    private Image theImage;


    private StageInfo stageInfoScript;


    /// <summary>
    /// Any failed lookup stops Start before ChangeColor and leaves the image untouched. ChangeColor
    /// itself needs both theImage and stageInfoScript from a successful Start.
    /// </summary>
    void Start() {
        theImage = GetComponent<Image>();
        if (theImage == null) {
            print("---- No img found to color change");
            return;
        }
        GameObject l_gameObject = GameObject.Find("LoadStageInfo");

        if (l_gameObject == null) {
            print("***** stageInfo NOT FOUND!");
            return;
        }
        stageInfoScript = l_gameObject.GetComponent<StageInfo>();

        if(stageInfoScript == null) {
            print("***** stageInfoScript NOT FOUND!");
            return;
        }

        ChangeColor();
    }

	public void ChangeColor() {
		theImage.color = GetCurrentColor();
	}

    public Color GetCurrentColor() {
        Color incColor = Color.black;

        int local_BGColor = stageInfoScript.getBGColor();



        // Indices 0 through 6 each map to one color built from 0–255 components; any other index
        // returns the default black.
        switch (local_BGColor)
        {
            case 0:
                incColor = new Color(35f/255f, 92f/255f, 156f/255f);
                break;
            case 1:
                incColor = new Color(163f/255f, 64f/255f, 67f/255f);
                break;
            case 2:
                incColor = new Color(130f/255f, 85f/255f, 71f/255f);
                break;
            case 3:
                incColor = new Color(115f/255f, 123f/255f, 24f/255f);
                break;
            case 4:
                incColor = new Color(179f/255f, 97f/255f, 1f/255f);
                break;
            case 5:
                incColor = new Color(107f/255f, 114f/255f, 130f/255f);
                break;
            case 6:
                incColor = new Color(108f/255f, 78f/255f, 129f/255f);
                break;
        }

        return incColor;
	}
}
