/*
 * Runs a drag-and-drop assembly screen. Item buttons sit on paged trays, and dropping an item on a
 * target fills a slot, marks that category complete, and finally captures the view as a sprite.
 * Start shows the glass chosen earlier, using GameUiHelper.glassNo and juiceNo, and sizes the
 * capture buffers to the screen. bDragItems, dragItem and dropItems share pos, curItem and itemNo,
 * so a drop depends on the values recorded when the drag began. Once all six entries of end are 1,
 * done appears, which leads on to endGame and then captureScreen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AssemblyStation : MonoBehaviour {

	public Camera cam;
	public Transform prev,next;
	public GameObject [] setBtns = new GameObject [10];
	public Animator tray;
	public bool trayStat;
	public int sNo,lstTray;

	public Transform soup;
	public Transform [] Btns;
	public Sprite[] BtnSp;

	public Transform hit;

	public Transform meat;
	public Sprite[] meatSp;

	public Transform fry,toy;

	public Transform juice,panel;

	/// <summary>
	/// One completion flag per category, set to 1 by dropItems. Pages 8–9 and 10–11 both write slot
	/// 4, so done can only appear after slots 0–5 have each been written by some branch.
	/// </summary>
	public int[] end = new int [6];
	public Transform done;
	public Transform bound,extra;

	public Transform meatF;
	public Transform[] meatG;

	public Sprite[] meatGSP;

	public Transform toy2,veg;

	public Transform[] icons;
	public Transform nxt;

	public Transform tray2;
	public ParticleSystem Flower1,Flower2;

	public GameObject clickSnd,revSnd,btnSnd,endSnd;

	public ParticleSystem Star;

	public Transform ad;

	public Transform []glass;
	public Sprite []glassSp;

	public Transform next2,prev2;

	public int itemNo;
	public Transform curItem;

	public  Vector3 pos;
	
	 public RenderTexture renderTexture ;
	
	 public Texture2D sourceRender, destinationRender ;
	
	 public bool grab ;
	
	 public Camera source ;

	public Sprite spr;

	public void Start ()
	{
		var glassNo = GameUiHelper.glassNo;
		
		// glassSp holds eight sprites per glass, so for example glassNo 2 with juiceNo 3 selects
		// sprite 2*8+3 = 19.
		var spriteNo = glassNo * 8 + GameUiHelper.juiceNo;
		
		print(spriteNo);
		
		GameUiHelper.Visible(glass[glassNo],true);
		
		GameUiHelper.changeSprite(glass[glassNo],glassSp[spriteNo]);

        // The texture and render texture are both screen-sized, because cap2 reads the full
        // renderTexture rectangle into sourceRender at offset 0,0.
        renderTexture = new RenderTexture(Screen.width, Screen.height,0);
			
		sourceRender = new Texture2D(Screen.width, Screen.height);
			
		source = this.cam;
	}
	
	/// <summary>
	/// Jumps straight to page no. Before the swap, lstTray must still name the page currently shown
	/// so that page is the one changeTray replaces; afterwards lstTray is set to no.
	/// </summary>
	public void changeBtns (int no)
	{
		openTray();
		sNo = no;
		GameUiHelper.changeTray (setBtns[lstTray], setBtns[no]);
		lstTray = no;
		
		GameUiHelper.Drag (prev, false);
		GameUiHelper.Drag (next, true);
		
	}


	public void openTray ()
	{
		
		// trayStat makes the "panel in" animation play only on the first call; nothing in this
		// class sets it back to false.
		if (!trayStat) {
			
			GameUiHelper.Animate (tray, "panel in");
			trayStat = true;
		}
		
		
		
		
	}


	public void nextBtn ()
	{
		
		// Steps one page forward, e.g. sNo 3 to 4. lstTray is updated too, so a later changeBtns
		// swaps out page 4.
		var x = sNo + 1;
		
		GameUiHelper.changeTray (setBtns[sNo], setBtns[x]);
		
		sNo = x;
		
		GameUiHelper.Drag (next, false);
		GameUiHelper.Drag (prev, true);
		lstTray = x;
		
		GameUiHelper.Sound(btnSnd,true);
		
	}

	public void prevBtn ()
	{
		
		var x = sNo - 1;
		
		GameUiHelper.changeTray (setBtns[sNo], setBtns[x]);
		
		GameUiHelper.Drag (next, true);
		GameUiHelper.Drag (prev, false);
		sNo = x;
		
		lstTray = x;
		
		GameUiHelper.Sound(btnSnd,true);
		
	}

	/// <summary>
	/// A second, independent pager: icons 0–4 form one page and icons 5 and 6 the other.
	/// </summary>
	public void nextBtn2 ()
	{
		
		GameUiHelper.Drag (next2, false);
		GameUiHelper.Drag (prev2, true);
		
		for (int i = 0; i < 5; i++)
			GameUiHelper.Enable(icons[i],false);
		
		GameUiHelper.Enable(icons[5],true);
		GameUiHelper.Enable(icons[6],true);
		

	}

	public void prevBtn2 ()
	{
		
		GameUiHelper.Drag (next2, true);
		GameUiHelper.Drag (prev2, false);
		
		for (int i = 0; i < 5; i++)
			GameUiHelper.Enable(icons[i],true);
		
		
		GameUiHelper.Enable(icons[5],false);
		GameUiHelper.Enable(icons[6],false);
	}

	public void bDragItems (int no)
	{
		// The start position is kept so every drop, hit or miss, can put the button back where it
		// came from.
		pos = Btns [no].transform.position;
		curItem = Btns [no];
		
		itemNo = no;

	}

	public void dragItem ()
	{
		// The z value of 100 places the mouse point 100 units in front of cam when converting to
		// world space.
		curItem.transform.position = cam.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}

	public void dropItems ()
	{
		// A nonzero result from checkHit2 counts as a hit. The branch is then chosen by the page
		// pair: sNo 0–1 fills fry, 2–3 soup, 4–5 toy2, 6–7 juice, 8–9 toy, 10–11 veg, and anything
		// higher picks a glass. For example, sNo 5 sets toy2 and end[2].
		if (GameUiHelper.checkHit2 (hit, curItem) != 0) {
			
			Star.Emit (50);
			GameUiHelper.Sound(revSnd,true);
			
			if (sNo < 2) {
				GameUiHelper.Enable (fry, true);
				GameUiHelper.reScale (fry.gameObject, 2f);
				GameUiHelper.changeSprite (fry, BtnSp [itemNo]);
				// The dragged button itself returns home; the drop is shown only by the target
				// taking on the button's sprite.
				curItem.transform.position = pos;
				end [0] = 1;
			} else if (sNo < 4) {
				GameUiHelper.Enable (soup, true);
				GameUiHelper.reScale (soup.gameObject, 2f);
				GameUiHelper.changeSprite (soup, BtnSp [itemNo]);
				curItem.transform.position = pos;
				end [1] = 1;
			} else if (sNo < 6) {
				
				GameUiHelper.reScale (toy2.gameObject, 2f);
				GameUiHelper.changeSprite (toy2, BtnSp [itemNo]);
				curItem.transform.position = pos;
				end [2] = 1;
			} else if (sNo < 8) {
				GameUiHelper.Enable (juice, true);
				GameUiHelper.reScale (juice.gameObject, 2f);
				GameUiHelper.changeSprite (juice, BtnSp [itemNo]);
				curItem.transform.position = pos;
				end [3] = 1;
			} else if (sNo < 10 ) {
				end [4] = 1;
				GameUiHelper.Enable (toy, true);
				GameUiHelper.reScale (toy.gameObject, 2f);
				GameUiHelper.changeSprite (toy, BtnSp [itemNo]);
				curItem.transform.position = pos;
			} else if (sNo < 12 ) {
				end [4] = 1;
				GameUiHelper.Enable (veg, true);
				GameUiHelper.reScale (veg.gameObject, 2f);
				GameUiHelper.changeSprite (veg, BtnSp [itemNo]);
				curItem.transform.position = pos;
			} else {
				
				// All six glasses are hidden first so that only the newly chosen one stays
				// visible.
				for (int i = 0; i < 6; i++)
					GameUiHelper.Visible (glass [i], false);
				
				// Glass buttons map to itemNo 36 and up; for example itemNo 38 gives glass 2 and
				// sprite 2*8+juiceNo.
				var glassNo = itemNo - 36;
				
				var spriteNo = glassNo * 8 + GameUiHelper.juiceNo;
				
				print(spriteNo);
				
				GameUiHelper.Visible(glass[glassNo],true);
				
				GameUiHelper.changeSprite(glass[glassNo],glassSp[spriteNo]);
				
				curItem.transform.position = pos;
				
				end [5] = 1;
			}
			
			
		} else
			curItem.transform.position = pos;
		
		// The completion check runs after every drop, including misses.
		if (end [0] == 1 && end [1] == 1 && end [2] == 1 && end [3] == 1 && end [4] == 1 && end [5] == 1) {
			GameUiHelper.Enable(done,true);
		}
		
		
	}

	/// <summary>
	/// Clones extra under bound at the place where the dragged button was released, giving it that
	/// button's sprite and a scale of 1.2, then sends the button home. createNewItem2 does the same
	/// at scale 1, and createNewItem3 matches this method.
	/// </summary>
	public void createNewItem ()
	{
		
		var newItem = Instantiate (extra);
		newItem.transform.SetParent (bound.transform);
		
		GameUiHelper.changeSprite (newItem, BtnSp [itemNo]);
		newItem.transform.position = curItem.transform.position;
		newItem.GetComponent<RectTransform>().localScale = new Vector3 ( 1.2f, 1.2f, 1.2f);
		
		curItem.transform.position = pos;
	}
	
	public void createNewItem2 ()
	{
		var newItem = Instantiate (extra);
		newItem.transform.SetParent (bound.transform);
		
		GameUiHelper.changeSprite (newItem, BtnSp [itemNo]);
		newItem.transform.position = curItem.transform.position;
		newItem.GetComponent<RectTransform>().localScale = new Vector3 ( 1f, 1f, 1f);
		
		curItem.transform.position = pos;
		
			
	}
	
	public void createNewItem3 ()
	{
		var newItem = Instantiate (extra);
		newItem.transform.SetParent (bound.transform);
		
		GameUiHelper.changeSprite (newItem, BtnSp [itemNo]);
		newItem.transform.position = curItem.transform.position;
		newItem.GetComponent<RectTransform>().localScale = new Vector3 ( 1.2f, 1.2f, 1.2f);
		
		curItem.transform.position = pos;
	}


	public void endGame ()
	{
		
		// Hides done and both trays, shows nxt and ad, and starts both flower effects and the end
		// sound.
		GameUiHelper.Enable(done,false);
		GameUiHelper.Enable(nxt,true);
		
		GameUiHelper.Enable(tray.transform,false);
		GameUiHelper.Enable(tray2.transform,false);
		
		Flower1.Play();
		Flower2.Play();
		
		GameUiHelper.Sound(endSnd,true);
		
		GameUiHelper.Enable(ad,true);

	}


	public void captureScreen ()
	{
		GameUiHelper.Enable (ad, false);
		// The two flower effects are moved to (2000, 2000, 0), and the first object tagged Btn is
		// hidden before the frame is captured.
		Flower1.transform.position = new Vector3(2000,2000,0);
		Flower2.transform.position = new Vector3(2000,2000,0);
		
		GameObject g = GameObject.FindGameObjectWithTag("Btn");
		GameUiHelper.Visible(g.transform,false);
		
		// grab is raised before the coroutine starts because cap2 captures only while it is true,
		// then clears it.
		grab =  true;
		StartCoroutine(cap2());
		

		GameUiHelper.Enable(nxt,false);
		
	}
	
	public IEnumerator cap2 ()
	{
		
		// Waiting for the end of the frame lets the hiding done in captureScreen take effect
		// before the render.
		yield return new WaitForEndOfFrame();
		if(grab)
		{
			 // The current active render texture and cam's target are saved and restored after
			 // ReadPixels, so normal rendering carries on to its previous target.
			 RenderTexture restoreRenderTexture = RenderTexture.active;
			
			RenderTexture.active = renderTexture;
			RenderTexture sourceRenderTexture = source.targetTexture;
			
			source.targetTexture = renderTexture;
			
			source.Render();
						
			sourceRender.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
			
			RenderTexture.active = restoreRenderTexture;
			source.targetTexture = sourceRenderTexture;
			
			// Apply uploads the pixels read into sourceRender before the sprite is built from it.
			sourceRender.Apply ();
			
			// The sprite covers the whole capture with a centre pivot at 100 pixels per unit; it
			// is stored in GameUiHelper.loadImg[3], and Level[3] is flagged as done.
			spr = Sprite.Create (sourceRender, new Rect(0, 0, sourceRender.width, sourceRender.height), new Vector2(0.5f, 0.5f), 100);
	
			
			GameUiHelper.loadImg[3] = spr;
			GameUiHelper.Level[3] = 1;
		
		grab = false;
		}
		
	}
	


}
