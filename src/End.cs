/*
 * Shows up to four sprites stored in GameUiHelper.loadImg and offers a photo and a replay action;
 * screenShot disables its three buttons around CaptureAndSaveToAlbum and re-enables them in the
 * same call.
 */
using System;
using UnityEngine;

[Serializable]
public class End : MonoBehaviour
{
	public Transform[] loadImg;
	public CaptureAndSave snapShot;
	public Transform replay;
	public Transform more;
	public Transform photo;

	public virtual void Start()
	{
		this.snapShot = UnityEngine.Object.FindObjectOfType<CaptureAndSave>();
		// Null slots keep the sprite already on the matching Transform.
		for (int x = 0; x < 4; x++)
		{
			if (GameUiHelper.loadImg[x] != null)
			{
				GameUiHelper.changeSprite(this.loadImg[x], GameUiHelper.loadImg[x]);
			}
		}
	}

	public virtual void screenShot()
	{
		GameUiHelper.Enable(this.replay, false);
		GameUiHelper.Enable(this.photo, false);
		GameUiHelper.Enable(this.more, false);
		this.snapShot.CaptureAndSaveToAlbum();
		GameUiHelper.Enable(this.replay, true);
		GameUiHelper.Enable(this.photo, true);
		GameUiHelper.Enable(this.more, true);
	}

	public virtual void replayGame()
	{
		// Resets Level to four zeros; loadImg is left unchanged.
		GameUiHelper.Level = new int[4];
	}
}
