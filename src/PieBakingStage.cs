/*
 * Runs a five-stage pie flow in which each stage repeats one drag pattern over its own arrays.
 * bDragItemN records the grabbed index and start position, dragItemN moves the item under the
 * cursor, and dropObjN accepts it when GameUiHelper.checkHit3 against hitB returns nonzero. An
 * accepted drop returns the item to its start, starts sound and particle effects, and runs a
 * SettleStageN coroutine. That coroutine stops the effects and unlocks the next item, or enables
 * the stage's next button on the last index. nextBtnN then swaps Stage[N-1] for Stage[N]. The
 * fifth stage moves bowl1 into the machine and starts a timer, and when the timer ends openMachine
 * can reveal the pie. CurrentItemNo is shared by all stages.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]

public class PieBakingStage : MonoBehaviour
{


	public Camera ViewCamera;
	public Transform[] Stage;
	public Transform[]  Obj1;
	public Transform[] bItem1;
	public Transform hitB;
	public Transform Stage1Highlight;
	public Transform[] Stage1Slots;
	public int CurrentItemNo;
	public Vector3 pos;
	public Transform[] Stage1Anims;
	public Animator saltAni;
	public Transform next1;
	public ParticleSystem[] part1;

	public Transform[]  Obj2;
	public Transform[] bItem2;
	public Transform[] Stage2Anims;
	public Transform next2;
	public Transform[] Stage2Slots;

	public Transform[]  Obj3;
	public Transform[] bItem3;
	public Transform[] Stage3Anims;
	public Transform next3;
	public Transform[] Stage3Slots;
	public Transform Stage3Highlight;

	public Transform[]  Obj4;
	public Transform[] bItem4;
	public Transform[] Stage4Anims;
	public Transform next4;
	public Transform[] Stage4Slots;
	public Transform Stage4Highlight;


	public Transform bowl1, machine;
	public Sprite[] machineSp;
	public Transform bowl2, pie;
	public Transform BowlHint, BowlHighlight;

	public Transform  PieHint, next5, lid;

	public GameObject flourSnd;
	public GameObject saltSnd;
	public GameObject waterSnd;
	public GameObject machineSnd;
	public GameObject clickSnd;
	public ParticleSystem soupPart;
	public ParticleSystem sugarPart;
	public ParticleSystem peachPart;
	public ParticleSystem creamPart;
	public ParticleSystem pepperPart;
	public ParticleSystem machinePart;

	public GameObject ovenSnd;


	public Text disp;
	/// <summary>
	/// These are the countdown start values consumed by timer. With them, the display first shows
	/// 5:58, because sec is decremented before it is shown.
	/// </summary>
	public int min=5;
	public int sec=59;
	/// <summary>
	/// mach becomes true once the bowl is dropped into the machine, which switches openMachine to
	/// baking. end is set when the timer finishes, which switches openMachine to its reveal branch.
	/// </summary>
	public bool mach, end;


	// Use this for initialization
	public virtual void Start ()
	{

	}

	public virtual void bDragItem1 (int no)
	{
		pos = Obj1 [no].transform.position;
		GameUiHelper.Visible (Stage1Highlight, true);
		GameUiHelper.Visible (Stage1Slots [no], false);
		CurrentItemNo=no;
	}

	public virtual  void dragItem1 ()
	{
		Obj1 [CurrentItemNo].SetAsLastSibling ();
		Obj1 [CurrentItemNo].transform.position = ViewCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));

	}

	public virtual void dropObj1 ()
	{

		// The drop counts only when checkHit3 returns nonzero for the item against hitB. Otherwise
		// the item keeps the position where it was released.
		if (GameUiHelper.checkHit3 (Obj1 [CurrentItemNo], hitB) != 0) {
			GameUiHelper.Enable (Obj1 [CurrentItemNo], false);
			Obj1 [CurrentItemNo].transform.position = pos;
			GameUiHelper.Visible (Stage1Anims [CurrentItemNo], true);



			// Items 3 and 4 settle immediately with no fill fade or particles. Other items run
			// their effects for 3 s.
			if (CurrentItemNo == 3 || CurrentItemNo == 4)
				StartCoroutine (SettleStage1 (0));
			else {
				GameUiHelper.Visible (bItem1 [CurrentItemNo], true);
				GameUiHelper.alphaUp (bItem1 [CurrentItemNo], 3);
				part1 [CurrentItemNo].enableEmission = true;
				StartCoroutine (SettleStage1 (3));
			}



			GameUiHelper.Visible (Stage1Highlight, false);




			// Sounds by index: 0, 1 and 6 share flourSnd, 2 uses water, 3 and 4 use click, 5 uses
			// salt, and any other index, here 7, uses the machine sound. SettleStage1 uses the
			// same mapping to stop the sound.
			if (CurrentItemNo == 0 || CurrentItemNo == 1 || CurrentItemNo == 6)
				GameUiHelper.Sound (flourSnd, true);
			else if (CurrentItemNo == 2)
				GameUiHelper.Sound (waterSnd, true);
			else if (CurrentItemNo == 3 || CurrentItemNo == 4)
				GameUiHelper.Sound (clickSnd, true);
			else if (CurrentItemNo == 5)
				GameUiHelper.Sound (saltSnd, true);
			else
				GameUiHelper.Sound (machineSnd, true);
				
				

		}
	}

	public virtual IEnumerator SettleStage1 (float time)
	{
		yield return new WaitForSeconds (time);
		if (CurrentItemNo == 0 || CurrentItemNo == 1 || CurrentItemNo == 6)
			GameUiHelper.Sound (flourSnd, false);

		else if (CurrentItemNo == 2)
			GameUiHelper.Sound (waterSnd, false);
		else if (CurrentItemNo == 3 || CurrentItemNo == 4)
			GameUiHelper.Sound (clickSnd, false);
		else if (CurrentItemNo == 5)
			GameUiHelper.Sound (saltSnd, false);
		else
			GameUiHelper.Sound (machineSnd, false);

		// Index 7 is the last stage-1 item. Every earlier index unlocks the following item and
		// slot.
		if (CurrentItemNo != 7) {

			if (CurrentItemNo == 3 || CurrentItemNo == 4) {



			} else
				part1 [CurrentItemNo].enableEmission = false;
			
			
			GameUiHelper.Enable (Obj1 [CurrentItemNo + 1], true);
			GameUiHelper.Visible (Stage1Slots [CurrentItemNo + 1], true);
			GameUiHelper.Visible (bItem1 [CurrentItemNo], true);
			GameUiHelper.Visible (Stage1Anims [CurrentItemNo], false);
			// After item 6, the slot for item 7 is also enabled, not only made visible.
			if (CurrentItemNo == 6) {

				GameUiHelper.Enable (Obj1 [7], true);
				GameUiHelper.Enable (Stage1Slots [7], true);


			}

		}  else {
			part1 [CurrentItemNo].enableEmission = false;
			GameUiHelper.Visible (bItem1 [CurrentItemNo], true);
			GameUiHelper.Visible (Stage1Anims [CurrentItemNo], false);

			GameUiHelper.Enable (next1, true);


		}


	}

	public virtual  void nextBtn1 ()
	{
		// Each stage transition disables the current Stage entry and enables the next, so Stage
		// needs at least five entries for nextBtn4.
		GameUiHelper.Enable (Stage [0], false);
		GameUiHelper.Enable (Stage [1], true);
		
		

	}



	public virtual void bDragItem2 (int no)
	{
		pos = Obj2 [no].transform.position;
		// Stage 2 reuses Stage1Highlight as its drop highlight.
		GameUiHelper.Visible (Stage1Highlight, true);
		GameUiHelper.Visible (Stage2Slots [no], false);
		CurrentItemNo=no;
	}

	public virtual  void dragItem2 ()
	{
		Obj2 [CurrentItemNo].SetAsLastSibling ();
		Obj2 [CurrentItemNo].transform.position = ViewCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));

	}

	public virtual void dropObj2 ()
	{

		if (GameUiHelper.checkHit3 (Obj2 [CurrentItemNo], hitB) != 0) {
			GameUiHelper.Enable (Obj2 [CurrentItemNo], false);
			Obj2 [CurrentItemNo].transform.position = pos;


			// Item 1 is the last stage-2 item: it plays a click and settles at once. Other items
			// pour soup with the water sound and a 3 s fade.
			if (CurrentItemNo == 1) {

				StartCoroutine (SettleStage2 (0));

				GameUiHelper.Sound (clickSnd, true);

			} else {	
				GameUiHelper.Visible (Stage2Anims [CurrentItemNo], true);
				StartCoroutine (SettleStage2 (3));

				soupPart.enableEmission = true;
				GameUiHelper.Sound (waterSnd, true);

				GameUiHelper.Visible (bItem2 [CurrentItemNo], true);
				GameUiHelper.alphaUp (bItem2 [CurrentItemNo], 3);


			}


			GameUiHelper.Visible (Stage1Highlight, false);


		}
	}

	public virtual IEnumerator SettleStage2 (float time)
	{
		yield return new WaitForSeconds (time);
		// Any index other than 1 stops the soup effects and unlocks the next item. Index 1 only
		// shows its result and enables next2.
		if (CurrentItemNo != 1) {


			GameUiHelper.Enable (Obj2 [CurrentItemNo + 1], true);
			GameUiHelper.Visible (Stage2Slots [CurrentItemNo + 1], true);
			GameUiHelper.Visible (bItem2 [CurrentItemNo], true);
			GameUiHelper.Visible (Stage2Anims [CurrentItemNo], false);

			soupPart.enableEmission = false;
			GameUiHelper.Sound (waterSnd, false);

		}else {
			GameUiHelper.Visible (bItem2 [CurrentItemNo], true);
			GameUiHelper.Enable (next2, true);
			GameUiHelper.Sound (clickSnd, false);

		}


	
	}

	public virtual  void nextBtn2 ()
	{
		GameUiHelper.Enable (Stage [1], false);
		GameUiHelper.Enable (Stage [2], true);



	}



	public virtual void bDragItem3 (int no)
	{
		pos = Obj3 [no].transform.position;
		GameUiHelper.Visible (Stage3Highlight, true);
		GameUiHelper.Visible (Stage3Slots [no], false);
		CurrentItemNo=no;
	}

	public virtual  void dragItem3 ()
	{
		Obj3 [CurrentItemNo].SetAsLastSibling ();
		Obj3 [CurrentItemNo].transform.position = ViewCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));

	}

	public virtual void dropObj3 ()
	{

		if (GameUiHelper.checkHit3 (Obj3 [CurrentItemNo], hitB) != 0) {
			GameUiHelper.Enable (Obj3 [CurrentItemNo], false);
			Obj3 [CurrentItemNo].transform.position = pos;

			// Item 1 settles at once with only a click. Item 0 uses sugar particles and the flour
			// sound, item 2 peach particles and the water sound, and any other index the machine
			// sound and particles, each for 3 s.
			if (CurrentItemNo == 1) {

				StartCoroutine (SettleStage3 (0));
				GameUiHelper.Sound (clickSnd, true);

			} else {
				GameUiHelper.Visible (Stage3Anims [CurrentItemNo], true);
				StartCoroutine (SettleStage3 (3));

				GameUiHelper.Visible (bItem3 [CurrentItemNo], true);
				GameUiHelper.alphaUp (bItem3 [CurrentItemNo], 3);


				if (CurrentItemNo == 0) {
					sugarPart.enableEmission = true;
					GameUiHelper.Sound (flourSnd, true);
				}


				else if (CurrentItemNo == 2){
					GameUiHelper.Sound (waterSnd, true);
					peachPart.enableEmission = true;
				}
				else
				{
					GameUiHelper.Sound (machineSnd, true);
					machinePart.enableEmission = true;
				}
			}


			GameUiHelper.Visible (Stage3Highlight, false);


		}
	}

	public virtual IEnumerator SettleStage3 (float time)
	{
		yield return new WaitForSeconds (time);
		print (CurrentItemNo);
		// Index 3 ends stage 3. For index 1, the final else below stops clickSnd, matching the
		// click started on its drop. Stage3Anims is left alone for index 1 because that item never
		// showed one.
		if (CurrentItemNo != 3) { 


			GameUiHelper.Enable (Obj3 [CurrentItemNo + 1], true);
			GameUiHelper.Visible (Stage3Slots [CurrentItemNo + 1], true);
			GameUiHelper.Visible (bItem3 [CurrentItemNo], true);
			if(CurrentItemNo!=1)
				GameUiHelper.Visible (Stage3Anims [CurrentItemNo], false);

			if (CurrentItemNo == 0) {
				sugarPart.enableEmission = false;
				GameUiHelper.Sound (flourSnd, false);
			}


			else if (CurrentItemNo == 2)
			{
				GameUiHelper.Sound (waterSnd, false);
				peachPart.enableEmission = false;
			}
			else
			{
				GameUiHelper.Sound (clickSnd, false);
				machinePart.enableEmission = false;
			}


		}else { 
			// The last item stops the click sound, the machine sound and the machine particles,
			// since its drop started the machine effects.
			GameUiHelper.Visible (bItem3 [CurrentItemNo], true);
			GameUiHelper.Visible (Stage3Anims [CurrentItemNo], false);
			GameUiHelper.Enable (next3, true);
			GameUiHelper.Sound (clickSnd, false);
			GameUiHelper.Sound (machineSnd, false);
			machinePart.enableEmission = false;


		}



	}

	public virtual  void nextBtn3 ()
	{
		GameUiHelper.Enable (Stage [2], false);
		GameUiHelper.Enable (Stage [3], true);




	}



	public virtual void bDragItem4 (int no)
	{
		pos = Obj4 [no].transform.position;
		GameUiHelper.Visible (Stage4Highlight, true);
		GameUiHelper.Visible (Stage4Slots [no], false);
		CurrentItemNo=no;
	}

	public virtual  void dragItem4 ()
	{
		Obj4 [CurrentItemNo].SetAsLastSibling ();
		Obj4 [CurrentItemNo].transform.position = ViewCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));

	}

	public virtual void dropObj4 ()
	{

		if (GameUiHelper.checkHit3 (Obj4 [CurrentItemNo], hitB) != 0) {
			GameUiHelper.Enable (Obj4 [CurrentItemNo], false);
			Obj4 [CurrentItemNo].transform.position = pos;

			// Item 2 settles at once with no animation, sound or particles. Item 0 uses cream
			// particles with the water sound, and other items use pepper particles with the salt
			// sound.
			if (CurrentItemNo == 2)
				StartCoroutine (SettleStage4 (0));
			else {
				
				GameUiHelper.Visible (Stage4Anims [CurrentItemNo], true);
				StartCoroutine (SettleStage4 (3));
				GameUiHelper.Visible (bItem4 [CurrentItemNo], true);
				GameUiHelper.alphaUp (bItem4 [CurrentItemNo], 3);

				if (CurrentItemNo == 0){

					GameUiHelper.Sound (waterSnd, true);
					creamPart.enableEmission = true;
				}
				else {
					GameUiHelper.Sound (saltSnd, true);
					pepperPart.enableEmission = true;
				}
			}


			GameUiHelper.Visible (Stage4Highlight, false);


		}
	}

	public virtual IEnumerator SettleStage4 (float time)
	{
		yield return new WaitForSeconds (time);
		print (CurrentItemNo);
		// Index 1 ends stage 4 and enables next4. Any other index unlocks the following item and
		// slot.
		if (CurrentItemNo != 1) { 


			GameUiHelper.Enable (Obj4 [CurrentItemNo + 1], true);
			GameUiHelper.Visible (Stage4Slots [CurrentItemNo + 1], true);
			GameUiHelper.Visible (bItem4 [CurrentItemNo], true);



			GameUiHelper.Visible (Stage4Anims [CurrentItemNo], false);
			if (CurrentItemNo == 0)
			{
				GameUiHelper.Sound (waterSnd, false);
				creamPart.enableEmission = false;
			}
			else
			{
				GameUiHelper.Sound (saltSnd, false);
				pepperPart.enableEmission = false;
			}



		}else { 
			GameUiHelper.Visible (bItem4 [CurrentItemNo], true);
			GameUiHelper.Visible (Stage4Anims [CurrentItemNo], false);
			GameUiHelper.Enable (next4, true);
			GameUiHelper.Sound (saltSnd, false);
			pepperPart.enableEmission = false;


		}



	}

	public virtual  void nextBtn4 ()
	{
		GameUiHelper.Enable (Stage [3], false);
		GameUiHelper.Enable (Stage [4], true);




	}



	public virtual  void openMachine ()
	{
		// There are three outcomes here. Before the bowl is placed (mach false), this swaps in the
		// open machine sprite, calls Drag with false on the machine and exposes bowl1. After the
		// bowl drop it starts baking. Once the timer has ended, it hides the lid and bowl hint and
		// enables next5.
		if (!end)
		{
			if (!mach) {
				GameUiHelper.changeSprite (machine, machineSp [1]);
				GameUiHelper.Drag (machine, false);
				GameUiHelper.Visible (BowlHint, false);
				GameUiHelper.Visible (BowlHighlight, true);
				GameUiHelper.Enable (bowl1, true);

			} else
				StartBake ();
		}
		else
		{
			GameUiHelper.Visible (lid, false);
			GameUiHelper.Visible (BowlHint, false);
			GameUiHelper.Enable (next5, true);
			GameUiHelper.changeSprite (machine, machineSp [1]);
		}
	}


	public virtual void bDragItem5 (int no)
	{
		// The stage-5 methods move only bowl1; the no argument is just kept in CurrentItemNo.
		pos = bowl1.position;
		GameUiHelper.Visible (BowlHint, true);
		GameUiHelper.Visible (BowlHighlight, false);

		CurrentItemNo=no;
	}

	public virtual  void dragItem5 ()
	{
		bowl1.SetAsLastSibling ();
		bowl1.position = ViewCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));

	}

	public virtual void dropObj5 ()
	{

		// A hit swaps bowl1 for bowl2, returns bowl1 to its start and sets mach, so the next
		// openMachine call bakes.
		if (GameUiHelper.checkHit3 (bowl1, hitB) != 0) {
			GameUiHelper.Enable (bowl1, false);
			GameUiHelper.Enable (bowl2, true);

			bowl1.position = pos;
			GameUiHelper.Visible (BowlHint, false);
			GameUiHelper.Visible (PieHint, true);
			GameUiHelper.Enable (machine, true);
			mach = true;

		}
	}

	public virtual  void StartBake ()
	{
		GameUiHelper.Visible (PieHint, false);
		GameUiHelper.changeSprite (machine, machineSp [0]);
		GameUiHelper.Visible (lid, true);
		GameUiHelper.Visible (pie, true);
		GameUiHelper.alphaUp (pie,10);
		// timer first runs after 0.5 s and then every 0.05 s until it cancels itself. The string
		// must match the method name for InvokeRepeating and CancelInvoke to find it.
		InvokeRepeating ("timer", 0.5f, 0.05f);

	}

	/// <summary>
	/// Counts down min:sec. With min = 5 and sec = 59 it reaches END after about 358 ticks, roughly
	/// 18 s. Seconds are not zero-padded, so 4:5 is shown rather than 4:05.
	/// </summary>
	public virtual  void timer ()
	{
		// The rollover happens before the decrement, so 59 is never displayed. From 5:0, the next
		// tick sets 4:59 and then shows 4:58.
		if (sec == 0) {

			min--; 
			sec = 59;
		}
		sec--;
		string t = min + ":" + sec;
		// The last minute counts down too, and 0:0 shows as END.
		if (min <= 0) {
			// Reaching 0:0 re-enables machine dragging, shows the bowl hint and sets end, which
			// routes the next openMachine call to the reveal branch.
			if (sec <= 0 && min <= 0) {
				GameUiHelper.Drag (machine, true);
				GameUiHelper.Visible (BowlHint, true);
				CancelInvoke ("timer");
				t = "END";
				disp.text = t;
				end = true;

			} else
				disp.text = t;
		} else
			disp.text = t;
					
					
	}
}
