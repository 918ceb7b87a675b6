// Stand-in for the Unity engine's built-in components that src/ uses: CanvasGroup, the UI Image
// (with its CanvasRenderer) and Text, AudioSource, Animator, ParticleSystem and Camera. Nothing is
// drawn or heard: each keeps the state that the game sets and reads.
using System;

namespace UnityEngine
{
	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	/// <summary>The renderer's alpha, which CrossFadeAlpha fades linearly over game time.</summary>
	public class CanvasRenderer : Component
	{
		float from = 1, to = 1, duration;
		double start;

		public void SetAlpha(float alpha)
		{
			from = to = alpha;
			duration = 0;
		}

		public float GetAlpha() => duration <= 0 ? to : from + (to - from) * (float)Math.Clamp((Engine.time - start) / duration, 0, 1);

		internal void Fade(float alpha, float seconds)
		{
			from = GetAlpha();
			to = alpha;
			start = Engine.time;
			duration = seconds;
		}
	}

	public class AudioSource : Component
	{
		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public class Animator : Component
	{
		/// <summary>The state that Play was last told to play.</summary>
		public string state;

		public void Play(string stateName) => state = stateName;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
		public int emitted;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Emit(int count) => emitted += count;
	}

	public class Camera : Component
	{
		public RenderTexture targetTexture;

		/// <summary>One screen pixel is one world unit; depth is measured from the camera along z.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;

		/// <summary>The renderer is a stand-in: nothing is drawn.</summary>
		public void Render()
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;

		public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration);
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}
