/*
 * Runs a pancake-making sequence: turn the stove on, drop cheese and pour batter on the pan,
 * spread it, heat it, flip it with a stick, then carry it with a second stick to a plate. Each
 * drag uses a begin, drag and drop method; the begin method stores the home position in the shared
 * pos, the drop method tests the distance to a target and snaps back home. Because pos is shared,
 * only one drag can be in progress at a time. arrowMarkers hold the hint for each step. The cycle
 * repeats until pCount reaches 3, then the stove-off button leads to next.
 */
using UnityEngine;

[System.Serializable]
public class PancakeCookScene : MonoBehaviour {

	public Camera sceneCamera;
	public Transform spoon;
	public Transform spoon2;
	public Transform sHit;
	public Transform cheese;
	public Transform mCheese;
	public Transform bCheese;
	public Transform batter;
	public Transform batterHeat;
	public Transform[] arrowMarkers;
	public Transform arrowHint;
	public Vector3 pos;
	public Transform dummy;
	public Transform info1;
	public Transform info2;
	public Transform stick;
	public Transform stick2;
	public Transform batterFull;
	public Transform[] pans;
	public Transform tawa;
	public Transform onBtn;
	public Transform stoveOffButton;
	/// <summary>
	/// True while the stove is on; it keeps onStove and offStove from running twice.
	/// </summary>
	public bool Stat;
	public Transform next;

	/// <summary>
	/// Show each info panel only the first time its step is reached.
	/// </summary>
	public bool info1Stat;
	public bool info2Stat;

	/// <summary>
	/// Stops the spreading in dragSpoon2 once the batter is full size.
	/// </summary>
	public bool spreadDone;
	/// <summary>
	/// 0 means the next stick drop starts heating; any other value (flipCake sets 2) makes it hand
	/// over to stick2. dropStick2 sets it back to 0 for the next pancake.
	/// </summary>
	public int dragMode; 
	/// <summary>
	/// Pancakes placed so far; it indexes pans, so pans needs at least three entries.
	/// </summary>
	public int pCount; 

	public void Start()
	{	
		GameUiHelper.Drag (onBtn, true);
		GameUiHelper.Visible (arrowMarkers[6], true);
	}
	public void onStove()
	{
		if (Stat==false) 
		{
			Stat = true;
			GameUiHelper.Drag (onBtn, false);
			GameUiHelper.Visible(arrowMarkers [0], true);
			GameUiHelper.Enable (bCheese, true);
			GameUiHelper.Visible (arrowMarkers[6], false);
		}
	}
	public void offStove()
	{
		if (Stat==true) 
		{
			Stat = false;
			GameUiHelper.Drag (stoveOffButton, false);
			GameUiHelper.Enable(next, true);
			GameUiHelper.Visible (arrowMarkers[7], false);
		}
	}
	public void bDragCheese()
	{
		pos = dummy.transform.position;
		GameUiHelper.swapArrow(arrowMarkers[0], arrowHint);
	}
	public void dragCheese()
	{
		dummy.transform.position = sceneCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
	}
	public void dropCheese()
	{
		float dist = Vector3.Distance(batter.transform.position, dummy.transform.position);
		// The drop counts when dummy is within 30 world units of the batter, for example 25
		// succeeds and 31 snaps back with the hint shown again.
		if (dist < 30) 
		{
			GameUiHelper.Visible(arrowHint, false);
			GameUiHelper.Visible (cheese, true);
			GameUiHelper.Drag (bCheese, false);
			GameUiHelper.reScale2 (cheese.gameObject, 0.3f);
			GameUiHelper.reScaleN (mCheese.gameObject, 0.5f);
			dummy.transform.position = pos;
			// The next hint and the spoon go to GameUiHelper coroutines with a 3-second argument.
			StartCoroutine(GameUiHelper.timeVisi(3f, arrowMarkers[1]));
			StartCoroutine(GameUiHelper.timeDrag(spoon, 3f));
		} 
		else 
		{
			GameUiHelper.Visible(arrowHint, false);
			GameUiHelper.Visible(arrowMarkers [0], true);
			dummy.transform.position = pos;
		}
	}
	public void bDragSpoon()
	{
		pos = spoon.transform.position;
		GameUiHelper.swapArrow(arrowMarkers[1], arrowHint);
	}
	public void dragSpoon() {
		spoon.transform.position = sceneCamera.GetComponent<Camera>().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}
	public void dropSpoon()
	{
		float dist = Vector3.Distance(batter.transform.position, spoon.transform.position);
		if (dist < 30) 
		{
			GameUiHelper.Visible(arrowHint, false);
			GameUiHelper.Visible(cheese, true);
			GameUiHelper.Enable(spoon, false);
			// The batter restarts at scale 0.3 with z 0, which dragSpoon2 then grows.
			batter.transform.localScale = new Vector3 (0.3f, 0.3f, 0);
			spoon.transform.position = pos;
			GameUiHelper.Enable (spoon2, true);
			if (info1Stat==false)
			{
				info1Stat = true;
				GameUiHelper.Visible(info1, true);			
			}
			GameUiHelper.Visible(arrowMarkers[2], true);
			// pos now holds spoon2's home, which dragSpoon2 uses when the spreading finishes.
			pos = spoon2.transform.position;
			spreadDone=false;
		} 
		else 
		{
			GameUiHelper.Visible(arrowHint, false);
			GameUiHelper.Visible(arrowMarkers[1], true);
			spoon.transform.position = pos;
		}
	}
	public void dragSpoon2()
	{
		GameUiHelper.Visible (info1, false);
		GameUiHelper.Visible (arrowMarkers[2], false);
		if (spreadDone == false) 
		{
			spoon2.transform.position = sceneCamera.GetComponent<Camera>().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
			float dist = Vector3.Distance(batter.transform.position, spoon2.transform.position);
			// Each drag callback within 20 units of the batter adds 0.005 to its scale, so going
			// from 0.3 to 1 takes about 140 callbacks.
			if (dist < 20) {
				batter.transform.localScale = new Vector3 (batter.transform.localScale.x + 0.005f, batter.transform.localScale.y + 0.005f, 0f);
				// Reaching scale 1 ends the spreading: spoon2 goes home, the spoon comes back, and
				// cooking starts.
				if (batter.transform.localScale.x >= 1) {
					spreadDone = true;
					GameUiHelper.Enable (spoon2, false);
					spoon2.transform.position = pos;
					GameUiHelper.Visible (spoon, true);
					StartCook ();
				}
			}
		}
	}
	public void StartCook()
	{
		GameUiHelper.Visible(batterHeat, true);
		GameUiHelper.alphaUp (batterHeat, 50f);
		StartCoroutine(GameUiHelper.timeVisi(3f, arrowMarkers[3]));
		StartCoroutine(GameUiHelper.timeDrag(stick, 3f));						
		GameUiHelper.Visible (cheese, false);
		// Hides the cheese by scaling it to zero rather than disabling it.
		mCheese.transform.localScale = new Vector3 (0, 0, 0);
	}
	public void bDragStick()
	{
		pos = stick.transform.position;
		GameUiHelper.swapArrow(arrowMarkers[3], arrowHint);
	}
	public void dragStick() {
		stick.transform.position = sceneCamera.GetComponent<Camera>().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}
	public void dropStick()
	{
		float dist = Vector3.Distance(batter.transform.position, stick.transform.position);
		if (dist < 30) 
		{
			// On the first stick drop the batter starts heating and stick2 is shown; on a later
			// drop stick2 is enabled for carrying the pancake.
			if (dragMode == 0) 
			{
				GameUiHelper.Visible (arrowHint, false);
				GameUiHelper.Enable (batterHeat, true);
				GameUiHelper.Visible (stick2, true);
				GameUiHelper.Enable (stick, false);
				stick.transform.position = pos;
				if (info2Stat==false)
				{
					info2Stat=true;
					GameUiHelper.Visible (info2, true);
				}
				GameUiHelper.Visible(arrowHint, true);
			}
			else
			{
				GameUiHelper.Visible (arrowHint, false);
				GameUiHelper.Enable (stick, false);
				stick.transform.position = pos;
				GameUiHelper.Enable (stick2, true);
				GameUiHelper.Visible (arrowMarkers[4], true);
			}
		} 
		else 
		{
			GameUiHelper.Visible (arrowHint, false);
			GameUiHelper.Visible (arrowMarkers[3], true);
			stick.transform.position = pos;
		}
	}
	public void flipCake()
	{
		print("Working");
		GameUiHelper.Visible(stick, true);
		GameUiHelper.Visible (stick2, false);
		// Replaces the raw batter with the full pancake and offers the stick again for the lift
		// step.
		batter.transform.localScale = new Vector3(0, 0, 0);
		GameUiHelper.Visible (batterHeat, false);
		GameUiHelper.Visible(batterFull, true);
		GameUiHelper.Enable(batterHeat, false);
		GameUiHelper.Visible(info2, false);
		GameUiHelper.Visible (arrowHint, false);
		StartCoroutine(GameUiHelper.timeVisi(3f, arrowMarkers[3]));
		StartCoroutine(GameUiHelper.timeDrag(stick, 3f));
		dragMode = 2;
	}
	public void bDragStick2()
	{
		// Parents the pancake to stick2 so it follows the stick while dragging.
		batterFull.transform.SetParent(stick2);
		pos = stick2.transform.position;
		GameUiHelper.swapArrow (arrowMarkers [4], arrowMarkers [5]);			
	}
	public void dragStick2() {
		stick2.transform.position = sceneCamera.GetComponent<Camera>().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}
	public void dropStick2()
	{
		// Every drop is measured against pans[0], whichever pan pCount reveals next.
		float dist = Vector3.Distance(batterFull.transform.position, pans[0].transform.position);
		if (dist < 30) 
		{
			// Reveals the next plated pancake, then counts it; for example a pCount of 2 becomes
			// 3, which ends the cycle.
			GameUiHelper.Visible(pans[pCount], true);
			pCount++;
			GameUiHelper.Enable(stick2, false);
			GameUiHelper.Visible(arrowMarkers[5], false);
			GameUiHelper.Visible(stick, true);
			stick2.transform.position = pos;
			// The pancake goes back under tawa and is disabled, ready for the next round.
			batterFull.transform.SetParent(tawa);
			GameUiHelper.Enable(batterFull, false);
			if (pCount == 3) 
			{
				GameUiHelper.Visible(arrowMarkers [7], true);
				GameUiHelper.Drag (stoveOffButton, true);

			} 
			else 
			{
				// Fewer than three pancakes: the cheese step is offered again and dragMode goes
				// back to 0.
				GameUiHelper.Visible (arrowMarkers[0], true);
				GameUiHelper.Enable (bCheese, true);
				dragMode = 0;
			}
		} 
		else 
		{
			stick2.transform.position = pos;
			GameUiHelper.swapArrow (arrowMarkers [5], arrowMarkers[4]);
		}
	}
}
