/*
 * Lets the player open groups of bowls and drag pieces onto six slots. A drop fills the first
 * slot, checked in order 0 to 5, that the dummy overlaps, and records the piece in
 * GameUiHelper.sMeat and onStick. Once all six are marked, bMode becomes 2 and next is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class SkewerBuilder : MonoBehaviour
{
	public Camera cam;
	public Transform[] bowl;
	public GameObject bBowl;
	public int lstBowl;
	public Transform[] iBtn;
	public Transform dummy;
	public Sprite[] dummySp;
	public Vector3 pos;
	public bool disp;
	public Transform[] high;
	public int mNo;
	public Transform[] meat;
	public Transform next;
	public GameObject clickSnd;
	public int[] onStick;

	public SkewerBuilder()
	{
		this.bowl = new Transform[16];
		this.onStick = new int[6];
	}

	public virtual void Start()
	{
		// Fills bowl with 16 Transforms from bBowl; pos keeps the dummy's start position so it can
		// be returned there after a hit.
		GameUiHelper.getObject(this.bBowl, this.bowl, 16);
		this.pos = this.dummy.transform.position;
	}

	/// <summary>
	/// Shows bowls no to no + 3 and zeroes the scale of the previous group; for example, no = 4
	/// shows entries 4 to 7, so no must be at most 12. Zeroing runs before reScale in each pass, so
	/// choosing the same group again still leaves it rescaled.
	/// </summary>
	public virtual void selectBowl(int no)
	{
		if (!(this.disp))
		{
			this.disp = true;
			for (int x = 0; x < 6; x++)
			{
				GameUiHelper.Visible(this.high[x], true);
			}
		}
		for (int y = 0; y < 4; y++)
		{
			GameUiHelper.Drag(this.iBtn[y], false);
			GameUiHelper.Drag(this.bowl[y + no], true);
			this.bowl[y + this.lstBowl].GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
			GameUiHelper.reScale(this.bowl[y + no].gameObject, 2f);
			// The four item buttons are turned off and re-enabled through timeDrag after 0.8
			// seconds.
			StartCoroutine(GameUiHelper.timeDrag(this.iBtn[y], 0.8f));
		}
		this.lstBowl = no;
	}

	public virtual void dragItem(int no)
	{
		GameUiHelper.changeSprite(this.dummy, this.dummySp[no]);
		this.mNo = no;
		this.dummy.transform.position = this.cam.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
	}

	public virtual void dropItem()
	{
		// On a miss the dummy stays where it was released; only a hit returns it to pos.
		for (int x = 0; x < 6; x++)
		{
			if (GameUiHelper.checkHit(this.dummy, this.high[x]) != 0)
			{
				GameUiHelper.Visible(this.high[x], false);
				GameUiHelper.Visible(this.meat[x], true);
				GameUiHelper.changeSprite(this.meat[x], this.dummySp[this.mNo]);
				this.dummy.transform.position = this.pos;
				GameUiHelper.sMeat[x] = this.mNo;
				this.onStick[x] = 1;
				GameUiHelper.Sound(this.clickSnd, true);
				print(x + " = " + GameUiHelper.sMeat[x]);
				break;
			}
		}
		if (this.onStick[0] != 0 && this.onStick[1] != 0 && this.onStick[2] != 0 && this.onStick[3] != 0 && this.onStick[4] != 0 && this.onStick[5] != 0)
		{
			GameUiHelper.bMode = 2;
			GameUiHelper.Enable(this.next, true);
		}
	}
}
