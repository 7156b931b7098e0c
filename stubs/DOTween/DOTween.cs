// Stand-in for the DOTween plug-in (DG.Tweening): the DO… shortcuts the scripts call, with delay, ease,
// loops, relative and From, OnComplete and DOKill. EngineStandIn advances every tween once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using V = System.Numerics.Vector4;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear, OutQuad, InOutQuad, InBack, OutBack, OutCirc }
	public enum LoopType { Restart, Yoyo, Incremental }
	public enum RotateMode { Fast, WorldAxisAdd }

	public class Tween
	{
		internal Component target;
		internal Func<V> get;
		internal Action<V> set;
		internal Func<float, V> offset;
		internal V end, from, to;
		internal float duration, delay, time;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool relative, started, killed;
		internal TweenCallback onComplete;

		public Tween SetDelay(float d) { delay = d; return this; }
		public Tween SetEase(Ease e) { ease = e; return this; }
		public Tween SetLoops(int n, LoopType type = LoopType.Restart) { loops = n; loopType = type; return this; }
		public Tween SetRelative() { relative = true; return this; }
		public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

		/// <summary>Jumps to the given value at once and tweens back to the value the target had.</summary>
		public Tween From()
		{
			Begin();
			(from, to) = (to, from);
			set(from);
			return this;
		}

		void Begin()
		{
			started = true;
			from = get();
			to = offset != null ? from : relative ? from + end : end;
		}

		float End => delay + duration * Math.Max(loops, 1);

		/// <summary>Advances the tween; true once it has ended and called OnComplete.</summary>
		internal bool Update(float dt)
		{
			time += dt;
			if (time < delay) return false;
			if (!started) Begin();
			bool done = loops >= 0 && time >= End;
			int k = done ? Math.Max(loops, 1) - 1 : (int)((time - delay) / duration);
			float p = done ? 1 : (time - delay) / duration - k;
			if (loopType == LoopType.Yoyo && k % 2 == 1) p = 1 - p;
			var v = offset != null ? from + offset(p) : V.Lerp(from, to, Eval(p));
			if (loopType == LoopType.Incremental) v += (to - from) * k;
			set(v);
			if (done) onComplete?.Invoke();
			return done;
		}

		internal void Complete()
		{
			if (loops < 0) return;
			time = End;
			Update(0);
		}

		float Eval(float p)
		{
			const float c1 = 1.70158f, c3 = c1 + 1;
			switch (ease)
			{
				case Ease.Linear: return p;
				case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - (2 - 2 * p) * (2 - 2 * p) / 2;
				case Ease.InBack: return c3 * p * p * p - c1 * p * p;
				case Ease.OutBack: return 1 + c3 * (p - 1) * (p - 1) * (p - 1) + c1 * (p - 1) * (p - 1);
				case Ease.OutCirc: return (float)Math.Sqrt(1 - (p - 1) * (p - 1));
				default: return p * (2 - p);
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		internal static Tween Add(Tween t)
		{
			tweens.Add(t);
			return t;
		}

		internal static void Update(float dt)
		{
			foreach (var t in tweens.ToArray())
				if (!t.killed && t.Update(dt))
					tweens.Remove(t);
		}

		internal static int Kill(Component target, bool complete)
		{
			int n = 0;
			foreach (var t in tweens.ToArray())
				if (t.target == target && !t.killed)
				{
					t.killed = true;
					tweens.Remove(t);
					if (complete) t.Complete();
					n++;
				}
			return n;
		}

		internal static void Clear() => tweens.Clear();
	}

	public static class ShortcutExtensions
	{
		static readonly System.Random shake = new System.Random();

		static Tween To(Component target, Func<V> get, Action<V> set, V end, float duration) =>
			DOTween.Add(new Tween { target = target, get = get, set = set, end = end, duration = duration });

		static V P(Vector3 v) => new V(v.x, v.y, v.z, 0);
		static Vector3 P(V v) => new Vector3(v.X, v.Y, v.Z);
		static V F(float f) => new V(f, 0, 0, 0);

		static Tween Alpha(Component target, Func<Color> get, Action<Color> set, float to, float duration) =>
			To(target, () => F(get().a), v => { var c = get(); c.a = v.X; set(c); }, F(to), duration);

		/// <summary>
		/// snapping is ignored in this stub, while DOTween rounds the tweened values to whole
		/// numbers when it is true.
		/// </summary>
		public static Tween DOMove(this Transform t, Vector3 to, float duration, bool snapping = false) =>
			To(t, () => P(t.position), v => t.position = P(v), P(to), duration);

		public static Tween DOMoveY(this Transform t, float to, float duration, bool snapping = false) =>
			To(t, () => F(t.position.y), v => { var p = t.position; p.y = v.X; t.position = p; }, F(to), duration);

		public static Tween DOLocalMoveX(this Transform t, float to, float duration, bool snapping = false) =>
			To(t, () => F(t.localPosition.x), v => t.localPosition.x = v.X, F(to), duration);

		public static Tween DOLocalMoveY(this Transform t, float to, float duration, bool snapping = false) =>
			To(t, () => F(t.localPosition.y), v => t.localPosition.y = v.X, F(to), duration);

		public static Tween DOScale(this Transform t, Vector3 to, float duration) =>
			To(t, () => P(t.localScale), v => t.localScale = P(v), P(to), duration);

		public static Tween DOScaleX(this Transform t, float to, float duration) =>
			To(t, () => F(t.localScale.x), v => t.localScale.x = v.X, F(to), duration);

		public static Tween DOScaleY(this Transform t, float to, float duration) =>
			To(t, () => F(t.localScale.y), v => t.localScale.y = v.X, F(to), duration);

		/// <summary>WorldAxisAdd turns by the given angles from where the transform stands.</summary>
		public static Tween DORotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
		{
			// Fast mode here lerps the Euler angles as read, so going from 350 to 10 degrees turns
			// 340 degrees back, whereas DOTween's Fast mode takes the short way.
			var tween = To(t, () => P(t.eulerAngles), v => t.eulerAngles = P(v), P(to), duration);
			return mode == RotateMode.WorldAxisAdd ? tween.SetRelative() : tween;
		}

		/// <summary>Swings the scale around where it stands, dying away to it at the end.</summary>
		public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			// elasticity is ignored in this stub, unlike DOTween, where it sets how far the punch
			// swings back past the starting scale.
			var tween = To(t, () => P(t.localScale), v => t.localScale = P(v), default, duration);
			tween.offset = p => P(punch) * (float)(Math.Sin(p * Math.PI * (vibrato + 1)) * (1 - p));
			return tween;
		}

		/// <summary>Moves to random offsets up to strength around where it stands, back there at the end.</summary>
		public static Tween DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			// vibrato and randomness are ignored here, and each frame picks a fresh offset in x
			// and y, unlike DOTween, which shakes vibrato times in directions spread by
			// randomness.
			var tween = To(t, () => P(t.localPosition), v => t.localPosition = P(v), default, duration);
			tween.offset = p => p >= 1 ? V.Zero : new V((float)(shake.NextDouble() * 2 - 1), (float)(shake.NextDouble() * 2 - 1), 0, 0) * strength * (fadeOut ? 1 - p : 1);
			return tween;
		}

		public static Tween DOFade(this SpriteRenderer s, float to, float duration) => Alpha(s, () => s.color, c => s.color = c, to, duration);

		public static Tween DOColor(this SpriteRenderer s, Color to, float duration) =>
			To(s, () => new V(s.color.r, s.color.g, s.color.b, s.color.a), v => s.color = new Color(v.X, v.Y, v.Z, v.W), new V(to.r, to.g, to.b, to.a), duration);

		public static Tween DOFade(this Graphic g, float to, float duration) => Alpha(g, () => g.color, c => g.color = c, to, duration);

		public static Tween DOFillAmount(this Image i, float to, float duration) =>
			To(i, () => F(i.fillAmount), v => i.fillAmount = v.X, F(to), duration);

		public static Tween DOFade(this CanvasGroup g, float to, float duration) =>
			To(g, () => F(g.alpha), v => g.alpha = v.X, F(to), duration);

		/// <summary>Stops the target's tweens; with complete they first jump to their end and call OnComplete.</summary>
		public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
	}
}
