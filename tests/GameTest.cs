using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program anew: a new engine, and the game's shared state as at start-up.</summary>
public abstract class GameTest
{
	protected readonly SceneLoader game = new SceneLoader();

	protected GameTest()
	{
		Engine.Reset();
		GameUiHelper.musicStat = GameUiHelper.bgStat = true;
		GameUiHelper.meatNo = 1;
		GameUiHelper.glassNo = GameUiHelper.juiceNo = 0;
		GameUiHelper.sMeat = new int[6];
		GameUiHelper.Level = new int[4];
		GameUiHelper.loadImg = new Sprite[4];
		GameUiHelper.bMode = 2;
		bgMusic.first = null;
	}

	protected CanvasGroup Group(string name) => game.Find(name).GetComponent<CanvasGroup>();

	protected bool Shown(string name) => Group(name).alpha > 0;

	protected bool Usable(string name) => Group(name).interactable;

	protected string SpriteOf(string name) => game.Find(name).GetComponent<Image>().sprite?.name;

	protected Vector3 Position(string name) => game.Find(name).transform.position;

	/// <summary>A drag as the player makes it: press, the pointer onto the target, drag, release.</summary>
	protected void Drag(string press, string target, string drag, string drop, int? item = null)
	{
		game.Call(press, item?.ToString());
		game.Point(target);
		game.Call(drag);
		game.Call(drop);
	}

	/// <summary>A tray item dropped on hit from the page that its category button opens.</summary>
	protected void Place(string script, int page, int item)
	{
		game.Call(script + ".changeBtns", page.ToString());
		Drag(script + ".bDragItems", "hit", script + ".dragItem", script + ".dropItems", item);
	}
}
