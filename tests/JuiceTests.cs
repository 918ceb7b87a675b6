/*
 * Plays the juice mixing scene and the serving tray by firing their handlers and checks animator
 * states, sprites, positions and unlocks. The fruit chosen in changeBowl is stored in juiceNo, and
 * the serving scene reads juiceNo and glassNo at start to pick the glass. The serving tray needs
 * six categories, glass included, before done unlocks.
 */
using UnityEngine;
using Xunit;

public class JuiceTests : GameTest
{
	/// <summary>
	/// One drag onto bHit using the item's own press, drag and drop handlers.
	/// </summary>
	void Blend(string item) => Drag($"JuiceStation.bDrag{item}", "bHit", $"JuiceStation.drag{item}", $"JuiceStation.drop{item}");

	[Fact]
	public void MakeTheJuice()
	{
		game.Load("JUICE");
		// The page buttons swap which fruits can be picked: fruit[5] on the next page, fruit[0]
		// back on the first.
		game.Call("JuiceStation.nextBtn");
		Assert.Equal((false, true), (Usable("fruit[0]"), Usable("fruit[5]")));
		game.Call("JuiceStation.prevBtn");
		Assert.Equal((true, false), (Usable("fruit[0]"), Usable("fruit[5]")));
		// Fruit 6 is stored in juiceNo and shown with fBowlSp[6]; its blend plays state b7 on
		// bAni[6].
		game.Call("JuiceStation.changeBowl", "6");
		Assert.Equal((6, "fBowlSp[6]"), (GameUiHelper.juiceNo, SpriteOf("fBowl")));
		Blend("FBowl");
		Assert.Equal("b7", game.Find("bAni[6]").GetComponent<Animator>().state);
		game.Run(1.1f);
		Blend("Ice");
		Assert.Equal("ice", game.Find("iAni").GetComponent<Animator>().state);
		game.Run(1.1f);
		Assert.True(Usable("items[2]"));
		// Dropping topping 1 locks the other toppings and shows its own itemB[1].
		Drag("JuiceStation.bDragItem", "bHit", "JuiceStation.dragItem", "JuiceStation.dropItem", 1);
		Assert.Equal((false, false, true), (Usable("items[0]"), Usable("items[2]"), Shown("itemB[1]")));
		game.Run(3.1f);
		Blend("Lid");
		Assert.True(Usable("btn"));
		// The mixer moves to x near 0 within a second; next1 is locked at 1 s and open by 5.1 s.
		game.Call("JuiceStation.onMixer");
		game.Run(1);
		Assert.InRange(Position("Mixer").x, -1, 1);
		Assert.False(Usable("next1"));
		game.Run(4.1f);
		Assert.True(Usable("next1"));
		game.Call("JuiceStation.nextVisi");
		// nextVisi shows the juice and glass sprites of fruit 6.
		Assert.Equal(("juiceSp[6]", "glassSp[6]", true), (SpriteOf("juice"), SpriteOf("glass"), Usable("next2")));
	}

	[Fact]
	public void ADropOutOfReachSendsTheItemBackWithItsArrow()
	{
		game.Load("JUICE");
		game.Call("JuiceStation.changeBowl", "0");
		Vector3 home = Position("fBowl");
		game.Call("JuiceStation.bDragFBowl");
		// Thirty units right of bHit is a miss: the bowl returns, the arrow shows, and the ice
		// bowl stays locked.
		game.Point(Position("bHit").x + 30, Position("bHit").y);
		game.Call("JuiceStation.dragFBowl");
		game.Call("JuiceStation.dropFBowl");
		Assert.Equal((home, true, false), (Position("fBowl"), Shown("ar[0]"), Shown("ab")));
		game.Run(1.1f);
		Assert.False(Usable("iBowl"));
	}

	[Fact]
	public void ServeTheJuiceAndTakeItsPicture()
	{
		GameUiHelper.juiceNo = 3;
		game.Load("AssemblyStation");
		// With the reset glassNo of 0, juice 3 shows glassSp[3] in glass[0].
		Assert.Equal((true, "glassSp[3]"), (Shown("glass[0]"), SpriteOf("glass[0]")));
		game.Call("AssemblyStation.changeBtns", "0");
		game.Call("AssemblyStation.nextBtn");
		Assert.Equal((false, true), (Shown("setBtns[0]"), Shown("setBtns[1]")));
		game.Call("AssemblyStation.prevBtn");
		game.Call("AssemblyStation.nextBtn2");
		Assert.Equal((false, true, true), (Shown("icons[0]"), Shown("icons[5]"), Shown("icons[6]")));
		game.Call("AssemblyStation.prevBtn2");
		Assert.Equal((true, false), (Shown("icons[0]"), Shown("icons[6]")));
		// These items fill fry, soup, toy2, juice and toy, yet done needs a glass too.
		foreach ((int page, int item) in new[] { (0, 1), (2, 5), (4, 9), (6, 13), (8, 17) })
			Place("AssemblyStation", page, item);
		Assert.Equal(("BtnSp[1]", "BtnSp[5]", "BtnSp[9]", "BtnSp[13]", "BtnSp[17]"), (SpriteOf("fry"), SpriteOf("soup"), SpriteOf("toy2"), SpriteOf("juice"), SpriteOf("toy")));
		Assert.False(Usable("done"));
		// Item 38 on page 12 picks a glass style, switching from glass[0] to glass[2] with
		// glassSp[19].
		Place("AssemblyStation", 12, 38);
		Assert.Equal((false, true, "glassSp[19]"), (Shown("glass[0]"), Shown("glass[2]"), SpriteOf("glass[2]")));
		Assert.True(Usable("done"));
		game.Call("AssemblyStation.endGame");
		game.Call("AssemblyStation.captureScreen");
		game.Run(0.1f);
		Assert.Equal((true, 1), (GameUiHelper.loadImg[3] != null, GameUiHelper.Level[3]));
	}

	[Fact]
	public void StartShowsTheGlassOfStyleTimesEightPlusFruit()
	{
		GameUiHelper.glassNo = 2;
		GameUiHelper.juiceNo = 3;
		game.Load("AssemblyStation");
		// Glass style 2 and fruit 3 give sprite 2 * 8 + 3 = 19 in glass[2].
		Assert.Equal((false, true, "glassSp[19]"), (Shown("glass[0]"), Shown("glass[2]"), SpriteOf("glass[2]")));
	}

	[Fact]
	public void DoneWaitsForAllSixCategoriesWithVegStandingForToy()
	{
		game.Load("AssemblyStation");
		// Odd pages fill five categories and item 21 goes to veg; done waits for the glass item 36
		// on page 13.
		foreach ((int page, int item) in new[] { (1, 1), (3, 5), (5, 9), (7, 13), (11, 21) })
			Place("AssemblyStation", page, item);
		Assert.Equal((false, "BtnSp[21]"), (Usable("done"), SpriteOf("veg")));
		Place("AssemblyStation", 13, 36);
		Assert.True(Usable("done"));
	}
}
