/*
 * Exercises GameUiHelper's static tools on bare boxes built outside any scene: three hit tests,
 * scale, move and alpha tweens, delayed show and hide coroutines, and array shuffling. Tweens and
 * coroutines only advance when game.Run moves time, so each check sits just before or just after a
 * step's duration.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameUiHelperTests : GameTest
{
	/// <summary>
	/// A box with RectTransform, CanvasGroup and Image placed at x on the horizontal axis.
	/// </summary>
	static GameObject Box(float x) => new GameObject("box", typeof(RectTransform), typeof(CanvasGroup), typeof(Image)) { transform = { position = new Vector3(x, 0, 0) } };

	/// <summary>
	/// At 50 apart checkHit2 already reports no hit while the other two still do; at 100 and 300
	/// none of them does.
	/// </summary>
	[Theory]
	[InlineData(30, 1, 1, 1)]
	[InlineData(50, 1, 0, 1)]
	[InlineData(100, 0, 0, 0)]
	[InlineData(300, 0, 0, 0)]
	public void HitTestsCountOverlapButNotTouchingEdges(float x, int hit, int hit2, int hit3)
	{
		Transform a = Box(0).transform, b = Box(x).transform;
		Assert.Equal(hit, GameUiHelper.checkHit(a, b));
		Assert.Equal(hit2, GameUiHelper.checkHit2(a, b));
		Assert.Equal(hit3, GameUiHelper.checkHit3(a, b));
	}

	[Fact]
	public void ScalesAndMovesReachTheirTargetsOverFrames()
	{
		GameObject box = Box(0);
		// reScale reaches scale 1 by 0.8 s, passing the middle at 0.3 s; reScale2 locks the box at
		// once and shrinks x and y to 0 with z left at 1.
		GameUiHelper.reScale(box, 2f);
		game.Run(0.3f);
		Assert.InRange(box.transform.localScale.x, 0.2f, 0.8f);
		game.Run(0.5f);
		Assert.Equal(new Vector3(1, 1, 1), box.transform.localScale);
		GameUiHelper.reScale2(box, 2f);
		Assert.False(box.GetComponent<CanvasGroup>().interactable);
		game.Run(0.8f);
		Assert.Equal(new Vector3(0, 0, 1), box.transform.localScale);
		// moveTo reaches x = 100 in about a second, and y stays 0.
		GameUiHelper.moveTo(box, 100, 100);
		game.Run(0.5f);
		Assert.InRange(box.transform.position.x, 40, 60);
		game.Run(0.6f);
		Assert.Equal(new Vector3(100, 0, 0), box.transform.position);
	}

	[Fact]
	public void AlphaUpAndDownFadeOverTheirSeconds()
	{
		GameObject box = Box(0);
		// alphaUp starts at 0, is about half at 1 s and full after 2.1 s; alphaDown runs the same
		// curve back.
		GameUiHelper.alphaUp(box.transform, 2f);
		Assert.Equal(0, box.GetComponent<CanvasRenderer>().GetAlpha());
		game.Run(1f);
		Assert.InRange(box.GetComponent<CanvasRenderer>().GetAlpha(), 0.45f, 0.55f);
		game.Run(1.1f);
		Assert.Equal(1, box.GetComponent<CanvasRenderer>().GetAlpha());
		GameUiHelper.alphaDown(box.transform, 2f);
		game.Run(1f);
		Assert.InRange(box.GetComponent<CanvasRenderer>().GetAlpha(), 0.45f, 0.55f);
		game.Run(1.1f);
		Assert.Equal(0, box.GetComponent<CanvasRenderer>().GetAlpha());
	}

	[Fact]
	public void DelayedStepsActAfterTheirDelayAndNotBefore()
	{
		// Every step uses a one-second delay: at 0.9 s shown is hidden, usable hidden and locked,
		// hidden still visible; at 1.1 s each has switched.
		Transform shown = Box(0).transform, usable = Box(200).transform, hidden = Box(400).transform;
		GameUiHelper.Enable(usable, false);
		GameUiHelper.timeHide(shown, 1f);
		shown.GetComponent<Image>().StartCoroutine(GameUiHelper.timeDrag(usable, 1f));
		shown.GetComponent<Image>().StartCoroutine(GameUiHelper.hideObj(hidden, 1f));
		game.Run(0.9f);
		Assert.Equal(new[] { 0f, 0f, 1f }, new[] { shown, usable, hidden }.Select(t => t.GetComponent<CanvasGroup>().alpha));
		Assert.False(usable.GetComponent<CanvasGroup>().interactable);
		game.Run(0.2f);
		Assert.Equal(new[] { 1f, 1f, 0f }, new[] { shown, usable, hidden }.Select(t => t.GetComponent<CanvasGroup>().alpha));
		Assert.True(usable.GetComponent<CanvasGroup>().interactable);
	}

	[Fact]
	public void RandomizeArrayKeepsEveryItem()
	{
		UnityScript.Lang.Array items = new UnityScript.Lang.Array(0, 1, 2, 3, 4, 5, 6, 7);
		// The shuffle works in place; sorting the result back to 0 to 7 proves nothing was lost or
		// repeated.
		GameUiHelper.RandomizeArray(items);
		int[] order = Enumerable.Range(0, 8).Select(i => (int)items[i]).ToArray();
		Assert.Equal(Enumerable.Range(0, 8), order.OrderBy(i => i));
	}
}
