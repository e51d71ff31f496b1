// What the device and the engine deliver to the game, as the example and the tests drive it:
// frames, taps and swipes, NGUI's button clicks, animation events and physics contacts.
using System;
using UnityEngine;

public static class Host
{
	public const float FrameTime = 1f / 30f;

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.RunFrame(FrameTime);
	}

	public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds / FrameTime)); }

	/// <summary>A button click as NGUI sends it, or an animation event as the clip fires it.</summary>
	public static void Send(GameObject target, string message, object value = null) { target.SendMessage(message, value); }

	public static void Tap()
	{
		Engine.MouseDown(new Vector2(240, 160));
		Frames(1);
		Engine.MouseUp(new Vector2(240, 160));
		Frames(1);
	}

	/// <summary>A finger dragged 100 pixels one way and lifted.</summary>
	public static void Swipe(Vector2 direction)
	{
		Vector2 from = new Vector2(240, 160);
		Engine.MouseDown(from);
		Frames(1);
		Engine.MouseHeld(from + new Vector2(direction.x * 100, direction.y * 100));
		Frames(1);
		Engine.MouseUp(from);
		Frames(1);
	}

	/// <summary>Two triggers touching, reported to both.</summary>
	public static void Contact(GameObject a, GameObject b, bool enter = true)
	{
		Engine.Contact(a.GetComponent<Collider>(), b.GetComponent<Collider>(), enter);
	}
}
