/*
 * Runs a step-by-step juice screen: choose a fruit bowl, drop it in the blender (bHit), then add
 * ice, one of three items and the lid, press the button, let the mixer shake for five seconds, and
 * show the glass. Each drag uses a bDrag/drag/drop method group that shares pos. A drop within 30
 * units of bHit unlocks the next step; a drop farther away snaps the object back and restores its
 * hint arrow. The arrows ar[0] to ar[4] mark the steps, and ab is the arrow swapped in during a
 * drag. changeBowl publishes the choice through GameUiHelper.juiceNo.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class JuiceStation : MonoBehaviour {

	public Camera cam;
	public Transform [] fruit;
	public Transform Tray;
	public Transform [] drop;
	public Transform prev,next;
	public Transform fBowl;
	public Sprite[] fBowlSp;
	public int juiceNo;

	public Animator [] bAni;
	/// <summary>
	/// These are animation state names indexed by juiceNo, played on the matching bAni entry when
	/// the bowl drops.
	/// </summary>
	public string [] bTxt = new string[]{"b1","b2","b3","b4","b5","b6","b7","b8"};

	public Vector3 pos;

	public Transform []ar;
	public Transform ab;
	public Transform bHit;

	public Transform iBowl;
	public Animator iAni;

	public Transform tray;
	public GameObject waterSnd,machineSnd;

	public Transform[] items,itemB;
	public int ex;
	public Transform info1;
	public Transform[] itemAni;
	public ParticleSystem[] part;

	public Transform lid,bLid,btn;

	public bool shake;

	public Transform juice;
	public Sprite[] juiceSp;

	public Transform Mixer;
	public float speed = 1f;

	public Transform next1,next2;

	public Transform glass;
	public Sprite[] glassSp;

	public void nextBtn ()
	{
		// Fruits and drops 0–4 form the first page and 5–7 the second; the loop assumes both
		// arrays have eight entries.
		for (int i = 0; i < 8; i++) {
			if (i < 5) { 
				GameUiHelper.Enable (fruit [i], false);
				GameUiHelper.Visible (drop [i], false);
			} else {
				GameUiHelper.Enable (fruit [i], true);
				GameUiHelper.Visible (drop[i],true);
			}
		}

		GameUiHelper.Drag (next, false);
		GameUiHelper.Drag (prev, true);
		
	}

	public void prevBtn ()
	{
		for (int i = 0; i < 8; i++) {
			if (i < 5) { 
				GameUiHelper.Visible(drop[i] ,true);
				GameUiHelper.Enable (fruit [i], true);
				
			} else {
				GameUiHelper.Enable (fruit [i], false);
				GameUiHelper.Visible (drop [i], false);
			}
		}

		GameUiHelper.Drag (next, true);
		GameUiHelper.Drag (prev, false);
	}

	public void changeBowl (int no)
	{
		// The choice is written both locally and to GameUiHelper.juiceNo, so later sprites here
		// and on other screens use the same index.
		juiceNo = no;
		GameUiHelper.juiceNo = no;
		GameUiHelper.reScale (fBowl.gameObject, 2f);
		GameUiHelper.changeSprite (fBowl, fBowlSp [no]);
		GameUiHelper.Enable (fBowl, true);
		GameUiHelper.Visible (ar [0], true);
		
	}

	public void bDragFBowl ()
	{
		// Swaps the hint from ar[0] to ab for the duration of the drag; a miss in dropFBowl swaps
		// it back.
		GameUiHelper.swapArrow (ar [0], ab);
		pos = fBowl.transform.position;
	}

	public void dragFBowl ()
	{
		fBowl.transform.position = cam.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}

	public void dropFBowl ()
	{
		var dist = Vector3.Distance (bHit.transform.position, fBowl.transform.position);
		
		// 30 world units is the hit radius around bHit. On a hit the bowl returns to pos but is
		// scaled to zero and disabled, so it stays hidden.
		if (dist < 30) {
			fBowl.transform.position = pos;
			fBowl.transform.localScale = new Vector3 (0, 0, 0);
			GameUiHelper.Animate (bAni [juiceNo], bTxt [juiceNo]);
			GameUiHelper.Visible (ab, false);
			GameUiHelper.Enable (fBowl, false);
			// Ice and the next arrow are started through GameUiHelper coroutines with an argument
			// of 1, and the tray is disabled so no other bowl can be picked.
			StartCoroutine (GameUiHelper.timeDrag (iBowl, 1));
			StartCoroutine (GameUiHelper.timeVisi (1, ar [1]));
			GameUiHelper.Enable (tray, false);
		} else { 
			GameUiHelper.swapArrow (ab, ar [0]);
			fBowl.transform.position = pos;
		}
	}

	public void bDragIce ()
	{
		GameUiHelper.swapArrow (ar [1], ab);
		pos = iBowl.transform.position;
	}

	public void dragIce ()
	{
		iBowl.transform.position = cam.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}

	public void dropIce ()
	{
		var dist = Vector3.Distance (bHit.transform.position, iBowl.transform.position);
		
		if (dist < 30) {
			iBowl.transform.position = pos;
			iBowl.transform.localScale = new Vector3 (0, 0, 0);
			GameUiHelper.Animate (iAni, "ice");
			
			GameUiHelper.Visible (ab, false);
			GameUiHelper.Enable (iBowl, false);
			
			// Dropping the ice unlocks all three items, plus arrow ar[2] and info1, through the
			// same coroutines.
			for (int i = 0; i < 3; i++)
				StartCoroutine (GameUiHelper.timeDrag (items [i], 1));
			
			StartCoroutine (GameUiHelper.timeVisi (1, ar [2]));
			StartCoroutine (GameUiHelper.timeVisi (1, info1));
			
		} else { 
			GameUiHelper.swapArrow (ab, ar [1]);
			iBowl.transform.position = pos;
		}
	}

	public void bDragItem (int no)
	{
		GameUiHelper.swapArrow (ar [2], ab);
		pos = items [no].transform.position;
		GameUiHelper.Visible (info1,false);
		// ex keeps the chosen item index, which dragItem, dropItem and later set1 all read.
		ex = no;
	}

	public void dragItem ()
	{
		items [ex].transform.position = cam.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}

	public void dropItem ()
	{
		var dist = Vector3.Distance (bHit.transform.position, items [ex].transform.position);
		
		if (dist < 30) {
			
			items [ex].transform.position = pos;
			items [ex].transform.localScale = new Vector3 (0, 0, 0);
			
			
			GameUiHelper.Visible (itemB [ex], true);
			GameUiHelper.alphaUp (itemB [ex], 2f);
			
			
			
			GameUiHelper.Visible (ab, false);
			
			
			// Locking all three items allows only one item per juice, and it also keeps ex
			// unchanged until set1 runs.
			for (int i = 0; i < 3; i++)
				GameUiHelper.Drag (items [i], false);
			
			GameUiHelper.Sound (waterSnd, true);
			
			GameUiHelper.Enable (items [ex], false);
			GameUiHelper.Visible (itemAni [ex], true);
			part [ex].enableEmission = true;
			
			// After three seconds set1 stops the water sound and the item's particles and
			// animation, then shows ar[3] and makes the lid draggable.
			StartCoroutine (set1 (3));
			
		} else { 
			GameUiHelper.swapArrow (ab, ar [2]);
			items [ex].transform.position = pos;
		}
	}

	public IEnumerator set1 (float time)
	{
		yield return new WaitForSeconds (time);
		GameUiHelper.Sound (waterSnd, false);
		GameUiHelper.Visible (ar [3], true);
		part [ex].enableEmission = false;
		GameUiHelper.Visible (itemAni [ex], false);
		GameUiHelper.Drag (lid, true);
	}

	public void bDragLid ()
	{
		GameUiHelper.swapArrow (ar [3], ab);
		pos = lid.transform.position;
	}

	public void dragLid ()
	{
		lid.transform.position = cam.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}

	public void dropLid ()
	{
		var dist = Vector3.Distance (bHit.transform.position, lid.transform.position);
		
		if (dist < 30) {
			// On a hit the loose lid is disabled and bLid is shown in its place, and the mixer
			// button is unlocked with ar[4] as its hint.
			lid.transform.position = pos;
			GameUiHelper.Enable (lid, false);
			GameUiHelper.Visible (ab, false);
			GameUiHelper.Visible (bLid, true);
			GameUiHelper.Drag (btn, true);
			GameUiHelper.Visible (ar [4], true);
		} else { 
			GameUiHelper.swapArrow (ab, ar [3]);
			lid.transform.position = pos;
		}
	}

	public void onMixer ()
	{
		
		GameUiHelper.Drag (btn, false);
		GameUiHelper.Visible (ar [4], false);
		print ("mixer");
		// shake drives the Update wobble until endMixer clears it five seconds later; meanwhile
		// the juice sprite for juiceNo fades in.
		shake = true;
		
		StartCoroutine (endMixer (5.0f));
		
		GameUiHelper.Visible (juice, true);
		GameUiHelper.alphaUp (juice, 1f);
		GameUiHelper.changeSprite (juice, juiceSp [juiceNo]);

		GameUiHelper.Sound(machineSnd,true);
	}

	public void  Update ()
	{
		if (shake == true) {
			// The mixer's x is set directly to sin(Time.time*speed), so it swings between -1 and
			// 1; with speed 1 a full cycle takes about 6.28 s. When shaking stops, it keeps the
			// last x it had.
			float val = Mathf.Sin (Time.time * speed);
			Vector3 v = Mixer.transform.position;
			v.x = val;
			Mixer.transform.position = v;
		}
	}

	public IEnumerator endMixer (float time)
	{
		yield return new WaitForSeconds (time);
		shake = false;
		GameUiHelper.Enable (next1, true);
		GameUiHelper.Sound(machineSnd,false);
	}

	public void nextVisi ()
	{
		// Hides the mixer and items, then shows the glass sprite matching juiceNo before enabling
		// next2.
		GameUiHelper.Enable (next1, false);
		GameUiHelper.Enable (Mixer, false);
		
		for (int i = 0; i < 3; i++)
			GameUiHelper.Enable (items [i], false);
		
		GameUiHelper.Visible (glass, true);
		GameUiHelper.changeSprite (glass, glassSp [juiceNo]);
		GameUiHelper.reScale (glass.gameObject, 2f);
		
		GameUiHelper.Enable (next2, true);
		
	}
	

}
