/*
 * Picks a level by index, and switchLevel loads the scene named in lname after 0.3 seconds. Start
 * jumps straight to "End" once Level flags 0 and 1 are both set.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class Menu : MonoBehaviour {

	public Transform next;
	public int curLevel;
	public string []lname = new string [] { "CREAM","BBQ","PAN" ,"JUICE"};

	public void Start ()
	{

		if (GameUiHelper.Level [0] == 1 && GameUiHelper.Level[1] == 1) {
			
			Application.LoadLevel ("End");
		}
	}

	public void selectLevel (int no)
	{
		
		GameUiHelper.Enable (next, true);
		curLevel = no;
		
	}

	public void switchLevel ()
	{
		
		StartCoroutine (WaitTime (0.3f,lname[curLevel]));
	}

	public IEnumerator WaitTime (float time, string lname)
	{
		yield return new WaitForSeconds (time);
		Application.LoadLevel (lname);

	}

	

}
