// The host's part, which Unity plays in the real game: it loads a scene as Unity loads one from its
// saved data, wires the components' fields, hands the player's clicks and drags to their handlers
// and runs the frames. Scenes are not written here: each is known by the components it holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class SceneLoader
{
	/// <summary>Each scene's own components; every scene also holds the shared parts.</summary>
	public static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>
	{
		["Menu"] = new[] { typeof(Menu), typeof(ExitPanel) },
		["BBQ"] = new[] { typeof(BbqCookController) },
		["CREAM"] = new[] { typeof(PieBakingStage) },
		["PAN"] = new[] { typeof(IngredientMixingStage) },
		["JUICE"] = new[] { typeof(JuiceStation) },
		["SkewerBuilder"] = new[] { typeof(SkewerBuilder) },
		["GrillStage"] = new[] { typeof(GrillStage) },
		["DishAssembler"] = new[] { typeof(DishAssembler) },
		["TraySetupStage"] = new[] { typeof(TraySetupStage) },
		["PancakeCookScene"] = new[] { typeof(PancakeCookScene) },
		["ItemTrayScene"] = new[] { typeof(ItemTrayScene) },
		["AssemblyStation"] = new[] { typeof(AssemblyStation) },
		["End"] = new[] { typeof(End), typeof(CaptureAndSave) },
	};

	/// <summary>Objects that follow the pointer with a MouseFollower of their own while dragged, where the scene's
	/// script has no drag handler for them.</summary>
	static readonly Dictionary<string, string[]> Followers = new Dictionary<string, string[]>
	{
		["BBQ"] = new[] { "soup", "salt", "nut", "brown", "pepper", "lid" },
	};

	/// <summary>Field objects that a scene shows and takes input on from the start, where its script never shows them;
	/// the others start hidden.</summary>
	static readonly Dictionary<string, string[]> ShownAtStart = new Dictionary<string, string[]>
	{
		["End"] = new[] { "loadImg[0]", "loadImg[1]", "loadImg[2]", "loadImg[3]", "replay", "photo", "more" },
	};

	static readonly Type[] Wired = { typeof(Transform), typeof(GameObject), typeof(Camera), typeof(Animator), typeof(ParticleSystem), typeof(Text), typeof(Sprite) };
	const int ArrayLength = 48;

	public string Scene { get; private set; }
	public Camera Camera { get; private set; }
	int place;

	/// <summary>Loads the scene as Application.LoadLevel does, then any that its first frame asks for.</summary>
	public void Load(string name)
	{
		Engine.LoadRequest = name;
		FollowLoads();
	}

	/// <summary>Unloads the scene, keeping what DontDestroyOnLoad kept, builds the named one and runs its first frame.</summary>
	void Build(string name)
	{
		if (!Scenes.TryGetValue(name, out Type[] types))
			throw new ArgumentException($"unknown scene {name}");
		Engine.UnloadScene();
		Scene = name;
		place = 0;
		Camera = new GameObject("Camera", typeof(Camera)).GetComponent<Camera>();
		Camera.transform.position = new Vector3(0, 0, -100);
		foreach (Type type in types)
			Wire(Own(type));
		GameObject music = Own(typeof(bgMusic)).gameObject;
		music.tag = "BG";
		music.AddComponent<AudioSource>().Play();
		Own(typeof(SwitchScene));
		Wire(Own(typeof(MouseFollower)));
		UiObject("Btn").tag = "Btn";
		foreach (string follower in Followers.GetValueOrDefault(name, new string[0]))
			Wire(Find(follower).AddComponent<MouseFollower>());
		Wire(Own(typeof(MuteSound)));
		Wire(Own(typeof(bgMute)));
		Engine.Step();
	}

	/// <summary>A shown object of the scene's own, on its own place, carrying the component.</summary>
	Component Own(Type type)
	{
		GameObject gameObject = UiObject(type.Name);
		gameObject.AddComponent<Animator>();
		return gameObject.AddComponent(type);
	}

	/// <summary>A 100 by 100 UI object with a CanvasGroup and an Image, on the next free place of the grid.</summary>
	GameObject UiObject(string name)
	{
		GameObject gameObject = new GameObject(name, typeof(RectTransform), typeof(CanvasGroup), typeof(Image));
		gameObject.transform.position = new Vector3(200 * (1 + place % 16), -200 * (1 + place / 16), 0);
		place++;
		return gameObject;
	}

	/// <summary>Fills every public field of an engine type that the game uses, as the scene's saved data does. Arrays
	/// get enough entries for every index that the code reads, also where the code made a shorter one: the saved
	/// data's length wins in Unity, and pages such as setBtns[12] are reached.</summary>
	void Wire(Component component)
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (!Wired.Contains(element))
				continue;
			if (!field.FieldType.IsArray)
			{
				field.SetValue(component, Make(field.Name, element));
				continue;
			}
			Array created = (Array)field.GetValue(component), items = Array.CreateInstance(element, Math.Max(ArrayLength, created?.Length ?? 0));
			created?.CopyTo(items, 0);
			for (int i = 0; i < items.Length; i++)
				items.SetValue(items.GetValue(i) ?? Make($"{field.Name}[{i}]", element), i);
			field.SetValue(component, items);
		}
		// bBowl holds the bowls as its children, for SkewerBuilder.Start to collect.
		if (component is SkewerBuilder skewer)
			foreach (Transform bowl in skewer.bowl)
				bowl.SetParent(skewer.bBowl.transform);
		// The pancake lies on the turner, which carries it to the plate.
		if (component is PancakeCookScene pancake)
			pancake.batterFull.position = pancake.stick2.position;
	}

	/// <summary>An object named after the field, hidden unless the scene shows it at start, with the components that
	/// the game gets from it.</summary>
	object Make(string name, Type type)
	{
		if (type == typeof(Camera))
			return Camera;
		if (type == typeof(Sprite))
		{
			Sprite sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
			sprite.name = name;
			return sprite;
		}
		GameObject gameObject = UiObject(name);
		GameUiHelper.Enable(gameObject.transform, ShownAtStart.GetValueOrDefault(Scene, new string[0]).Contains(name));
		if (type == typeof(GameObject) && (name.EndsWith("Snd") || name.EndsWith("Sound")))
		{
			gameObject.AddComponent<AudioSource>();
			gameObject.tag = "Music";
		}
		if (type == typeof(GameObject))
			return gameObject;
		return type == typeof(Transform) ? gameObject.transform : gameObject.AddComponent(type);
	}

	public GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException($"no object {name}");

	/// <summary>The call that a button or event trigger makes: "Component.method", or "object.Component.method"
	/// for the component on that object.</summary>
	public void Call(string target, string argument = null)
	{
		string[] names = target.Split('.');
		if (names.Length < 2 || names.Length > 3)
			throw new ArgumentException($"no method {target}");
		string type = names[names.Length - 2], name = names[names.Length - 1];
		Component component = Engine.Objects.Where(o => names.Length == 2 || o.name == names[0]).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null)
			?? throw new ArgumentException($"no component {type}");
		MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (argument == null ? 0 : 1))
			?? throw new ArgumentException($"no method {type}.{name}" + (argument == null ? "" : $" taking {argument}"));
		object[] arguments = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
		method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		FollowLoads();
	}

	/// <summary>Puts the pointer on the object, one screen pixel a world unit from the camera.</summary>
	public void Point(string name)
	{
		Vector3 point = Find(name).transform.position - Camera.transform.position;
		Point(point.x, point.y);
	}

	public void Point(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

	/// <summary>Runs frames for that much game time, loading each scene that Application.LoadLevel asks for.</summary>
	public void Run(float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds / Engine.FrameTime) && !Engine.QuitRequested; frame++)
		{
			Engine.Step();
			FollowLoads();
		}
	}

	void FollowLoads()
	{
		while (Engine.LoadRequest != null && !Engine.QuitRequested)
		{
			string name = Engine.LoadRequest;
			Engine.LoadRequest = null;
			Build(name);
		}
	}

	/// <summary>The scene, the game's shared state and a line for each object shown.</summary>
	public string Show()
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine($"scene {Scene}");
		text.AppendLine($"bMode={GameUiHelper.bMode} meatNo={GameUiHelper.meatNo} sMeat={string.Join(",", GameUiHelper.sMeat)} juiceNo={GameUiHelper.juiceNo} glassNo={GameUiHelper.glassNo} " +
			$"Level={string.Join(",", GameUiHelper.Level)} loadImg={string.Join(",", GameUiHelper.loadImg.Select(s => s == null ? "-" : "picture"))} musicStat={GameUiHelper.musicStat} bgStat={GameUiHelper.bgStat}");
		foreach (GameObject gameObject in Engine.Objects.Where(o => (o.GetComponent<CanvasGroup>()?.alpha ?? 1) > 0 && o.transform.localScale.x != 0 && o.transform.localScale.y != 0))
			text.AppendLine(Describe(gameObject, false));
		return text.ToString();
	}

	/// <summary>One object in full, with its position and scale.</summary>
	public string Show(string name) => Describe(Find(name), true) + Environment.NewLine;

	static string Describe(GameObject gameObject, bool full)
	{
		List<string> parts = new List<string> { gameObject.name };
		CanvasGroup group = gameObject.GetComponent<CanvasGroup>();
		if (full)
			parts.Add($"position={gameObject.transform.position} scale={gameObject.transform.localScale} alpha={group?.alpha}");
		Sprite sprite = gameObject.GetComponent<Image>()?.sprite;
		if (sprite != null)
			parts.Add("sprite=" + (sprite.name ?? "picture"));
		if (group != null)
			parts.Add(group.interactable ? "input" : "no-input");
		float fade = gameObject.GetComponent<CanvasRenderer>()?.GetAlpha() ?? 1;
		if (full || fade < 1)
			parts.Add($"fade={fade:0.##}");
		if (gameObject.GetComponent<Text>() is Text label)
			parts.Add($"text=\"{label.text}\"");
		if (gameObject.GetComponent<Animator>()?.state is string state)
			parts.Add($"animator={state}");
		if (gameObject.GetComponent<AudioSource>() is AudioSource sound)
			parts.Add((sound.isPlaying ? "playing" : "silent") + (sound.mute ? ",muted" : ""));
		if (gameObject.GetComponent<ParticleSystem>() is ParticleSystem particles)
			parts.Add($"particles={(particles.isPlaying ? "playing," : "")}{(particles.enableEmission ? "emitting," : "")}emitted {particles.emitted}");
		return string.Join(" ", parts);
	}
}
