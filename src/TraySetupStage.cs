/*
 * Manages a tray of item buttons and a decoration area. changeBtns and the next/prev buttons swap
 * which setBtns group is shown, and SlotNo selects the group. Dropping a dragged button on hit
 * either clones it into bound or restyles a fixed juice or toy target, and each slot pair marks
 * one entry of end. When all six entries are set, done appears; endGame shows the finish screen.
 * captureScreen then renders the camera into a texture at the end of a frame and stores the result
 * as a sprite in GameUiHelper.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]

public class TraySetupStage : MonoBehaviour
{
	public GameObject[] setBtns = new GameObject[10];
	public Camera ViewCamera;
	public Transform prev, next;

	public Animator tray;
	public bool trayStat;
	public int SlotNo;
	public int lstTray;

	public Transform soup;
	public Transform[] ItemButtons;

	public Sprite[] BtnSp;

	public Transform hit;
	public Transform meat;
	public Sprite[] meatSp;

	public Transform fry;
	public Transform toy;
	public Transform juice;

	public Transform panel;
	public int[] end = new int[6];
	public Transform done, bound, extra;

	public Transform meatF;
	public Transform[] meatG;
	public Sprite[] meatGSP;
	public Transform toy2,veg;
	public Transform[] icons;
	public Transform NextScreenButton,tray2;
	public ParticleSystem Flower1,Flower2;

	public GameObject clickSnd;
	public GameObject RevealSound;
	public GameObject btnSnd;
	public GameObject endSnd;

	public ParticleSystem Star;
	public Transform AdPanel;
	public Transform next2, prev2;
	public int itemNo;
	public Transform curItem;

	public Vector3 pos;

	public RenderTexture renderTexture;
	public Texture2D sourceRender, destinationRender;
	public bool grab;

	public Camera source;
	public Sprite CapturedSprite;

	// Use this for initialization
	public virtual void Start ()
	{


		////create offscreen surfaces
		renderTexture = new RenderTexture (Screen.width, Screen.height, 0);
		sourceRender = new Texture2D (Screen.width, Screen.height);

		////assign camera
		source = ViewCamera;



	}

	public virtual void changeBtns (int no)
	{
		// Picking a group also opens the tray on the first call. lstTray remembers the shown group
		// so that changeTray can swap away from it next time.
		openTray ();


		SlotNo = no;
		GameUiHelper.changeTray (setBtns [lstTray], setBtns [no]);
		lstTray = no;
		GameUiHelper.Drag (prev, false);
		// next and prev are toggled against each other, so from a picked group the player can step
		// one forward and then back. This lines up with dropItems treating slots in pairs such as
		// 0-1 and 2-3.
		GameUiHelper.Drag (next, true);

	}

	public virtual  void openTray ()
	{
		if (!trayStat) {


			GameUiHelper.Animate (tray, "panel in");
			trayStat = true;
		}


	}

	public virtual void nextBtn ()
	{

		int x = SlotNo + 1;

		GameUiHelper.changeTray (setBtns [SlotNo], setBtns [x]);
		SlotNo = x;

		GameUiHelper.Drag (next, false);
		GameUiHelper.Drag (prev, true);

		lstTray = x;

		GameUiHelper.Sound (btnSnd, true);
	}

	public virtual  void prevBtn ()
	{



		int x = SlotNo - 1;




		GameUiHelper.changeTray (setBtns [SlotNo], setBtns [x]);

		GameUiHelper.Drag (next, true);
		GameUiHelper.Drag (prev, false);
		SlotNo = x;
		lstTray = x;
		GameUiHelper.Sound (btnSnd, true);

	}

	public virtual void nextBtn2 ()
	{
		GameUiHelper.Drag (next2, false);
		GameUiHelper.Drag (prev2, true);
		// Icons 0 to 4 and icon 5 act as two pages: next2 shows only icon 5, and prev2 restores
		// the first five.
		for (int x = 0; x < 5; x++)
			GameUiHelper.Enable (icons [x], false);

		GameUiHelper.Enable (icons [5], true);
	}

	public virtual void prevBtn2 ()
	{
		GameUiHelper.Drag (next2, true);
		GameUiHelper.Drag (prev2, false);
		for (int x = 0; x < 5; x++)
			GameUiHelper.Enable (icons [x], true);

		GameUiHelper.Enable (icons [5], false);
	}

	public virtual void bDragItems (int no)
	{

		// pos keeps the button's start position so that every drop outcome can return it there.
		pos = ItemButtons [no].transform.position;
		curItem = ItemButtons [no];
		itemNo = no;
	}

	public virtual void dragItem ()
	{
		curItem.transform.position = ViewCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}

	public virtual void dropItems ()
	{
		if (GameUiHelper.checkHit2 (hit, curItem) != 0) {

			Star.Emit (50);
			GameUiHelper.Sound (RevealSound, true);
			// SlotNo picks the target in pairs. Slots 0-1, 2-3 and 4-5 place a clone via
			// createNewItem. Slots 6-7 restyle juice, 8-9 restyle toy, and 10 or above restyle
			// toy2, each rescaled with the dragged button's sprite. Example: SlotNo 5 clones the
			// button and sets end[2].
			if (SlotNo < 2) {
				createNewItem ();			
				end [0] = 1;
			} else if (SlotNo < 4) {
				createNewItem ();
				end [1] = 1;
			} else if (SlotNo < 6) {
				createNewItem ();
				end [2] = 1;
			} else if (SlotNo < 8) {
				GameUiHelper.reScale (juice.gameObject, 2);
				GameUiHelper.changeSprite (juice, BtnSp [itemNo]);
				curItem.transform.position = pos;
				end [3] = 1;
			} else if (SlotNo < 10) {
				GameUiHelper.reScale (toy.gameObject, 2);
				GameUiHelper.changeSprite (toy, BtnSp [itemNo]);
				curItem.transform.position = pos;
				end [4] = 1;
			} else {
				GameUiHelper.reScale (toy2.gameObject, 2);
				GameUiHelper.changeSprite (toy2, BtnSp [itemNo]);
				curItem.transform.position = pos;
				end [5] = 1;

			}
		} else
			curItem.transform.position = pos;
		
		// Repeat drops on the same pair just set the same end entry again, so done appears only
		// after all six groups have received a drop.
		if (end [0] == 1 && end [1] == 1 && end [2] == 1 && end [3] == 1 && end [4] == 1 && end [5] == 1)
			GameUiHelper.Enable (done, true);


	}

	/// <summary>
	/// The clone is parented to bound and placed where the button was dropped, at 1.2 scale, before
	/// the button goes back to pos.
	/// </summary>
	public virtual  void createNewItem (){
		Transform p = Instantiate (extra);
		p.transform.SetParent (bound.transform);
		GameUiHelper.changeSprite (p, BtnSp [itemNo]);
		p.transform.position = curItem.transform.position;
		p.GetComponent<RectTransform> ().localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		curItem.transform.position = pos;
	}

	public virtual  void createNewItem2 (){
		Transform p = Instantiate (extra);
		p.transform.SetParent (bound.transform);
		GameUiHelper.changeSprite (p, BtnSp [itemNo]);
		p.transform.position = curItem.transform.position;
		p.GetComponent<RectTransform> ().localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		curItem.transform.position = pos;
	}
	public virtual  void createNewItem3 (){
		Transform p = Instantiate (extra);
		p.transform.SetParent (bound.transform);
		GameUiHelper.changeSprite (p, BtnSp [itemNo]);
		p.transform.position = curItem.transform.position;
		p.GetComponent<RectTransform> ().localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		curItem.transform.position = pos;
	}

	public virtual  void endGame ()
	{
		GameUiHelper.Enable (done, false);
		GameUiHelper.Enable (NextScreenButton, true);
		GameUiHelper.Enable (tray.transform , false);
		GameUiHelper.Enable (tray2.transform , false);
		Flower1.Play ();
		Flower2.Play ();
		GameUiHelper.Sound (endSnd, true);
		GameUiHelper.Enable (AdPanel, true);
	}

	/// <summary>
	/// Captures the screen.
	/// </summary>
	public virtual  void captureScreen ()
	{
		GameUiHelper.Enable (AdPanel, false);
		// The flower particles are moved to 2000,2000, and the one Btn-tagged object that
		// FindGameObjectWithTag returns is hidden, before the frame is captured.
		Flower1.transform.position = new Vector3 (2000, 2000, 0);
		Flower2.transform.position = new Vector3 (2000, 2000, 0);
		GameObject g = GameObject.FindGameObjectWithTag ("Btn");
		GameUiHelper.Visible (g.transform, false);

		grab = true;
		StartCoroutine (CaptureFrame ());

		GameUiHelper.Enable (NextScreenButton, false);
	}

	public virtual  IEnumerator CaptureFrame ()
	{

		yield return new WaitForEndOfFrame ();
		if (grab) {
			// The active render texture and the camera target are saved and restored around the
			// render. ReadPixels copies from whichever texture is active, so renderTexture is made
			// active first.
			RenderTexture tempRT = RenderTexture.active;
			RenderTexture.active = renderTexture;
			RenderTexture tempRT2 = source.targetTexture;
			source.targetTexture = renderTexture;
			source.Render ();
			sourceRender.ReadPixels (new Rect (0, 0, renderTexture.width, renderTexture.height), 0, 0);
			RenderTexture.active = tempRT;
			source.targetTexture = tempRT2;

			// Apply uploads the pixels just read, so the sprite created from sourceRender shows
			// them.
			sourceRender.Apply ();

			CapturedSprite = Sprite.Create (sourceRender, new Rect (0, 0, sourceRender.width, sourceRender.height), new Vector2 (0.5f, 0.5f), 100.0f);
			// The sprite and a flag are stored at index 1 of GameUiHelper's static arrays.
			// Clearing grab means this coroutine does nothing if started again before another
			// captureScreen call.
			GameUiHelper.loadImg [1] = CapturedSprite;
			GameUiHelper.Level [1] = 1;
			grab = false;
		}
	}
}
