/*
 * Applies the ColorTheme gradient to a material by writing the top colour to _Color and the bottom
 * colour to _Color2. Start does this once from the theme's current gradient, and either public
 * SetBackgroundGradient overload can repaint it later.
 */
using UnityEngine;

// SEE ALSO: ColorTheme.cs - this is where you "select" your ACTUAL color

public class BackgroundGradient : MonoBehaviour
{
    // just had to make these public, because the other scripts use them
    public Material gradientMaterial;
    public Color top, bottom;

    private void Start()
    {
        // AquirePattern scene will set background color
        ColorTheme.GradientColor gc = ColorTheme.GetCurrentGradientColor();

        // call the original method that will set the color
        SetBackgroundGradient(gc.top, gc.bottom);

    }


    // GRADIENT - LINEAR
    public void SetBackgroundGradient(Color color_top, Color color_bottom)
    {
        // These property names must match the material's shader, or SetColor changes nothing
        // visible.
        gradientMaterial.SetColor("_Color", color_top);
        gradientMaterial.SetColor("_Color2", color_bottom);
    }

    // QUERIES color data - helper method
    public void SetBackgroundGradient(int colorIndex)
    {
        gradientMaterial.SetColor("_Color", ColorTheme.GetGradientColor_top(colorIndex));
        gradientMaterial.SetColor("_Color2", ColorTheme.GetGradientColor_bottom(colorIndex));
    }
}
