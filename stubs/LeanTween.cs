// Stand-in for the LeanTween tween library, which no registry serves for plain .NET: LTRect and
// LeanTween.move with ease-out-quad, timed by the engine stand-in's game time.
using System;
using UnityEngine;

public enum LeanTweenType { easeOutQuad }

public class LTRect
{
	Rect from, to;
	float start, seconds;

	public LTRect(float x, float y, float width, float height)
	{
		from = to = new Rect(x, y, width, height);
	}

	/// <summary>Where the rect is now.</summary>
	public Rect rect
	{
		get
		{
			float done = seconds > 0 ? Math.Clamp((Time.time - start) / seconds, 0, 1) : 1;
			float eased = 1 - (1 - done) * (1 - done);
			return new Rect(from.x + (to.x - from.x) * eased, from.y + (to.y - from.y) * eased, from.width, from.height);
		}
	}

	internal void Move(Vector2 target, float time)
	{
		from = rect;
		to = new Rect(target.x, target.y, from.width, from.height);
		start = Time.time;
		seconds = time;
	}
}

public static class LeanTween
{
	/// <summary>Slides the rect from where it is to `to` over `time` seconds; the only ease is easeOutQuad.</summary>
	public static void move(LTRect ltRect, Vector2 to, float time, object[] optional)
	{
		ltRect.Move(to, time);
	}
}
