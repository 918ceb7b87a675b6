/*
 * Runs the grill step for whichever path GameUiHelper.bMode records: mode 1 waits for the single
 * meat to be dragged out of the bowl, mode 2 grills six pieces at once. Both paths show the
 * loader, play "hot" on slide and start three ten-second helper coroutines that reveal next, make
 * it draggable and hide the loader.
 */
using System;
using UnityEngine;

[Serializable]
public class GrillStage : MonoBehaviour
{
	public Transform meat;
	public Sprite[] meatSp;
	public Transform gMeat;
	public Sprite[] gMeatSp;
	public Transform bowl;
	public Transform bMeat;
	public Sprite[] bMeatSp;
	public Transform dragHint;
	public Transform dragArea;
	public Animator slide;
	public Transform loader;
	public Transform next;
	public Transform[] meatS;
	public Transform[] meatG;
	public Transform meatF;
	public Sprite[] meatSSP;
	public Sprite[] meatGSP;

	/// <summary>
	/// The three meatNo sprites are set in every mode, after the branch.
	/// </summary>
	public virtual void Start()
	{
		if (GameUiHelper.bMode == 1)
		{
			GameUiHelper.reScale(this.bowl.gameObject, 2f);
			GameUiHelper.Enable(this.bowl, true);
			GameUiHelper.Visible(this.dragHint, true);
		}
		else if (GameUiHelper.bMode == 2)
		{
			GameUiHelper.Visible(this.meatF, true);
			// Each of the six pieces takes its sprite index from sMeat, which
			// SkewerBuilder.dropItem fills.
			for (int x = 0; x < 6; x++)
			{
				GameUiHelper.changeSprite(this.meatS[x], this.meatSSP[GameUiHelper.sMeat[x]]);
				GameUiHelper.changeSprite(this.meatG[x], this.meatGSP[GameUiHelper.sMeat[x]]);
			}
			StartGrill2();
		}
		GameUiHelper.changeSprite(this.bMeat, this.bMeatSp[GameUiHelper.meatNo]);
		GameUiHelper.changeSprite(this.gMeat, this.gMeatSp[GameUiHelper.meatNo]);
		GameUiHelper.changeSprite(this.meat, this.meatSp[GameUiHelper.meatNo]);
	}

	public virtual void bDrag()
	{
		GameUiHelper.Visible(this.dragArea, true);
		GameUiHelper.Visible(this.dragHint, false);
	}

	/// <summary>
	/// There is no hit test, so any release of the drag starts the grill.
	/// </summary>
	public virtual void dropMeat()
	{
		GameUiHelper.Visible(this.dragArea, false);
		GameUiHelper.Enable(this.bMeat, false);
		GameUiHelper.reScale2(this.bowl.gameObject, 2f);
		GameUiHelper.Visible(this.meat, true);
		GameUiHelper.reScale(this.meat.gameObject, 2f);
		this.StartGrill();
	}

	public virtual void StartGrill()
	{
		GameUiHelper.Visible(this.gMeat, true);
		GameUiHelper.alphaUp(this.gMeat, 10f);
		GameUiHelper.Visible(this.loader, true);
		GameUiHelper.Animate(this.slide, "hot");
		// All three delays are 10 seconds, the same as the alphaUp on gMeat, so next appears as
		// the loader hides.
		StartCoroutine(GameUiHelper.timeVisi(10f, next));
		StartCoroutine(GameUiHelper.timeDrag(this.next, 10f));
		StartCoroutine(GameUiHelper.hideObj(this.loader, 10f));
	}

	public virtual void StartGrill2()
	{
		for (int x = 0; x < 6; x++)
		{
			GameUiHelper.Visible(this.meatG[x], true);
			GameUiHelper.alphaUp(this.meatG[x], 10f);
		}
		GameUiHelper.Visible(this.loader, true);
		GameUiHelper.Animate(this.slide, "hot");
		StartCoroutine(GameUiHelper.timeVisi(10f, next));
		StartCoroutine(GameUiHelper.timeDrag(this.next, 10f));
		StartCoroutine(GameUiHelper.hideObj(this.loader, 10f));
	}
}
