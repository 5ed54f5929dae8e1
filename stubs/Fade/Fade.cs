// Stand-in for the Fade helper script: Fade.use.Alpha(target, start, end, time, ease) is a coroutine that
// moves the alpha of a GUITexture's or a UI Graphic's (Image's) colour from start to end over the time.
using System;
using System.Collections;
using UnityEngine;

public class Fade
{
	/// <summary>The shared instance the scripts call.</summary>
	public static Fade use = new Fade();

	/// <summary>Runs over the frames (Time.deltaTime, one step a frame) and ends exactly on the end value.
	/// The ease is the project's own EaseType (None, In, Out, InOut), read by name.</summary>
	public IEnumerator Alpha(Component target, float start, float end, float time, Enum ease)
	{
		string curve = ease == null ? "None" : ease.ToString();
		SetAlpha(target, start);
		for (float elapsed = 0f; elapsed < time - 1e-4f; )
		{
			yield return null;
			elapsed += Time.deltaTime;
			float p = Mathf.Clamp01(elapsed / time);
			SetAlpha(target, p >= 1f ? end : start + (end - start) * Ease(curve, p));
		}
		SetAlpha(target, end);
	}

	static float Ease(string curve, float p)
	{
		switch (curve)
		{
			case "In": return p * p;
			case "Out": return 1f - (1f - p) * (1f - p);
			case "InOut": return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
			default: return p;
		}
	}

	static void SetAlpha(Component target, float alpha)
	{
		if (target == null) return;
		if (target is GUITexture texture) { Color c = texture.color; c.a = alpha; texture.color = c; }
		else if (target is UnityEngine.UI.Graphic graphic) { Color c = graphic.color; c.a = alpha; graphic.color = c; }
	}
}
