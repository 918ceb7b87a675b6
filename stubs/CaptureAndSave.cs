// Stand-in for the CaptureAndSave plug-in: CaptureAndSaveToAlbum captures the screen at its size
// and saves it as a new PNG file in the album folder, the ALBUM_FOLDER environment variable or
// else "Album" beside the program. The picture is blank, as the renderer is a stand-in.
using System;
using System.IO;
using BigGustave;
using UnityEngine;

public class CaptureAndSave : MonoBehaviour
{
	public void CaptureAndSaveToAlbum()
	{
		Texture2D screen = new Texture2D(Screen.width, Screen.height);
		screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screen.Apply();
		string folder = Environment.GetEnvironmentVariable("ALBUM_FOLDER") ?? Path.Combine(AppContext.BaseDirectory, "Album");
		Directory.CreateDirectory(folder);
		int number = 1;
		while (File.Exists(Path.Combine(folder, $"Picture{number}.png")))
			number++;
		using FileStream file = File.Create(Path.Combine(folder, $"Picture{number}.png"));
		PngBuilder.Create(screen.width, screen.height, false).Save(file);
	}
}
