// Stand-in for the Unity engine's images: Sprite, Texture2D and RenderTexture. The renderer is a
// stand-in, so textures hold no pixels; a capture has the screen's size.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Rect rect;
		public float pixelsPerUnit;

		public Bounds bounds => new Bounds { size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0) };

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class Texture2D : Object
	{
		public readonly int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Nothing is drawn, so there is nothing to read.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}
	}

	public class RenderTexture : Object
	{
		public readonly int width, height;

		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}
}
