// Working replacement for DOTween's Transform shortcuts: each tween eases (OutQuad, DOTween's default)
// from where the value is to the target over the given seconds as the engine's frames pass.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public static class ShortcutExtensions {
		class Tween { public Vector3 from, to; public float duration, elapsed; public System.Action<Vector3> set; }
		static List<Tween> tweens = new List<Tween>();

		static void Run(Transform t, string what, Vector3 from, Vector3 to, float duration, System.Action<Vector3> set) {
			System.Console.WriteLine("tween " + t.name + " " + what + " " + from + " -> " + to + " in " + duration + "s");
			tweens.Add(new Tween { from = from, to = to, duration = duration, set = set });
		}
		/// <summary>
		/// Returns nothing, whereas DOTween's shortcuts return the tween so it can be chained,
		/// delayed or killed.
		/// </summary>
		public static void DOMove(this Transform t, Vector3 to, float duration) {
			Run(t, "position", t.position, to, duration, v => t.position = v);
		}
		public static void DOMoveX(this Transform t, float x, float duration) {
			Run(t, "position", t.position, new Vector3(x, t.position.y, t.position.z), duration, v => t.position = new Vector3(v.x, t.position.y, t.position.z));
		}
		public static void DOMoveY(this Transform t, float y, float duration) {
			Run(t, "position", t.position, new Vector3(t.position.x, y, t.position.z), duration, v => t.position = new Vector3(t.position.x, v.y, t.position.z));
		}
		public static void DOScale(this Transform t, Vector3 to, float duration) {
			Run(t, "scale", t.localScale, to, duration, v => t.localScale = v);
		}
		internal static void Step(float deltaTime) {
			foreach (Tween tween in tweens.ToArray()) {
				tween.elapsed += deltaTime;
				float k = tween.duration <= 0 ? 1 : System.Math.Min(1, tween.elapsed / tween.duration);
				tween.set(tween.from + (tween.to - tween.from) * (k * (2 - k)));
				if (k >= 1) tweens.Remove(tween);
			}
		}
	}
}
