/*
 * Plays the pie, batter, pancake and two tray scenes by firing their handlers, advancing time and
 * checking visibility, interactability, sprites and positions. Each drag helper presses, moves the
 * pointer onto a target, drags and drops, so one call stands for one player drag. Dropped items
 * settle in about three seconds: a Run of 2.9 s finds the next item locked and 3.1 s finds it
 * open. The two tray scenes share one scripted run in SetTray and differ only in which items
 * become copies under bound and which fill named slots.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreamPanTests : GameTest
{
	/// <summary>
	/// Stage-numbered handlers, so stage 3 presses bDragItem3 and drops with dropObj3.
	/// </summary>
	void Bake(int stage, int item) => Drag($"PieBakingStage.bDragItem{stage}", "hitB", $"PieBakingStage.dragItem{stage}", $"PieBakingStage.dropObj{stage}", item);

	void Mix(int item) => Drag("IngredientMixingStage.bDragItem1", "bHit", "IngredientMixingStage.dragItem1", "IngredientMixingStage.dropObj1", item);

	void Cook(string step, string target) => Drag($"PancakeCookScene.bDrag{step}", target, $"PancakeCookScene.drag{step}", $"PancakeCookScene.drop{step}");

	[Fact]
	public void BakeThePie()
	{
		game.Load("CREAM");
		// Items per stage: eight in stage 1, two in stage 2, four in stage 3, two in stage 4; each
		// waits 3.1 s to settle before the next.
		foreach ((int stage, int items) in new[] { (1, 8), (2, 2), (3, 4), (4, 2) })
		{
			for (int item = 0; item < items; item++)
			{
				Bake(stage, item);
				game.Run(3.1f);
			}
			Assert.True(Usable($"next{stage}"));
			game.Call($"PieBakingStage.nextBtn{stage}");
			// Stage[] is zero based, so moving past stage 1 hides Stage[0] and shows Stage[1].
			Assert.Equal((false, true), (Shown($"Stage[{stage - 1}]"), Shown($"Stage[{stage}]")));
		}
		// The first openMachine opens it for the bowl, the second closes it and starts baking, and
		// the third, after "END", shows next5 and hides the lid.
		game.Call("PieBakingStage.openMachine");
		Assert.True(Usable("bowl1"));
		Bake(5, 0);
		Assert.True(Shown("bowl2"));
		game.Call("PieBakingStage.openMachine");
		Assert.Equal("machineSp[0]", SpriteOf("machine"));
		// Baking ends between 18 and 18.4 s.
		game.Run(18f);
		Assert.NotEqual("END", game.Find("disp").GetComponent<Text>().text);
		game.Run(0.4f);
		Assert.Equal("END", game.Find("disp").GetComponent<Text>().text);
		game.Call("PieBakingStage.openMachine");
		Assert.True(Usable("next5"));
		Assert.False(Shown("lid"));
	}

	[Fact]
	public void EachItemUnlocksOnlyTheNextOnceItSettles()
	{
		game.Load("CREAM");
		Bake(1, 0);
		game.Run(2.9f);
		Assert.False(Usable("Obj1[1]"));
		game.Run(0.2f);
		// Settling shows the item's slot and unlocks only the item after it, never two ahead.
		Assert.Equal((true, true, false), (Usable("Obj1[1]"), Shown("Stage1Slots[1]"), Usable("Obj1[2]")));
		game.Load("PAN");
		Mix(0);
		game.Run(2.9f);
		Assert.False(Usable("Items[1]"));
		game.Run(0.2f);
		Assert.Equal((true, false), (Usable("Items[1]"), Usable("Items[2]")));
	}

	[Fact]
	public void AMissedDropUnlocksNothing()
	{
		game.Load("CREAM");
		game.Call("PieBakingStage.bDragItem1", "0");
		// Pointer far away: the pie item stays at x = 5000 instead of returning, and the highlight
		// stays shown.
		game.Point(5000, 5000);
		game.Call("PieBakingStage.dragItem1");
		game.Call("PieBakingStage.dropObj1");
		game.Run(3.1f);
		Assert.Equal((5000f, true, false), (Position("Obj1[0]").x, Shown("Stage1Highlight"), Usable("Obj1[1]")));
		game.Load("PAN");
		game.Call("IngredientMixingStage.bDragItem1", "0");
		// Thirty units right of bHit already counts as a miss in the mixing scene.
		game.Point(Position("bHit").x + 30, Position("bHit").y);
		game.Call("IngredientMixingStage.dragItem1");
		game.Call("IngredientMixingStage.dropObj1");
		game.Run(3.1f);
		Assert.False(Usable("Items[1]"));
		game.Load("PancakeCookScene");
		game.Call("PancakeCookScene.onStove");
		Vector3 home = Position("dummy");
		// Cheese dropped on the stove off button instead of the batter returns to its place, shows
		// the first arrow and keeps the spoon locked.
		Cook("Cheese", "stoveOffButton");
		game.Run(3.1f);
		Assert.Equal((home, true, false), (Position("dummy"), Shown("arrowMarkers[0]"), Usable("spoon")));
	}

	[Fact]
	public void MixTheBatter()
	{
		game.Load("PAN");
		for (int item = 0; item < 7; item++)
		{
			Assert.True(Usable($"Items[{item}]"));
			Mix(item);
			game.Run(3.1f);
		}
		Assert.True(Usable("next"));
	}

	[Fact]
	public void CookThreePancakesThenTurnTheStoveOff()
	{
		game.Load("PancakeCookScene");
		Assert.True(Usable("onBtn"));
		game.Call("PancakeCookScene.onStove");
		for (int pancake = 0; pancake < 3; pancake++)
		{
			Assert.True(Usable("bCheese"));
			Cook("Cheese", "batter");
			game.Run(3.1f);
			Cook("Spoon", "batter");
			// The spoon drop sets the batter to scale 0.3; 150 spread calls bring it to at least 1
			// and turn the heat on.
			Assert.Equal(0.3f, game.Find("batter").transform.localScale.x);
			for (int spread = 0; spread < 150; spread++)
				game.Call("PancakeCookScene.dragSpoon2");
			Assert.True(game.Find("batter").transform.localScale.x >= 1);
			Assert.True(Shown("batterHeat"));
			game.Run(3.1f);
			Cook("Stick", "batter");
			game.Call("PancakeCookScene.flipCake");
			Assert.True(Shown("batterFull"));
			game.Run(3.1f);
			Cook("Stick", "batter");
			// The drop target is always pans[0], yet the pancake appears in pans[pancake].
			Cook("Stick2", "pans[0]");
			Assert.True(Shown($"pans[{pancake}]"));
		}
		// After three pancakes no more cheese can be taken, and turning the stove off unlocks
		// next.
		Assert.Equal((false, true), (Usable("bCheese"), Usable("stoveOffButton")));
		game.Call("PancakeCookScene.offStove");
		Assert.True(Usable("next"));
	}

	/// <summary>
	/// Shared run for both tray scenes; picture is the index into loadImg and Level that the
	/// capture must fill.
	/// </summary>
	void SetTray(string script, int picture)
	{
		game.Load(script);
		game.Call(script + ".changeBtns", "2");
		game.Call(script + ".nextBtn");
		Assert.Equal((false, true), (Shown("setBtns[2]"), Shown("setBtns[3]")));
		game.Call(script + ".prevBtn");
		Assert.Equal((true, false), (Shown("setBtns[2]"), Shown("setBtns[3]")));
		game.Call(script + ".nextBtn2");
		Assert.Equal((false, true), (Shown("icons[0]"), Shown("icons[5]")));
		game.Call(script + ".prevBtn2");
		Assert.Equal((true, false), (Shown("icons[0]"), Shown("icons[5]")));
		// Even pages 0 to 10 with item page * 2 + 1 place items 1, 5, 9, 13, 17 and 21, and done
		// stays locked until the sixth.
		for (int page = 0; page < 12; page += 2)
		{
			Assert.False(Usable("done"));
			Place(script, page, page * 2 + 1);
		}
		Assert.True(Usable("done"));
		game.Call(script + ".endGame");
		game.Call(script + ".captureScreen");
		game.Run(0.1f);
		Assert.Equal((true, 1), (GameUiHelper.loadImg[picture] != null, GameUiHelper.Level[picture]));
	}

	/// <summary>
	/// Sprite names of every child under bound, in child order, joined by spaces.
	/// </summary>
	string Copies => string.Join(" ", Enumerable.Range(0, game.Find("bound").transform.childCount).Select(i => game.Find("bound").transform.GetChild(i).GetComponent<Image>().sprite.name));

	[Fact]
	public void SetTheCreamTrayAndTakeItsPicture()
	{
		SetTray("TraySetupStage", 1);
		// In this scene items 1, 5 and 9 become copies and 13, 17 and 21 fill named slots.
		Assert.Equal("BtnSp[1] BtnSp[5] BtnSp[9]", Copies);
		Assert.Equal(("BtnSp[13]", "BtnSp[17]", "BtnSp[21]"), (SpriteOf("juice"), SpriteOf("toy"), SpriteOf("toy2")));
	}

	[Fact]
	public void DecorateThePancakeTrayAndTakeItsPicture()
	{
		SetTray("ItemTrayScene", 2);
		// Here 5, 9 and 13 become copies, and 1, 17 and 21 fill soup and the two toy slots.
		Assert.Equal("BtnSp[5] BtnSp[9] BtnSp[13]", Copies);
		Assert.Equal(("BtnSp[1]", "BtnSp[17]", "BtnSp[21]"), (SpriteOf("soup"), SpriteOf("toySlot"), SpriteOf("toySlotTwo")));
	}
}
