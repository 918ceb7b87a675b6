// Stand-in for the Unity engine's Transform and RectTransform: a child's position follows its
// parent's by translation only; rotation and scale are not inherited.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get; private set; }

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public int childCount => children.Count;

		/// <summary>Moves the transform under parent, keeping its world position.</summary>
		public void SetParent(Transform parent)
		{
			Vector3 world = position;
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
			position = world;
		}

		public Transform GetChild(int index) => children[index];

		public void SetAsLastSibling()
		{
			parent?.children.Remove(this);
			parent?.children.Add(this);
		}

		internal override Component Copy()
		{
			Transform copy = (Transform)base.Copy();
			copy.localPosition = position;
			copy.parent = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);

		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}
}
