/*
 * Loads every scene named in SceneLoader.Scenes, runs it one second and checks it is still
 * current.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SceneLoaderTests : GameTest
{
	public static IEnumerable<object[]> Scenes => SceneLoader.Scenes.Keys.Select(name => new object[] { name });

	[Theory]
	[MemberData(nameof(Scenes))]
	public void EverySceneLoadsAndRunsASecond(string scene)
	{
		game.Load(scene);
		game.Run(1);
		Assert.Equal(scene, game.Scene);
	}
}
