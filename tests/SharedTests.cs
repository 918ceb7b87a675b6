/*
 * Covers what outlives one scene: the menu's level choice and its jump to End, sound toggles kept
 * in GameUiHelper, the delayed scene switch, the exit panel, the pointer follower, and the End
 * screen's pictures and album saving. The tests load several scenes in a row so that shared static
 * state and the persistent music object carry over between them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SharedTests : GameTest
{
	[Fact]
	public void ChooseALevelFromTheMenu()
	{
		game.Load("Menu");
		game.Call("Menu.selectLevel", "1");
		Assert.True(Usable("next"));
		game.Call("Menu.switchLevel");
		// The switch waits: still Menu at 0.26 s, BBQ by 0.36 s, as level 1 leads to BBQ.
		game.Run(0.26f);
		Assert.Equal("Menu", game.Scene);
		game.Run(0.1f);
		Assert.Equal("BBQ", game.Scene);
	}

	[Theory]
	[InlineData(1, 0, "Menu")]
	[InlineData(0, 1, "Menu")]
	[InlineData(1, 1, "End")]
	public void TheMenuGoesToEndOnceBothFirstPicturesAreTaken(int bbq, int cream, string scene)
	{
		// Menu goes straight on to End only when Level[0] and Level[1] are both 1.
		GameUiHelper.Level = new[] { bbq, cream, 0, 0 };
		game.Load("Menu");
		Assert.Equal(scene, game.Scene);
	}

	bool Muted(string name) => game.Find(name).GetComponent<AudioSource>().mute;

	[Fact]
	public void SoundTogglesHoldInTheNextScene()
	{
		game.Load("BBQ");
		GameObject music = GameObject.FindGameObjectWithTag("BG");
		// MuteSound mutes the effect sounds and bgMute the BG-tagged music; both swap to
		// SpSwap[1].
		game.Call("MuteSound.muteSound");
		game.Call("bgMute.muteSound");
		game.Run(0.1f);
		Assert.Equal((true, true, true), (Muted("flourSnd"), Muted("waterSnd"), music.GetComponent<AudioSource>().mute));
		Assert.Equal(("SpSwap[1]", "SpSwap[1]"), (SpriteOf("MuteSound"), SpriteOf("bgMute")));
		game.Load("CREAM");
		game.Run(0.1f);
		// The music object survives the load: exactly one BG object exists and it is the same one.
		Assert.Same(music, GameObject.FindGameObjectsWithTag("BG").Single());
		Assert.Equal((true, true), (Muted("clickSnd"), Muted("ovenSnd")));
		Assert.Equal(("SpSwap[1]", "SpSwap[1]"), (SpriteOf("MuteSound"), SpriteOf("bgMute")));
		game.Call("MuteSound.muteSound");
		game.Call("bgMute.muteSound");
		game.Run(0.1f);
		Assert.Equal((false, false), (Muted("clickSnd"), music.GetComponent<AudioSource>().mute));
		Assert.Equal(("SpSwap[0]", "SpSwap[0]"), (SpriteOf("MuteSound"), SpriteOf("bgMute")));
	}

	[Fact]
	public void TheEffectsToggleOnTheMenuMutesTheNextScene()
	{
		game.Load("Menu");
		game.Call("MuteSound.muteSound");
		game.Run(0.1f);
		// The effects toggle clears musicStat, and the next scene's effect sounds start muted.
		Assert.Equal((false, "SpSwap[1]"), (GameUiHelper.musicStat, SpriteOf("MuteSound")));
		game.Load("BBQ");
		Assert.True(Muted("waterSnd"));
	}

	[Theory]
	[InlineData("SwitchScene")]
	[InlineData("bgMute")]
	public void ChangeSceneAfterAThirdOfASecond(string component)
	{
		game.Load("Menu");
		game.Call(component + ".LoadLevel", "JUICE");
		// Same 0.26 s and 0.36 s bracket as the menu switch, reached through either component's
		// LoadLevel.
		game.Run(0.26f);
		Assert.Equal("Menu", game.Scene);
		game.Run(0.1f);
		Assert.Equal("JUICE", game.Scene);
	}

	[Fact]
	public void TheExitPanelSlidesInAndOutAndQuits()
	{
		game.Load("Menu");
		// Escape slides the exit panel in, QuitPanel slides it out, and ExitApp sets
		// QuitRequested.
		Input.PressKey(KeyCode.Escape);
		game.Run(0.02f);
		Assert.Equal("movein", game.Find("ExitPanel").GetComponent<Animator>().state);
		game.Call("ExitPanel.QuitPanel");
		Assert.Equal("moveout", game.Find("ExitPanel").GetComponent<Animator>().state);
		game.Call("ExitPanel.ExitApp");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void TheFollowerFollowsThePointer()
	{
		game.Load("Menu");
		game.Point(123, -45);
		game.Call("MouseFollower.onDrag");
		Assert.Equal(new Vector3(123, -45, 0), Position("MouseFollower"));
	}

	[Fact]
	public void TheEndScreenShowsThePicturesAndSavesOneToTheAlbum()
	{
		// ALBUM_FOLDER points saving at a fresh temporary folder, cleared and removed in finally.
		string album = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Environment.SetEnvironmentVariable("ALBUM_FOLDER", album);
		try
		{
			foreach (string scene in new[] { "DishAssembler", "TraySetupStage" })
			{
				game.Load(scene);
				game.Call(scene + ".captureScreen");
				game.Run(0.1f);
			}
			game.Load("Menu");
			Assert.Equal(("End", true, true), (game.Scene, Shown("loadImg[0]"), Shown("loadImg[1]")));
			Assert.Equal((GameUiHelper.loadImg[0], GameUiHelper.loadImg[1], null), (game.Find("loadImg[0]").GetComponent<UnityEngine.UI.Image>().sprite, game.Find("loadImg[1]").GetComponent<UnityEngine.UI.Image>().sprite, SpriteOf("loadImg[2]")));
			game.Call("End.screenShot");
			// Two screenShot calls save Picture1.png and Picture2.png while leaving the buttons
			// usable.
			game.Call("End.screenShot");
			Assert.Equal((true, true, true), (Usable("replay"), Usable("photo"), Usable("more")));
			Assert.Equal(new[] { "Picture1.png", "Picture2.png" }, Directory.GetFiles(album).Select(Path.GetFileName).OrderBy(f => f));
			byte[] png = File.ReadAllBytes(Path.Combine(album, "Picture1.png"));
			// A PNG file starts with a byte then "PNG", and bytes 16 to 19 hold the big-endian
			// image width, which must equal the screen width.
			Assert.Equal(("PNG", Screen.width), (System.Text.Encoding.ASCII.GetString(png, 1, 3), png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]));
			game.Call("End.replayGame");
			// replayGame clears every level back to zero.
			Assert.Equal(new int[4], GameUiHelper.Level);
		}
		finally
		{
			Environment.SetEnvironmentVariable("ALBUM_FOLDER", null);
			Directory.Delete(album, true);
		}
	}
}
