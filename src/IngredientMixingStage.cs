/*
 * Runs a drag-and-drop ingredient sequence. bDragItem1 records the index and start position of the
 * picked item, dragItem1 moves it under the cursor, and dropObj1 accepts it when it lands within
 * 30 units of bHit. An accepted drop returns the item to its start and disables it, starts a sound
 * chosen by index, and runs SettleMix. After a delay, SettleMix stops that sound and unlocks the
 * next item and its placeholder. CurrentItemNo is the state shared across these calls, so the
 * settle step acts on whichever item was dropped last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class IngredientMixingStage : MonoBehaviour
{
	public Transform[] Items, bItems,aItems;
	public Camera ViewCamera;
	public Transform[] ItemPlaceholders;
	public Transform DropHighlight;
	public Vector3 pos;
	public int CurrentItemNo;
	public Transform bHit;
	public ParticleSystem[] part;
	public Transform next;


	public GameObject flourSnd;
	public GameObject saltSnd;
	public GameObject waterSnd;
	public GameObject machineSnd;
	public GameObject clickSnd;



	// Use this for initialization
	 public virtual   void Start ()
	{
		GameUiHelper.Visible (ItemPlaceholders [0], true);
		GameUiHelper.Enable (Items [0], true);
	}

	public virtual void bDragItem1 (int no)
	{
		pos = Items [no].transform.position;
		GameUiHelper.Visible (DropHighlight, true);
		GameUiHelper.Visible (ItemPlaceholders [no], false);
		CurrentItemNo=no;
	}

	public virtual  void dragItem1 ()
	{
		Items [CurrentItemNo].SetAsLastSibling ();
		// The z of 100 sets the depth in front of the camera at which the screen point is
		// converted, so the item follows the cursor at that depth.
		Items [CurrentItemNo].transform.position = ViewCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));

	}

	public virtual void dropObj1 ()
	{
		float d = Vector3.Distance (bHit.transform.position, Items [CurrentItemNo].transform.position);
		// A drop 30 or more units away does nothing: the item stays enabled where it was released
		// and can be dragged again.
		if (!(d >= 30)) {
			GameUiHelper.Enable (Items [CurrentItemNo], false);
			Items [CurrentItemNo].transform.position = pos;


			// Items 4 and 5 have no fill or particle effect and settle at once. Other items fade
			// in their result over 3 s while particles emit.
			if (CurrentItemNo == 4 || CurrentItemNo == 5)
				StartCoroutine (SettleMix (0));
			else {
				GameUiHelper.Visible (bItems [CurrentItemNo], true);
				GameUiHelper.alphaUp (bItems [CurrentItemNo], 3);
				GameUiHelper.Visible (aItems [CurrentItemNo], true);
				part [CurrentItemNo].Play ();
				part [CurrentItemNo].enableEmission = true;
				StartCoroutine (SettleMix (3));
			}

			GameUiHelper.Visible (DropHighlight, false);


			if (CurrentItemNo == 0 || CurrentItemNo == 1)
				GameUiHelper.Sound (flourSnd, true);
			else if (CurrentItemNo == 3)
				GameUiHelper.Sound (waterSnd, true);
			else if (CurrentItemNo == 4 || CurrentItemNo == 5)
				GameUiHelper.Sound (clickSnd, true);
			else if (CurrentItemNo == 2)
				GameUiHelper.Sound (saltSnd, true);
			else
				GameUiHelper.Sound (machineSnd, true);
				
				


		}
	}

	public virtual IEnumerator SettleMix (float time)
	{
		yield return new WaitForSeconds (time);

		if (CurrentItemNo == 0 || CurrentItemNo == 1)
			GameUiHelper.Sound (flourSnd, false);

		else if (CurrentItemNo == 3)
			GameUiHelper.Sound (waterSnd, false);
		else if (CurrentItemNo == 4 || CurrentItemNo == 5)
			GameUiHelper.Sound (clickSnd, false);
		else if (CurrentItemNo == 2)
			GameUiHelper.Sound (saltSnd, false);
		else
			GameUiHelper.Sound (machineSnd, false);
		
		
		// Index 6 ends the sequence by enabling next instead of unlocking an item 7.
		if (CurrentItemNo != 6) {
			if (CurrentItemNo == 5 || CurrentItemNo == 4) {



			} else
				part [CurrentItemNo].enableEmission = false;
			
			
			GameUiHelper.Enable (Items [CurrentItemNo + 1], true);
			GameUiHelper.Visible (ItemPlaceholders [CurrentItemNo + 1], true);
			GameUiHelper.Visible (bItems [CurrentItemNo], true);
			GameUiHelper.Visible (aItems [CurrentItemNo], false);

		} else {

			GameUiHelper.Visible (bItems [CurrentItemNo], true);
			GameUiHelper.Visible (aItems [CurrentItemNo], false);
			GameUiHelper.Enable (next, true);

		}

	}


}
