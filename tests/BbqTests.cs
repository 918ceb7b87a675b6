/*
 * Drives the BBQ marinating, skewer, grill and plating scenes through SceneLoader calls and checks
 * what the player would see. Each test loads a scene, fires the handlers a button or drag would
 * fire, advances game time with Run, and asserts visibility, interactability, sprites and the
 * shared GameUiHelper fields. Timed steps are bracketed by one Run just short of the delay and one
 * just past it, so a step that unlocks early or late fails. Some tests set GameUiHelper fields
 * before Load, so the scene starts from that state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BbqTests : GameTest
{
	/// <summary>
	/// One seasoning drag onto hitB; the follower name is the lowercased item, so "Soup" drags
	/// "soup.MouseFollower".
	/// </summary>
	void Season(string item) => Drag($"BbqCookController.bDrag{item}", "hitB", $"{item.ToLower()}.MouseFollower.onDrag", $"BbqCookController.drop{item}");

	/// <summary>
	/// The countdown text; when it has run out it reads "0:0".
	/// </summary>
	string Countdown => game.Find("disp").GetComponent<Text>().text;

	[Fact]
	public void MarinateTheChosenMeat()
	{
		game.Load("BBQ");
		game.Call("BbqCookController.selectMenu", "0");
		game.Call("BbqCookController.selectMeat", "2");
		// Choosing meat 2 stores it in meatNo and shows sprite index 2 on both meat images.
		Assert.Equal((2, "meatSp[2]", "mMeatSp[2]"), (GameUiHelper.meatNo, SpriteOf("meat"), SpriteOf("mMeat")));
		Assert.True(Usable("next"));
		game.Call("BbqCookController.nextBtn1");
		game.Run(2);
		string[] steps = { "Soup", "Salt", "Nut", "Brown", "Pepper", "Lid" };
		Assert.True(Usable("soup"));
		// Stops at five so steps[step + 1] stays in range; each seasoning keeps the next step
		// locked at 1.9 s and unlocks it by 2.1 s, and the lid, the sixth step, is done after the
		// loop.
		for (int step = 0; step < 5; step++)
		{
			Season(steps[step]);
			game.Run(1.9f);
			Assert.False(Usable(steps[step + 1].ToLower()));
			game.Run(0.2f);
			Assert.True(Usable(steps[step + 1].ToLower()));
		}
		Season("Lid");
		// The timer is shown within a second of the lid and hidden again by seven seconds, when
		// next2 unlocks and bMode is 1.
		game.Run(1);
		Assert.True(Shown("timeDisp"));
		game.Run(6);
		Assert.False(Shown("timeDisp"));
		Assert.True(Usable("next2"));
		Assert.Equal(1, GameUiHelper.bMode);
	}

	[Fact]
	public void AMissedDropBringsItsArrowBack()
	{
		game.Load("BBQ");
		Vector3 home = Position("soup");
		game.Call("BbqCookController.bDragSoup");
		// A pointer far outside the scene, so the drop misses hitB.
		game.Point(5000, 5000);
		game.Call("soup.MouseFollower.onDrag");
		game.Call("BbqCookController.dropSoup");
		// A missed drop shows the first step arrow, puts the soup back where it started, and
		// leaves salt locked even past the two-second unlock.
		Assert.True(Shown("stepArrows[0]"));
		Assert.Equal(home, Position("soup"));
		game.Run(3);
		Assert.False(Usable("salt"));
	}

	[Fact]
	public void TheCountdownRunsDownToZeroAndStops()
	{
		game.Load("BBQ");
		Season("Lid");
		// Bracket the end of the countdown: not yet "0:0" at 6.2 s, "0:0" at 6.5 s, and still
		// "0:0" a second later.
		game.Run(6.2f);
		Assert.False(Usable("next2"));
		Assert.NotEqual("0:0", Countdown);
		game.Run(0.3f);
		Assert.Equal("0:0", Countdown);
		Assert.True(Usable("next2"));
		game.Run(1);
		Assert.Equal("0:0", Countdown);
	}

	/// <summary>
	/// Puts the pointer on skewer slot high[slot], then drags and drops the meat of that index.
	/// </summary>
	void Skewer(int slot, int meat)
	{
		game.Point($"high[{slot}]");
		game.Call("SkewerBuilder.dragItem", meat.ToString());
		game.Call("SkewerBuilder.dropItem");
	}

	[Fact]
	public void BuildASkewerOfSixMeats()
	{
		GameUiHelper.bMode = 1;
		game.Load("SkewerBuilder");
		game.Call("SkewerBuilder.selectBowl", "0");
		game.Run(1);
		game.Call("SkewerBuilder.selectBowl", "4");
		game.Run(1);
		// Choosing bowl 4 after bowl 0 leaves bowl 0 shrunk to zero and bowl 4 at full size.
		Assert.Equal((0f, 1f), (game.Find("bowl[0]").transform.localScale.x, game.Find("bowl[4]").transform.localScale.x));
		Assert.True(Usable("bowl[4]"));
		// slot % 3 gives meats 0, 1, 2, 0, 1, 2, which sMeat must record in slot order.
		for (int slot = 0; slot < 6; slot++)
			Skewer(slot, slot % 3);
		Assert.True(Usable("next"));
		Assert.Equal(2, GameUiHelper.bMode);
		Assert.Equal(new[] { 0, 1, 2, 0, 1, 2 }, GameUiHelper.sMeat);
		// Slot 4 holds meat 1 (4 % 3), so its image uses dummySp[1].
		Assert.Equal("dummySp[1]", SpriteOf("meat[4]"));
	}

	[Fact]
	public void NextWaitsForAllSixSlots()
	{
		game.Load("SkewerBuilder");
		for (int slot = 0; slot < 5; slot++)
			Skewer(slot, 1);
		// Slot 0 is filled again with meat 2, replacing the 1 it held, and the drop far away
		// leaves slot 5 at the 0 from the reset, so next stays locked.
		Skewer(0, 2);
		game.Point(5000, 5000);
		game.Call("SkewerBuilder.dragItem", "3");
		game.Call("SkewerBuilder.dropItem");
		Assert.False(Usable("next"));
		Assert.Equal(new[] { 2, 1, 1, 1, 1, 0 }, GameUiHelper.sMeat);
		Skewer(5, 3);
		Assert.True(Usable("next"));
	}

	[Fact]
	public void GrillTheMarinatedMeat()
	{
		// bMode 1 with meatNo 3 loads the marinated-meat grill, whose sprites both use index 3.
		GameUiHelper.bMode = 1;
		GameUiHelper.meatNo = 3;
		game.Load("GrillStage");
		Assert.True(Usable("bowl"));
		Assert.Equal(("bMeatSp[3]", "meatSp[3]"), (SpriteOf("bMeat"), SpriteOf("meat")));
		game.Call("GrillStage.bDrag");
		game.Call("GrillStage.dropMeat");
		Assert.True(Shown("meat"));
		Assert.Equal("hot", game.Find("slide").GetComponent<Animator>().state);
		// The grill takes about ten seconds: next is locked at 9.8 s and usable at 10.2 s.
		game.Run(9.8f);
		Assert.False(Usable("next"));
		game.Run(0.4f);
		Assert.True(Usable("next"));
		Assert.False(Shown("loader"));
	}

	[Fact]
	public void GrillTheSkewer()
	{
		// bMode keeps the reset value 2, so the skewer is grilled: meatG[3] shows sMeat[3] = 3 and
		// meatS[5] shows sMeat[5] = 1.
		GameUiHelper.sMeat = new[] { 0, 1, 2, 3, 0, 1 };
		game.Load("GrillStage");
		Assert.True(Shown("meatF"));
		Assert.False(Shown("bowl"));
		Assert.Equal(("meatGSP[3]", "meatSSP[1]"), (SpriteOf("meatG[3]"), SpriteOf("meatS[5]")));
		game.Run(10.2f);
		Assert.True(Usable("next"));
	}

	[Fact]
	public void PlateTheDishAndTakeItsPicture()
	{
		game.Load("DishAssembler");
		game.Call("DishAssembler.changeBtns", "0");
		Assert.Equal("panel in", game.Find("tray").GetComponent<Animator>().state);
		game.Call("DishAssembler.nextBtn");
		Assert.Equal((false, true), (Shown("setBtns[0]"), Shown("setBtns[1]")));
		game.Call("DishAssembler.prevBtn");
		Assert.Equal((true, false), (Shown("setBtns[0]"), Shown("setBtns[1]")));
		// One item from each category's page; item 5 lands as a copy under bound rather than in a
		// named slot.
		foreach ((int page, int item) in new[] { (0, 1), (2, 5), (4, 9), (6, 13), (8, 17) })
			Place("DishAssembler", page, item);
		Assert.Equal(("BtnSp[1]", "BtnSp[9]", "BtnSp[13]", "BtnSp[17]"), (SpriteOf("soup"), SpriteOf("fry"), SpriteOf("juice"), SpriteOf("toy")));
		Assert.Equal("BtnSp[5]", game.Find("bound").transform.GetChild(0).GetComponent<Image>().sprite.name);
		Assert.True(Usable("done"));
		game.Call("DishAssembler.endGame");
		Assert.True(game.Find("Flower1").GetComponent<ParticleSystem>().isPlaying);
		game.Call("DishAssembler.captureScreen");
		Assert.False(Shown("Btn"));
		game.Run(0.1f);
		// After the capture the button is hidden, and a tenth of a second later picture 0 is
		// screen wide and Level[0] is 1.
		Assert.Equal((Screen.width, 1), ((int)GameUiHelper.loadImg[0].rect.width, GameUiHelper.Level[0]));
	}

	[Fact]
	public void DoneWaitsForAllFiveCategories()
	{
		game.Load("DishAssembler");
		// Odd pages fill the first four categories and (0, 2) adds a second first-category item,
		// so done still waits for the toy.
		foreach ((int page, int item) in new[] { (1, 1), (3, 5), (5, 9), (7, 13), (0, 2) })
			Place("DishAssembler", page, item);
		Vector3 home = Position("Btns[17]");
		game.Call("DishAssembler.changeBtns", "8");
		game.Call("DishAssembler.bDragItems", "17");
		game.Point(5000, 5000);
		game.Call("DishAssembler.dragItem");
		game.Call("DishAssembler.dropItems");
		Assert.False(Usable("done"));
		// The missed toy drop goes back to its place and unlocks nothing; placing it for real
		// enables done.
		Assert.Equal(home, Position("Btns[17]"));
		Place("DishAssembler", 9, 17);
		Assert.True(Usable("done"));
	}
}
