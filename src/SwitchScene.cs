/*
 * Loads a scene by name after a 0.3-second delay, run as a coroutine so LoadLevel returns
 * immediately.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SwitchScene : MonoBehaviour {
	public void LoadLevel(string lname)
	{
		StartCoroutine (WaitTime(0.3f, lname));

	}
	public IEnumerator WaitTime(float time, string lname)
	{
		yield return new WaitForSeconds (time);
		Application.LoadLevel(lname);
	}
}
