/*
 * Mutes or unmutes every AudioSource on objects tagged Music, keeping the state in
 * GameUiHelper.musicStat so it carries across scenes.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MuteSound : MonoBehaviour {


	public Sprite[] SpSwap;

	public void Awake ()
	{	
		// Awake reapplies the stored state so that music objects in a newly loaded scene match the
		// current setting.
		GameObject[] musicObjs = GameObject.FindGameObjectsWithTag ("Music");
		
		if (GameUiHelper.musicStat) {
			for (int i = 0; i < musicObjs.Length; i++)
				musicObjs [i].GetComponent<AudioSource> ().mute = false;
		} else {
			for (int i = 0; i < musicObjs.Length; i++)
				musicObjs [i].GetComponent<AudioSource> ().mute = true;
			
			
		}
		
		
	}

	public void  muteSound ()
	{
		GameObject[] musicObjs = GameObject.FindGameObjectsWithTag ("Music");
		
		// Flips the mute state of every music object and inverts musicStat.
		if (GameUiHelper.musicStat) {
			for (int i = 0; i < musicObjs.Length; i++) {
				musicObjs [i].GetComponent<AudioSource> ().mute = true;
			}
			GameUiHelper.musicStat = false;
		} else {
			for (int i = 0; i < musicObjs.Length; i++) {
				musicObjs [i].GetComponent<AudioSource> ().mute = false;
			}
			GameUiHelper.musicStat = true;
		}

		
		
	}

	public void  Update ()
	{
		// The icon is refreshed every frame: SpSwap[0] shows when music is on and SpSwap[1] when
		// it is off.
		if (GameUiHelper.musicStat)
			GetComponent<Image> ().sprite = SpSwap [0];
		else
			GetComponent<Image> ().sprite = SpSwap [1];
	}
	

}
