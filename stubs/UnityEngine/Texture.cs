// Stand-in for the Unity engine: Texture2D keeps its pixels (row 0 at the bottom, as in Unity);
// LoadImage and the encoders hand on to StbImageSharp and StbImageWriteSharp.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine {

	public enum TextureFormat { Alpha8, ARGB32, RGB24, RGBA32 }

	public class Texture2D : Object {
		Color[] pixels;
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height) { Resize(width, height); }
		/// <summary>
		/// Format and mipmap are ignored here: every texture keeps one Color per pixel and no mip
		/// levels, unlike Unity, which keeps the given format and builds mipmaps when asked.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public bool Resize(int w, int h) {
			width = w;
			height = h;
			pixels = new Color[w * h];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
			return true;
		}

		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height) throw new ArgumentException("Texture rectangle is out of bounds");
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) {
			if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		/// <summary>
		/// Empty in this stub; Unity's Apply uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		public bool LoadImage(byte[] data) {
			ImageResult image;
			try { image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			Resize(image.Width, image.Height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) {
					int i = ((height - 1 - y) * width + x) * 4;
					pixels[y * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
				}
			return true;
		}

		byte[] Rgba() {
			byte[] data = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) {
					Color32 c = pixels[y * width + x];
					int i = ((height - 1 - y) * width + x) * 4;
					data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
				}
			return data;
		}

		public byte[] EncodeToPNG() {
			using (MemoryStream s = new MemoryStream()) {
				new ImageWriter().WritePng(Rgba(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, s);
				return s.ToArray();
			}
		}
		public byte[] EncodeToJPG() { return EncodeToJPG(75); }
		public byte[] EncodeToJPG(int quality) {
			using (MemoryStream s = new MemoryStream()) {
				new ImageWriter().WriteJpg(Rgba(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, s, quality);
				return s.ToArray();
			}
		}
	}
}
