// Stand-in for iTween, the tweening library: MoveTo and ScaleTo with the keys x, y and speed
// move or scale a GameObject frame by frame, at speed units a second in a straight line, until it
// reaches the target. easetype is accepted and the curve left out. A new tween of the same kind
// on an object replaces the one running there.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool scale;
	float speed;
	Vector3 target;

	public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, false);

	public static void ScaleTo(GameObject target, Hashtable args) => Add(target, args, true);

	static void Add(GameObject gameObject, Hashtable args, bool scale)
	{
		foreach (iTween running in gameObject.components.OfType<iTween>().Where(t => t.scale == scale).ToList())
			Destroy(running);
		Vector3 from = scale ? gameObject.transform.localScale : gameObject.transform.position;
		iTween tween = gameObject.AddComponent<iTween>();
		tween.scale = scale;
		tween.speed = Convert.ToSingle(args["speed"]);
		tween.target = new Vector3(args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : from.x, args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : from.y, from.z);
	}

	void Update()
	{
		Vector3 now = scale ? transform.localScale : transform.position;
		float left = Vector3.Distance(now, target), step = speed * Time.deltaTime;
		Vector3 next = left <= step ? target : now + new Vector3((target.x - now.x) * step / left, (target.y - now.y) * step / left, (target.z - now.z) * step / left);
		if (scale)
			transform.localScale = next;
		else
			transform.position = next;
		if (left <= step)
			Destroy(this);
	}
}
