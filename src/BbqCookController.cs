/*
 * Runs a fixed preparation sequence: the player picks a meat, drags five ingredients into a bowl
 * one at a time, closes the lid and waits out a short countdown. Each press handler saves the
 * item's position in pos, and the matching drop either accepts the item over hitB or snaps it back
 * and reshows its arrow. An accepted drop starts a two-second coroutine that enables the next item
 * and its arrow, so the order is always soup, salt, nut, brown, pepper, lid. The chosen meat goes
 * to GameUiHelper.meatNo, and marinade sets GameUiHelper.bMode to 1 for later scenes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class BbqCookController : MonoBehaviour
{
	public Transform icon1;
	public Transform icon2;
	public Transform btn1;
	public Transform btn2;
	/// <summary>
	/// Only entries 0 to 3 are used, by startBBQ and nextBtn1.
	/// </summary>
	public Transform[] meatBtn;
	public Transform next;
	public Transform bowlFull;
	public Transform meat;
	/// <summary>
	/// Indexed by the number passed to selectMeat, as is mMeatSp.
	/// </summary>
	public Sprite[] meatSp;
	public Transform mMeat;
	public Sprite[] mMeatSp;
	public Transform soup;
	public Transform salt;
	public Transform nut;
	public Transform brown;
	public Transform pepper;
	public Transform bSoup;
	public Transform bSalt;
	public Transform bNut;
	public Transform bBrown;
	public Transform bPepper;
	/// <summary>
	/// Indices 0 to 5 follow the drag order: soup, salt, nut, brown, pepper, lid.
	/// </summary>
	public Transform[] stepArrows;
	public Transform dragMarker;
	public Transform hitB;
	/// <summary>
	/// Entries 0 to 4 are shown while the matching ingredient settles, in the same order as
	/// stepArrows.
	/// </summary>
	public Transform[] objAni;
	/// <summary>
	/// Start position of whichever item was last pressed; each drop method snaps its item back
	/// here, so a drop assumes its own bDrag method ran first.
	/// </summary>
	public Vector3 pos;
	public Transform lid;
	public Transform bLid;
	public Transform timeDisp;
	public Text disp;
	/// <summary>
	/// Changed only by timer, which writes the pair to disp as min:sec with no zero padding, for
	/// example 1:5.
	/// </summary>
	public int min;
	public int sec;
	public Transform next2;
	public ParticleSystem soupPart;
	public ParticleSystem nutPart;
	public ParticleSystem brownPart;
	public ParticleSystem saltPart;
	public ParticleSystem pepperPart;
	public GameObject flourSnd;
	public GameObject saltSnd;
	public GameObject waterSnd;

	public BbqCookController()
	{
		// Countdown starts at 1:59; 59 is also the value sec wraps back to each minute.
		this.min = 1;
		this.sec = 59;
	}

	/// <summary>
	/// Only menu 0 goes further; any other value just hides both icons and disables both buttons.
	/// </summary>
	public virtual void selectMenu(int no)
	{
		GameUiHelper.Visible(this.icon1, false);
		GameUiHelper.Visible(this.icon2, false);
		GameUiHelper.Enable(this.btn1, false);
		GameUiHelper.Enable(this.btn2, false);
		if (no == 0)
		{
			this.startBBQ();
		}
	}

	public virtual void selectMeat(int no)
	{
		// Stored statically so GrillStage and DishAssembler use the same sprite index later; no
		// must be a valid index into both meatSp and mMeatSp.
		GameUiHelper.meatNo = no;
		GameUiHelper.changeSprite(this.meat, this.meatSp[no]);
		GameUiHelper.changeSprite(this.mMeat, this.mMeatSp[no]);
		GameUiHelper.Enable(this.next, true);
	}

	public virtual void Start()
	{
	}

	public virtual void startBBQ()
	{
		print("working");
		GameUiHelper.reScale(this.meatBtn[0].gameObject, 2f);
		GameUiHelper.reScale(this.meatBtn[1].gameObject, 2f);
		GameUiHelper.reScale(this.meatBtn[2].gameObject, 2f);
		GameUiHelper.reScale(this.meatBtn[3].gameObject, 2f);
	}

	/// <summary>
	/// The meat buttons and bowl go through the helper's rescale calls first, and the ingredients
	/// follow one second later.
	/// </summary>
	public virtual void nextBtn1()
	{
		GameUiHelper.Enable(this.next, false);
		for (int x = 0; x < 4; x++)
		{
			GameUiHelper.reScale2(this.meatBtn[x].gameObject, 2f);
		}
		GameUiHelper.reScale(this.bowlFull.gameObject, 2f);
		this.StartCoroutine(this.delayObjects1(1f));
	}

	/// <summary>
	/// All five ingredients are rescaled together, but only soup is enabled, so the chain has to
	/// start with soup; the settle coroutines enable the other four one by one.
	/// </summary>
	public virtual IEnumerator delayObjects1(float time)
	{
		yield return new WaitForSeconds(time);
		GameUiHelper.reScale(this.soup.gameObject, 2f);
		GameUiHelper.reScale(this.salt.gameObject, 2f);
		GameUiHelper.reScale(this.nut.gameObject, 2f);
		GameUiHelper.reScale(this.brown.gameObject, 2f);
		GameUiHelper.reScale(this.pepper.gameObject, 2f);
		GameUiHelper.Enable(this.soup, true);
		StartCoroutine(GameUiHelper.timeVisi(1, stepArrows[0]));
	}

	/// <summary>
	/// Press handler for soup; every ingredient and the lid repeat this pattern with their own
	/// arrow index.
	/// </summary>
	public virtual void bDragSoup()
	{
		this.pos = this.soup.transform.position;
		GameUiHelper.Visible(this.dragMarker, true);
		GameUiHelper.Visible(this.stepArrows[0], false);
	}

	public virtual void dropSoup()
	{
		// A nonzero checkHit result counts as a hit on the bowl area.
		if (GameUiHelper.checkHit(this.hitB, this.soup) != 0)
		{
			this.soupPart.enableEmission = true;
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Enable(this.soup, false);
			// The accepted item returns to its start slot and is disabled, while its bowl layer
			// bSoup fades in over 2 seconds.
			this.soup.transform.position = this.pos;
			GameUiHelper.Visible(this.objAni[0], true);
			GameUiHelper.alphaUp(this.bSoup, 2f);
			GameUiHelper.Visible(this.bSoup, true);
			// The next step is unlocked only by this coroutine, after the same 2 seconds.
			this.StartCoroutine(this.SoupSettle(2f));
			GameUiHelper.Sound(this.waterSnd, true);
		}
		else
		{
			// On a miss nothing else changes, so the player can simply retry.
			this.soup.transform.position = this.pos;
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Visible(this.stepArrows[0], true);
		}
	}

	/// <summary>
	/// Undoes what dropSoup switched on (particles, objAni[0], water sound) and then enables salt
	/// with arrow 1.
	/// </summary>
	public virtual IEnumerator SoupSettle(float time)
	{
		yield return new WaitForSeconds(time);
		GameUiHelper.Enable(this.salt, true);
		GameUiHelper.Visible(this.stepArrows[1], true);
		GameUiHelper.Visible(this.objAni[0], false);
		this.soupPart.enableEmission = false;
		GameUiHelper.Sound(this.waterSnd, false);
	}

	public virtual void bDragSalt()
	{
		this.pos = this.salt.transform.position;
		GameUiHelper.Visible(this.dragMarker, true);
		GameUiHelper.Visible(this.stepArrows[1], false);
	}

	public virtual void dropSalt()
	{
		if (GameUiHelper.checkHit(this.hitB, this.salt) != 0)
		{
			this.saltPart.enableEmission = true;
			GameUiHelper.Sound(this.saltSnd, true);
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Enable(this.salt, false);
			this.salt.transform.position = this.pos;
			GameUiHelper.Visible(this.objAni[1], true);
			GameUiHelper.Visible(this.bSalt, true);
			GameUiHelper.alphaUp(this.bSalt, 2f);
			// bSalt gets both a visibility timer and a fade, each 2 seconds like SaltSettle.
			StartCoroutine(GameUiHelper.timeVisi(2f, bSalt));
			this.StartCoroutine(this.SaltSettle(2f));
		}
		else
		{
			this.salt.transform.position = this.pos;
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Visible(this.stepArrows[1], true);
		}
	}

	/// <summary>
	/// Same pattern as SoupSettle, handing off to nut and arrow 2.
	/// </summary>
	public virtual IEnumerator SaltSettle(float time)
	{
		yield return new WaitForSeconds(time);
		this.saltPart.enableEmission = false;
		GameUiHelper.Enable(this.nut, true);
		GameUiHelper.Visible(this.stepArrows[2], true);
		GameUiHelper.Visible(this.objAni[1], false);
		GameUiHelper.Sound(this.saltSnd, false);
	}

	public virtual void bDragNut()
	{
		this.pos = this.nut.transform.position;
		GameUiHelper.Visible(this.dragMarker, true);
		GameUiHelper.Visible(this.stepArrows[2], false);
	}

	public virtual void dropNut()
	{
		if (GameUiHelper.checkHit(this.hitB, this.nut) != 0)
		{
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Enable(this.nut, false);
			this.nut.transform.position = this.pos;
			GameUiHelper.Visible(this.objAni[2], true);
			this.nutPart.enableEmission = true;
			StartCoroutine(GameUiHelper.timeVisi(2f, bNut));
			this.StartCoroutine(this.NutSettle(2f));
			GameUiHelper.Sound(this.flourSnd, true);
			GameUiHelper.Visible(this.bNut, true);
			GameUiHelper.alphaUp(this.bNut, 2f);
		}
		else
		{
			this.nut.transform.position = this.pos;
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Visible(this.stepArrows[2], true);
		}
	}

	/// <summary>
	/// Hands off to brown and arrow 3; nut and brown share flourSnd, and because brown is enabled
	/// only here, this stop always comes before dropBrown starts the sound again.
	/// </summary>
	public virtual IEnumerator NutSettle(float time)
	{
		yield return new WaitForSeconds(time);
		GameUiHelper.Enable(this.brown, true);
		GameUiHelper.Visible(this.stepArrows[3], true);
		GameUiHelper.Visible(this.objAni[2], false);
		this.nutPart.enableEmission = false;
		GameUiHelper.Sound(this.flourSnd, false);
	}

	public virtual void bDragBrown()
	{
		this.pos = this.brown.transform.position;
		GameUiHelper.Visible(this.dragMarker, true);
		GameUiHelper.Visible(this.stepArrows[3], false);
	}

	public virtual void dropBrown()
	{
		if (GameUiHelper.checkHit(this.hitB, this.brown) != 0)
		{
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Enable(this.brown, false);
			this.brown.transform.position = this.pos;
			GameUiHelper.Visible(this.objAni[3], true);
			this.brownPart.enableEmission = true;
			StartCoroutine(GameUiHelper.timeVisi(2f, bBrown));
			this.StartCoroutine(this.BrownSettle(2f));
			GameUiHelper.Sound(this.flourSnd, true);
			GameUiHelper.Visible(this.bBrown, true);
			GameUiHelper.alphaUp(this.bBrown, 2f);
		}
		else
		{
			this.brown.transform.position = this.pos;
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Visible(this.stepArrows[3], true);
		}
	}

	/// <summary>
	/// Hands off to pepper and arrow 4.
	/// </summary>
	public virtual IEnumerator BrownSettle(float time)
	{
		yield return new WaitForSeconds(time);
		GameUiHelper.Enable(this.pepper, true);
		GameUiHelper.Visible(this.stepArrows[4], true);
		this.brownPart.enableEmission = false;
		GameUiHelper.Visible(this.objAni[3], false);
		GameUiHelper.Sound(this.flourSnd, false);
	}

	public virtual void bDragPepper()
	{
		this.pos = this.pepper.transform.position;
		GameUiHelper.Visible(this.dragMarker, true);
		GameUiHelper.Visible(this.stepArrows[4], false);
	}

	public virtual void dropPepper()
	{
		if (GameUiHelper.checkHit(this.hitB, this.pepper) != 0)
		{
			GameUiHelper.Visible(this.dragMarker, false);
			this.pepperPart.enableEmission = true;
			GameUiHelper.Enable(this.pepper, false);
			this.pepper.transform.position = this.pos;
			GameUiHelper.Visible(this.objAni[4], true);
			StartCoroutine(GameUiHelper.timeVisi(2f, bPepper));
			this.StartCoroutine(this.PepperSettle(2f));
			// Pepper reuses saltSnd, and its bowl layer fades up over 3 seconds instead of 2.
			GameUiHelper.Sound(this.saltSnd, true);
			GameUiHelper.Visible(this.bPepper, true);
			GameUiHelper.alphaUp(this.bPepper, 3f);
		}
		else
		{
			this.pepper.transform.position = this.pos;
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Visible(this.stepArrows[4], true);
		}
	}

	/// <summary>
	/// After the last ingredient, all five items go through reScale2, the lid is resized and made
	/// draggable, and arrow 5 points to it.
	/// </summary>
	public virtual IEnumerator PepperSettle(float time)
	{
		yield return new WaitForSeconds(time);
		GameUiHelper.Visible(this.objAni[4], false);
		GameUiHelper.reScale2(this.soup.gameObject, 2f);
		GameUiHelper.reScale2(this.salt.gameObject, 2f);
		GameUiHelper.reScale2(this.nut.gameObject, 2f);
		GameUiHelper.reScale2(this.brown.gameObject, 2f);
		GameUiHelper.reScale2(this.pepper.gameObject, 2f);
		GameUiHelper.reScaleSize(this.lid.gameObject, 2f, 0.8f);
		GameUiHelper.Drag(this.lid, true);
		GameUiHelper.Visible(this.stepArrows[5], true);
		this.pepperPart.enableEmission = false;
		GameUiHelper.Sound(this.saltSnd, false);
	}

	public virtual void bDragLid()
	{
		this.pos = this.lid.transform.position;
		GameUiHelper.Visible(this.dragMarker, true);
		GameUiHelper.Visible(this.stepArrows[5], false);
	}

	public virtual void dropLid()
	{
		if (GameUiHelper.checkHit(this.hitB, this.lid) != 0)
		{
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Enable(this.lid, false);
			this.lid.transform.position = this.pos;
			GameUiHelper.Visible(this.bLid, true);
			GameUiHelper.Visible(this.timeDisp, true);
			// timer is found by its name string, so renaming the method breaks both this call and
			// CancelInvoke; ticks start after 0.5 seconds and repeat every 0.05.
			this.InvokeRepeating("timer", 0.5f, 0.05f);
			this.marinade();
		}
		else
		{
			this.lid.transform.position = this.pos;
			GameUiHelper.Visible(this.dragMarker, false);
			GameUiHelper.Visible(this.stepArrows[5], true);
		}
	}

	/// <summary>
	/// Trace from 1:59: each tick lowers sec, so the display reads 1:58 down to 1:0 over 59 ticks;
	/// the next tick wraps to min 0, sec 59 and shows 0:58; 58 more ticks reach 0:0. That is 118
	/// ticks, the last about 5.85 seconds after the first.
	/// </summary>
	public virtual void timer()
	{
		if (sec == 0)
		{
			min--;
			sec = 59;
		}
		// The last tick of the last minute, with sec at 1 before the decrement below, stops the
		// countdown, so it runs down to 0:0.
		if (min == 0 && sec == 1)
		{
			this.CancelInvoke("timer");
			GameUiHelper.Visible(this.timeDisp, false);
			GameUiHelper.Enable(this.next2, true);
		}
		sec--;
		this.disp.text = min + ":" + sec;
	}

	/// <summary>
	/// Fades all five bowl layers and meat out over 5 seconds while mMeat fades in over 2; bMode 1
	/// sends GrillStage and DishAssembler down their single-meat path.
	/// </summary>
	public virtual void marinade()
	{
		GameUiHelper.alphaDown(this.bSoup, 5f);
		GameUiHelper.alphaDown(this.bSalt, 5f);
		GameUiHelper.alphaDown(this.bNut, 5f);
		GameUiHelper.alphaDown(this.bBrown, 5f);
		GameUiHelper.alphaDown(this.bPepper, 5f);
		GameUiHelper.Visible(this.mMeat, true);
		GameUiHelper.alphaUp(this.mMeat, 2f);
		GameUiHelper.alphaDown(this.meat, 5f);
		GameUiHelper.bMode = 1;
	}
}
