/*
 * Tints bgImage with the theme's current colour at start and exposes SetBackgroundColor so the
 * colour can be changed afterwards.
 */
using UnityEngine;

using UnityEngine.UI;

public class BackgroundScript : MonoBehaviour
{
    public Image bgImage;

    private void Start()
    {
        // AquirePattern scene will set background color
        Color col = ColorTheme.GetCurrentColor();

        SetBackgroundColor(col);
    }

    // AquirePattern scene will call this method to set background color
    public void SetBackgroundColor(Color color)
    {
        bgImage.color = color;
    }
}
