// Stand-in for the Unity engine's UI (UnityEngine.UI): texts, images with their alpha fades, and
// buttons the host can click. Plain, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class CanvasRenderer
	{
		float alpha = 1;
		public void SetAlpha(float alpha) => this.alpha = alpha;
		public float GetAlpha() => alpha;
	}

	public class Graphic : Behaviour
	{
		public Color color;
		public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
		float from, to, duration, elapsed;
		bool ignoreTimeScale;

		// Moves the alpha to the target over duration seconds of game time, scaled unless ignoreTimeScale.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			from = canvasRenderer.GetAlpha();
			to = alpha;
			this.duration = duration;
			this.ignoreTimeScale = ignoreTimeScale;
			elapsed = 0;
			if (!Host.fading.Contains(this))
				Host.fading.Add(this);
		}

		internal void Fade()
		{
			elapsed += ignoreTimeScale ? 1 / 60f : Time.deltaTime;
			float k = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
			canvasRenderer.SetAlpha(from + (to - from) * k);
			if (k >= 1)
				Host.fading.Remove(this);
		}
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();
			public void AddListener(Action call) => listeners.Add(call);
			public void Invoke() => listeners.ForEach(l => l());
		}
	}
}
