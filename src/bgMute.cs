/*
 * Keeps background music muted or unmuted to match the shared flag GameUiHelper.bgStat, where true
 * means sound on. Awake applies the flag to the first "BG"-tagged AudioSource, muteSound flips
 * both the source and the flag, and Update shows this object's matching icon. LoadLevel loads the
 * named scene after a 0.3 second coroutine delay.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bgMute : MonoBehaviour {

	public void Awake () 
	{
		GameObject[] BG_Sound = GameObject.FindGameObjectsWithTag ("BG");
		// With no tagged object found, Awake changes nothing.
		if (BG_Sound.Length > 0) 
		{
			if (GameUiHelper.bgStat == true)
				BG_Sound [0].GetComponent<AudioSource> ().mute= false;
			else 
				BG_Sound [0].GetComponent<AudioSource> ().mute= true;
		}
	}
	/// <summary>
	/// Index 0 is the sound-on icon and index 1 the sound-off icon, so at least two entries are
	/// needed.
	/// </summary>
	public Sprite[] SpSwap;
	public void muteSound()
	{
		GameObject[] BG_Sound = GameObject.FindGameObjectsWithTag ("BG");
		// Assumes a BG object exists; with none, indexing BG_Sound[0] throws.
		if (GameUiHelper.bgStat == true) 
		{
			BG_Sound [0].GetComponent<AudioSource> ().mute = true;
			GameUiHelper.bgStat = false;
		} 
		else 
		{
			BG_Sound [0].GetComponent<AudioSource> ().mute = false;
			GameUiHelper.bgStat = true;
		}
	}
	public void Update () {
		// The icon is refreshed every frame so it always matches bgStat.
		if (GameUiHelper.bgStat == true) 
		{
			this.GetComponent<Image>().sprite=SpSwap[0];
		}
		else
			this.GetComponent<Image>().sprite=SpSwap[1];

	}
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
