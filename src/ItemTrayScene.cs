/*
 * Runs a drag-and-drop decorating screen. The player pages through groups of item buttons, then
 * drags an item onto a target; a hit fills a slot or leaves a copy, depending on the current
 * group. bDragItems must run first because it records the dragged button, its number and its home
 * position, which dragItem and dropItems then use. Each hit sets one of six flags in end, and the
 * done button is enabled only once all six are set. endGame shows the finish effects, and
 * captureScreen renders the camera view into a sprite stored in GameUiHelper.loadImg[2].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ItemTrayScene : MonoBehaviour {
	public Camera sceneCamera;
	public Transform prev;
	public Transform next;
	/// <summary>
	/// One button group per group index; setIndex picks which one dropItems treats as current.
	/// </summary>
	public GameObject[] setBtns = new GameObject[10];
	public Animator tray;
	/// <summary>
	/// Set once the tray's "panel in" animation has been triggered, so openTray plays it only on
	/// the first call.
	/// </summary>
	public bool trayStat;
	public int setIndex;
	/// <summary>
	/// Group shown last, passed as the outgoing group to GameUiHelper.changeTray on the next
	/// switch.
	/// </summary>
	public int lstTray;
	public Transform soup;
	public Transform[] itemButtons;
	public  Sprite[] BtnSp;
	public Transform hit;
	public Transform meat;
	public Sprite[] meatSp;
	public Transform friedSlot;
	public Transform toySlot;
	public Transform juice;
	public Transform panel;
	/// <summary>
	/// One flag per slot category, 1 once a hit in that category has happened; all six must be 1
	/// before done is enabled.
	/// </summary>
	public int[] end = new int[6];
	public Transform done;
	public Transform bound;
	public Transform extra;
	public Transform meatF;
	public Transform[] meatG;
	public Sprite[] meatGSP;
	public Transform toySlotTwo;
	public Transform vegSlot;
	public Transform[] icons;
	public Transform nextSceneButton;
	public Transform tray2;
	public ParticleSystem Flower1;
	public ParticleSystem Flower2;
	public GameObject clickSnd;
	public GameObject rewardSound;
	public GameObject btnSnd;
	public GameObject endSnd;
	public ParticleSystem Star;
	public Transform adPanel;
	public Transform next2;
	public Transform prev2;

	/// <summary>
	/// itemNo, curItem and pos describe the drag in progress and are overwritten by each bDragItems
	/// call.
	/// </summary>
	public int itemNo;
	public Transform curItem;
	public Vector3 pos;

	public RenderTexture renderTexture;
	public Texture2D sourceRender;
	public Texture2D destinationRender;

	/// <summary>
	/// Lets a CaptureFrame run read pixels only once per captureScreen call.
	/// </summary>
	public bool grab;
	public Camera source;
	public Sprite capturedSprite;
	public void Start () 
	{
		// Sized to the screen at startup with no depth buffer; ReadPixels later copies this whole
		// area.
		renderTexture = new RenderTexture(Screen.width, Screen.height, 0);
		sourceRender = new Texture2D(Screen.width, Screen.height);
		source = sceneCamera;
	}
	public void changeBtns(int no)
	{
		openTray();
		setIndex = no;
		// Swaps from the last shown group to group no, then records no so the next switch starts
		// from it.
		GameUiHelper.changeTray(setBtns[lstTray], setBtns[no]);
		lstTray=no;
		GameUiHelper.Drag(prev, false);
		GameUiHelper.Drag(next, true);
	}
	public void openTray()
	{
		if (trayStat==false)
		{
			GameUiHelper.Animate(tray, "panel in");
			trayStat=true;

		}
	}
	public void nextBtn()
	{
		// Moves to the neighbouring group; lstTray is kept equal to setIndex so a later changeBtns
		// swaps away from the group actually showing.
		int x =setIndex+1;
		GameUiHelper.changeTray(setBtns[setIndex], setBtns[x]);
		setIndex=x;
		GameUiHelper.Drag(next, false);
		GameUiHelper.Drag(prev, true);
		lstTray=x;
		GameUiHelper.Sound(btnSnd, true);
	}
	public void prevBtn()
	{
		int x =setIndex-1;
		GameUiHelper.changeTray(setBtns[setIndex], setBtns[x]);
		GameUiHelper.Drag(next, true);
		GameUiHelper.Drag(prev, false);
		setIndex=x;
		lstTray=x;
		GameUiHelper.Sound(btnSnd, true);
	}
	public void nextBtn2()
	{
		GameUiHelper.Drag(next2, false);
		GameUiHelper.Drag(prev2, true);
		// Second pager: icons 0 to 4 form one page and icon 5 the other.
		for (int i = 0; i < 5; i++)
			GameUiHelper.Enable(icons[i], false);
		GameUiHelper.Enable(icons[5], true);
	}
	public void prevBtn2()
	{
		GameUiHelper.Drag(next2, true);
		GameUiHelper.Drag(prev2, false);
		for (int i = 0; i < 5; i++)
			GameUiHelper.Enable(icons[i], true);
		GameUiHelper.Enable(icons[5], false);
	}
	public void bDragItems(int no)
	{
		pos = itemButtons[no].transform.position;
		curItem = itemButtons[no];
		itemNo = no;
	}
	public void dragItem() {
		// A z of 100 places the pointer's screen point 100 units in front of the camera.
		curItem.transform.position = sceneCamera.GetComponent<Camera>().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}
	public void dropItems()
	{
		// A nonzero result from GameUiHelper.checkHit2 counts as a hit; otherwise the item only
		// returns to its home position.
		if (GameUiHelper.checkHit2(hit, curItem)!=0) 
		{
			Star.Emit (50);
			GameUiHelper.Sound (rewardSound, true);
			// Each pair of group indices maps to one slot, for example setIndex 5 takes the third
			// branch, leaving a copy at scale 1 and setting end[2]. Index 10 or above falls to the
			// last branch.
			if (setIndex < 2) 
			{
				GameUiHelper.Visible(soup, true);
				GameUiHelper.reScale(soup.gameObject, 2.0f);
				GameUiHelper.changeSprite(soup, BtnSp[itemNo]);
				curItem.transform.position = pos;
				end [0] = 1;
			} 
			else if (setIndex < 4) 
			{
				createNewItem ();
				end [1] = 1;
			} 
			else if (setIndex < 6) 
			{
				createNewItem2 ();
				end [2] = 1;
			} 
			else if (setIndex < 8) 
			{
				createNewItem2 ();
				end [3] = 1;
			} 
			else if (setIndex < 10) 
			{
				GameUiHelper.reScale(toySlot.gameObject, 2.0f);
				GameUiHelper.changeSprite (toySlot, BtnSp[itemNo]);
				curItem.transform.position = pos;
				end [4] = 1;
			} 
			else 
			{
				GameUiHelper.reScale(toySlotTwo.gameObject, 2.0f);
				GameUiHelper.changeSprite (toySlotTwo, BtnSp[itemNo]);
				curItem.transform.position = pos;
				end [5] = 1;
			}
		} 
		else
			curItem.transform.position = pos;
		// Checked after every drop, including misses, so done is enabled on the drop that sets the
		// last flag.
		if (end [0] == 1 && end [1] == 1 && end [2] == 1 && end [3] == 1 && end [4] == 1 && end [5] == 1)
			GameUiHelper.Enable (done, true);
	}
	public void createNewItem()
	{
		// Leaves a copy of extra under bound at the drop point, scaled 1.2, while the dragged
		// button goes back home.
		Transform newItem = Instantiate (extra);
		newItem.transform.SetParent(bound.transform);
		GameUiHelper.changeSprite (newItem, BtnSp[itemNo]);
		newItem.transform.position = curItem.transform.position;
		newItem.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);			
		curItem.transform.position = pos;
	}
	public void createNewItem2()
	{
		Transform newItem = Instantiate (extra);
		newItem.transform.SetParent(bound.transform);
		GameUiHelper.changeSprite (newItem, BtnSp[itemNo]);
		newItem.transform.position = curItem.transform.position;
		// Same as createNewItem except the copy keeps scale 1.
		newItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);			
		curItem.transform.position = pos;
	}
	public void createNewItem3()
	{
		Transform newItem = Instantiate (extra);
		newItem.transform.SetParent(bound.transform);
		GameUiHelper.changeSprite (newItem, BtnSp[itemNo]);
		newItem.transform.position = curItem.transform.position;
		newItem.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);			
		curItem.transform.position = pos;
	}
	public void endGame()
	{
		GameUiHelper.Enable (done, false);
		GameUiHelper.Enable (nextSceneButton, true);
		// Hides both trays so no more items can be dragged after the finish.
		GameUiHelper.Enable (tray.transform, false);
		GameUiHelper.Enable (tray2.transform, false);
		Flower1.Play ();
		Flower2.Play ();
		GameUiHelper.Sound (endSnd, true);
		GameUiHelper.Enable (adPanel, true);
	}
	public void captureScreen()
	{
		GameUiHelper.Enable (adPanel, false);
		// Moves the flower particles to a far-off point so they are out of the captured frame.
		Flower1.transform.position = new Vector3(2000f, 2000f, 0f);
		Flower2.transform.position = new Vector3(2000f, 2000f, 0f);
		// If no active object has the tag Btn, go is null and the next line throws.
		GameObject go = GameObject.FindGameObjectWithTag("Btn");
		GameUiHelper.Visible (go.transform, false);
		// Set before the coroutine starts, so CaptureFrame sees it after the end of the frame.
		grab = true;
		StartCoroutine (CaptureFrame());
		GameUiHelper.Enable (nextSceneButton, false);
	}
	public IEnumerator CaptureFrame()
	{
		// We should only read the pixels after rendering is complete
		yield return new WaitForEndOfFrame();
		if (grab)
		{
			// Render the camera's view.
			RenderTexture lastRenderTexture = source.targetTexture;
			// The camera renders once into renderTexture, then its own target and the active
			// render texture are restored so normal drawing is unchanged.
			source.targetTexture = renderTexture;
			source.Render();

			// Read the offscreen texture, made active for the read, into the texture.
			RenderTexture lastActive = RenderTexture.active;
			RenderTexture.active = renderTexture;
			// ReadPixels reads from RenderTexture.active, which is why renderTexture is made
			// active just before.
			sourceRender.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
			RenderTexture.active = lastActive;
			source.targetTexture = lastRenderTexture;

			// Finish the texture (basically applies changes you've made so far)
			sourceRender.Apply();

			// The pivot sits at the centre, with 100 pixels per world unit.
			capturedSprite = Sprite.Create(sourceRender, new Rect(0, 0, sourceRender.width, sourceRender.height), new Vector2(0.5f, 0.5f), 100);
			GameUiHelper.loadImg[2] = capturedSprite;

			// Make sure we don't come back here until the next photo is needed
			GameUiHelper.Level [2] = 1;
			grab = false;
		}
	}
}
