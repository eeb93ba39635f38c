// Stand-in for the outside TextureScale helper script: scales a Texture2D in place, bilinear.
using UnityEngine;

public static class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] source = tex.GetPixels();
		int width = tex.width;
		int height = tex.height;
		Color[] result = new Color[newWidth * newHeight];
		for(int y = 0; y < newHeight; y++)
		{
			// Pixel centres of the new texture, mapped onto the old one.
			float fy = Mathf.Clamp((y + 0.5f) * height / newHeight - 0.5f, 0, height - 1);
			int y0 = (int)fy;
			int y1 = System.Math.Min(y0 + 1, height - 1);
			for(int x = 0; x < newWidth; x++)
			{
				float fx = Mathf.Clamp((x + 0.5f) * width / newWidth - 0.5f, 0, width - 1);
				int x0 = (int)fx;
				int x1 = System.Math.Min(x0 + 1, width - 1);
				Color bottom = Color.Lerp(source[y0 * width + x0], source[y0 * width + x1], fx - x0);
				Color top = Color.Lerp(source[y1 * width + x0], source[y1 * width + x1], fx - x0);
				result[y * newWidth + x] = Color.Lerp(bottom, top, fy - y0);
			}
		}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(result);
		tex.Apply();
	}
}
