// Stand-in for TextureScale, the texture scaling helper script: Bilinear scales a texture's pixels in place
// by bilinear interpolation (each new pixel's centre is mapped onto the old pixels and the four nearest are
// blended), then resizes the texture to the new size and writes the new pixels into it.
using System;
using UnityEngine;

public class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		int width = tex.width;
		int height = tex.height;
		Color[] pixels = tex.GetPixels();
		Color[] newPixels = new Color[newWidth * newHeight];

		float ratioX = (float)width / newWidth;
		float ratioY = (float)height / newHeight;

		for (int y = 0; y < newHeight; y++)
		{
			float sourceY = Math.Min(Math.Max((y + 0.5f) * ratioY - 0.5f, 0f), height - 1);
			int y0 = (int)sourceY;
			int y1 = Math.Min(y0 + 1, height - 1);
			float fy = sourceY - y0;

			for (int x = 0; x < newWidth; x++)
			{
				float sourceX = Math.Min(Math.Max((x + 0.5f) * ratioX - 0.5f, 0f), width - 1);
				int x0 = (int)sourceX;
				int x1 = Math.Min(x0 + 1, width - 1);
				float fx = sourceX - x0;

				Color c00 = pixels[y0 * width + x0];
				Color c10 = pixels[y0 * width + x1];
				Color c01 = pixels[y1 * width + x0];
				Color c11 = pixels[y1 * width + x1];

				float w00 = (1f - fx) * (1f - fy);
				float w10 = fx * (1f - fy);
				float w01 = (1f - fx) * fy;
				float w11 = fx * fy;

				newPixels[y * newWidth + x] = new Color(
					c00.r * w00 + c10.r * w10 + c01.r * w01 + c11.r * w11,
					c00.g * w00 + c10.g * w10 + c01.g * w01 + c11.g * w11,
					c00.b * w00 + c10.b * w10 + c01.b * w01 + c11.b * w11,
					c00.a * w00 + c10.a * w10 + c01.a * w01 + c11.a * w11);
			}
		}

		tex.Resize(newWidth, newHeight);
		tex.SetPixels(newPixels);
		tex.Apply();
	}
}
