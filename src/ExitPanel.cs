/*
 * Plays "movein" on this object's Animator when Escape is pressed and "moveout" on QuitPanel, and
 * quits the application on ExitApp.
 */
using System;
using UnityEngine;

[Serializable]
public class ExitPanel : MonoBehaviour
{
	public Transform Panel;

	public virtual void ExitApp()
	{
		Application.Quit();
	}

	public virtual void QuitPanel()
	{
		GameUiHelper.Animate(this.GetComponent<Animator>(), "moveout");
	}

	public virtual void PanelIn()
	{
		GameUiHelper.Animate(this.GetComponent<Animator>(), "movein");
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.PanelIn();
		}
	}
}
