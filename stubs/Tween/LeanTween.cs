// Stand-in for the LeanTween package: value tweens run by the frame loop on game time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Only three easing types exist here; LeanTween's own enum has many more, such as easeOutQuad and
/// easeInOutSine.
/// </summary>
public enum LeanTweenType {
	notUsed, linear, easeInOutQuad
}

public class LTDescr {
	internal GameObject gameObject;
	internal Action<float> onUpdate;
	internal Action onComplete;
	internal float from, to, time, delay, elapsed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal int legs = 1;

	public LTDescr setEase(LeanTweenType easeType) {
		ease = easeType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setDelay(float delay) {
		this.delay = delay;
		return this;
	}

	// A loop is one way there and back; a count under 1 loops for ever.
	public LTDescr setLoopPingPong(int loops = -1) {
		legs = loops < 1 ? int.MaxValue : loops * 2;
		return this;
	}

	float Eased(float t) {
		if (ease == LeanTweenType.easeInOutQuad) return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
		return t;
	}

	// Moves the tween on by dt; true once it is over.
	internal bool Advance(float dt) {
		if (delay > 0) {
			delay -= dt;
			return false;
		}
		elapsed += dt;
		int leg = time > 0 ? (int)(elapsed / time) : legs;
		bool over = leg >= legs;
		float t = over ? 1 : elapsed / time - leg;
		if (over) leg = legs - 1;
		if (leg % 2 == 1) t = 1 - t;
		onUpdate(from + (to - from) * Eased(t));
		return over;
	}
}

public static class LeanTween {
	static List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) {
		LTDescr tween = new LTDescr { gameObject = gameObject, onUpdate = callOnUpdate, from = from, to = to, time = time };
		tweens.Add(tween);
		return tween;
	}

	public static void cancel(GameObject gameObject) {
		tweens.RemoveAll(t => t.gameObject == gameObject);
	}

	internal static void Run() {
		tweens.RemoveAll(t => t.gameObject == null);
		foreach (LTDescr tween in tweens.ToList()) {
			if (!tweens.Contains(tween)) continue;
			bool over = false;
			Loop.Guard(() => over = tween.Advance(Time.deltaTime));
			if (!over) continue;
			tweens.Remove(tween);
			if (tween.onComplete != null) Loop.Guard(() => tween.onComplete());
		}
	}
}
