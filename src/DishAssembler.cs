/*
 * Lets the player drop items from a paged tray onto a dish area, then captures the scene as a
 * sprite. The tray page index sNo decides which slot a hit fills: pages 0-1 swap the soup sprite,
 * 2-3 add a new copy of extra under bound, 4-5 fry, 6-7 juice, 8 and up toy. Each slot sets one
 * flag in end, and done is enabled once all five are set. cap2 renders the camera into a texture
 * and stores the result in GameUiHelper.loadImg[0] for End.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DishAssembler : MonoBehaviour
{
	public Camera cam;
	public Transform prev;
	public Transform next;
	public GameObject[] setBtns;
	public Animator tray;
	/// <summary>
	/// False until openTray first runs; after that the "panel in" animation is not played again.
	/// </summary>
	public bool trayStat;
	/// <summary>
	/// Current tray page, an index into the 10 slots of setBtns; lstTray follows it so the next
	/// page change knows which panel to swap out.
	/// </summary>
	public int sNo;
	public int lstTray;
	public Transform soup;
	public Transform[] Btns;
	public Sprite[] BtnSp;
	public Transform hit;
	public Transform meat;
	public Sprite[] meatSp;
	public Transform fry;
	public Transform toy;
	public Transform juice;
	public Transform panel;
	/// <summary>
	/// One flag per slot, in the order soup, extra items, fry, juice, toy; nothing here clears
	/// them.
	/// </summary>
	public int[] end;
	public Transform done;
	public Transform bound;
	public Transform extra;
	public Transform meatF;
	public Transform[] meatG;
	public Sprite[] meatGSP;
	public Transform nxt;
	public Transform tray2;
	public ParticleSystem Flower1;
	public ParticleSystem Flower2;
	public GameObject clickSnd;
	public GameObject revSnd;
	public GameObject btnSnd;
	public GameObject endSnd;
	public ParticleSystem Star;
	public Transform adPanel;
	public int itemNo;
	public Transform curItem;
	public Vector3 pos;
	public RenderTexture renderTexture;
	public Texture2D sourceRender;
	public Texture2D destinationRender;
	public bool grab;
	public Camera source;
	public Sprite spr;

	public DishAssembler()
	{
		this.setBtns = new GameObject[10];
		this.end = new int[5];
	}

	/// <summary>
	/// Mode 2 takes six sprite indices from sMeat, so SkewerBuilder must have filled all six. The
	/// render targets are sized to the screen only here.
	/// </summary>
	public virtual void Start()
	{
		if (GameUiHelper.bMode == 1)
		{
			GameUiHelper.Visible(this.meat, true);
			GameUiHelper.changeSprite(this.meat, this.meatSp[GameUiHelper.meatNo]);
		}
		else if (GameUiHelper.bMode == 2)
		{
			GameUiHelper.Visible(this.meatF, true);
			for (int x = 0; x < 6; x++)
			{
				GameUiHelper.changeSprite(this.meatG[x], this.meatGSP[GameUiHelper.sMeat[x]]);
			}
		}
		this.renderTexture = new RenderTexture(Screen.width, Screen.height, 0);
		this.sourceRender = new Texture2D(Screen.width, Screen.height);
		this.source = this.cam;
	}

	/// <summary>
	/// Whatever no is, prev is left undraggable and next draggable afterwards.
	/// </summary>
	public virtual void changeBtns(int no)
	{
		this.openTray();
		this.sNo = no;
		GameUiHelper.changeTray(this.setBtns[this.lstTray], this.setBtns[no]);
		this.lstTray = no;
		GameUiHelper.Drag(this.prev, false);
		GameUiHelper.Drag(this.next, true);
	}

	public virtual void openTray()
	{
		if (!(this.trayStat))
		{
			GameUiHelper.Animate(this.tray, "panel in");
			this.trayStat = true;
		}
	}

	/// <summary>
	/// sNo + 1 must stay below 10, the size of setBtns, because nothing here bounds it; prevBtn
	/// likewise needs sNo above 0.
	/// </summary>
	public virtual void nextBtn()
	{
		int x = sNo + 1;
		GameUiHelper.changeTray(this.setBtns[this.sNo], this.setBtns[x]);
		this.sNo = x;
		GameUiHelper.Drag(this.next, false);
		GameUiHelper.Drag(this.prev, true);
		this.lstTray = x;
		GameUiHelper.Sound(this.btnSnd, true);
	}

	public virtual void prevBtn()
	{
		int x = sNo - 1;
		GameUiHelper.changeTray(this.setBtns[this.sNo], this.setBtns[x]);
		GameUiHelper.Drag(this.next, true);
		GameUiHelper.Drag(this.prev, false);
		this.sNo = x;
		this.lstTray = x;
		GameUiHelper.Sound(this.btnSnd, true);
	}

	/// <summary>
	/// Records the pressed button, its index into BtnSp and its start position, so dropItems can
	/// restore it.
	/// </summary>
	public virtual void bDragItems(int no)
	{
		this.pos = this.Btns[no].transform.position;
		this.curItem = this.Btns[no];
		this.itemNo = no;
	}

	public virtual void dragItem()
	{
		// The item is placed at a world point 100 units from the camera under the pointer, once
		// per call.
		this.curItem.transform.position = this.cam.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
	}

	public virtual void dropItems()
	{
		// Example: with sNo at 5, a hit sets fry to BtnSp[itemNo] and sets end[2]; every branch
		// returns the button to pos, so the button itself stays in the tray.
		if (GameUiHelper.checkHit2(this.hit, this.curItem) != 0)
		{
			this.Star.Emit(50);
			GameUiHelper.Sound(this.revSnd, true);
			if (sNo < 2)
			{
				GameUiHelper.reScale(this.soup.gameObject, 2f);
				GameUiHelper.changeSprite(this.soup, this.BtnSp[this.itemNo]);
				this.curItem.transform.position = this.pos;
				this.end[0] = 1;
			}
			else if (sNo < 4)
			{
				this.createNewItem();
				this.end[1] = 1;
			}
			else if (sNo < 6)
			{
				GameUiHelper.reScale(this.fry.gameObject, 2f);
				GameUiHelper.changeSprite(this.fry, this.BtnSp[this.itemNo]);
				this.curItem.transform.position = this.pos;
				this.end[2] = 1;
			}
			else if (sNo < 8)
			{
				GameUiHelper.reScale(this.juice.gameObject, 2f);
				GameUiHelper.changeSprite(this.juice, this.BtnSp[this.itemNo]);
				this.curItem.transform.position = this.pos;
				this.end[3] = 1;
			}
			else
			{
				GameUiHelper.reScale(this.toy.gameObject, 2f);
				GameUiHelper.changeSprite(this.toy, this.BtnSp[this.itemNo]);
				this.curItem.transform.position = this.pos;
				this.end[4] = 1;
			}
		}
		else
		{
			this.curItem.transform.position = this.pos;
		}
		// Checked after misses as well, but done can only be enabled after at least one hit in
		// each of the five slot groups.
		if (this.end[0] == 1 && this.end[1] == 1 && this.end[2] == 1 && this.end[3] == 1 && this.end[4] == 1)
		{
			GameUiHelper.Enable(this.done, true);
		}
	}

	/// <summary>
	/// Each hit in this group adds a new piece rather than replacing a sprite; the copy is
	/// reparented to bound, placed where the button was released, and its scale is set to 1 after
	/// parenting.
	/// </summary>
	public virtual void createNewItem()
	{
		Transform x = UnityEngine.Object.Instantiate(this.extra);
		x.transform.SetParent(this.bound.transform);
		GameUiHelper.changeSprite(x, this.BtnSp[this.itemNo]);
		x.transform.position = this.curItem.transform.position;
		x.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		this.curItem.transform.position = this.pos;
	}

	public virtual void endGame()
	{
		GameUiHelper.Enable(this.done, false);
		GameUiHelper.Enable(this.nxt, true);
		GameUiHelper.Enable(this.tray.transform, false);
		GameUiHelper.Enable(this.tray2.transform, false);
		this.Flower1.Play();
		this.Flower2.Play();
		GameUiHelper.Sound(this.endSnd, true);
		GameUiHelper.Enable(this.adPanel, true);
	}

	/// <summary>
	/// Moves the flower particles far off screen and hides the first Btn-tagged object before the
	/// capture; grab lets each request run cap2's capture only once.
	/// </summary>
	public virtual void captureScreen()
	{
		GameUiHelper.Enable(this.adPanel, false);
		this.Flower1.transform.position = new Vector3(2000, 2000, 0);
		this.Flower2.transform.position = new Vector3(2000, 2000, 0);
		GameObject x = GameObject.FindGameObjectWithTag("Btn");
		GameUiHelper.Visible(x.transform, false);
		this.grab = true;
		StartCoroutine(cap2());
		GameUiHelper.Enable(this.nxt, false);
	}

	public virtual IEnumerator cap2()
	{
		// Waiting for the end of the frame lets the hiding above take effect before the render.
		yield return new WaitForEndOfFrame();
		if (this.grab)
		{
			RenderTexture target = this.source.targetTexture;
			this.source.targetTexture = this.renderTexture;
			this.source.Render();
			RenderTexture active = RenderTexture.active;
			RenderTexture.active = this.renderTexture;
			// Both textures were sized to the screen in Start, so reading the full rect from the
			// origin fits sourceRender.
			this.sourceRender.ReadPixels(new Rect(0, 0, this.renderTexture.width, this.renderTexture.height), 0, 0);
			// The camera's original target and the active render texture are restored so normal
			// rendering goes back to the screen.
			RenderTexture.active = active;
			this.source.targetTexture = target;
			this.sourceRender.Apply();
			// Pivot at the centre, 100 pixels per unit; Level[0] is set to 1 beside the stored
			// sprite.
			this.spr = Sprite.Create(sourceRender, new Rect(0, 0, sourceRender.width, sourceRender.height), new Vector2(0.5f, 0.5f), 100f);
			GameUiHelper.loadImg[0] = this.spr;
			GameUiHelper.Level[0] = 1;
			this.grab = false;
		}
	}
}
