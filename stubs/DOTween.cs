// Replacement for the DOTween tween library (DG.Tweening): tweens that move a value over time,
// advanced by the engine's frames on scaled time, with the eases, loops and callbacks that the game
// uses. A tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, OutBounce }
    public enum RotateMode { FastBeyond360 }
    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> running = new();
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action<float> apply;
        readonly bool ignore_time_scale;
        float elapsed;
        int loops = 1;
        Ease ease;
        TweenCallback on_complete;

        internal Tween(UnityEngine.Object target, float duration, Action<float> apply, bool ignore_time_scale = false)
        {
            (this.target, this.duration, this.apply, this.ignore_time_scale) = (target, duration, apply, ignore_time_scale);
            running.Add(this);
        }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        // -1 loops for ever; each loop starts again from the start value.
        public Tween SetLoops(int loops) { this.loops = loops; return this; }
        public Tween OnComplete(TweenCallback action) { on_complete = action; return this; }
        public void Kill() => running.Remove(this);

        internal static void UpdateAll()
        {
            foreach (var tween in running.ToArray()) Engine.Safe(tween.Step);
        }

        void Step()
        {
            if (target is not null && !target) { running.Remove(this); return; }
            elapsed += ignore_time_scale ? Time.unscaledDeltaTime : Time.deltaTime;
            if (elapsed < duration) { apply(Eased(elapsed / duration)); return; }
            apply(1);
            if (loops == -1 || --loops > 0) { elapsed = 0; return; }
            running.Remove(this);
            on_complete?.Invoke();
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBounce:
                    const float k = 7.5625f, d = 2.75f;
                    if (t < 1 / d) return k * t * t;
                    if (t < 2 / d) return k * (t -= 1.5f / d) * t + 0.75f;
                    if (t < 2.5f / d) return k * (t -= 2.25f / d) * t + 0.9375f;
                    return k * (t -= 2.625f / d) * t + 0.984375f;
                default: return t * (2 - t); // the library's default ease, out-quad
            }
        }

        internal static Tween To(UnityEngine.Object target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
            => new Tween(target, duration, p => set(from + (to - from) * p));
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false)
            => Tween.To(t, t.localPosition, to, duration, v => t.localPosition = v);
        public static Tween DOMoveX(this Transform t, float to, float duration)
            => Tween.To(t, new Vector3(t.position.x, 0), new Vector3(to, 0), duration, v => t.position = new Vector3(v.x, t.position.y, t.position.z));
        public static Tween DOMoveY(this Transform t, float to, float duration)
            => Tween.To(t, new Vector3(0, t.position.y), new Vector3(0, to), duration, v => t.position = new Vector3(t.position.x, v.y, t.position.z));
        // The angles are reached as given, so a turn of 360 degrees is a full turn.
        public static Tween DORotate(this Transform t, Vector3 to, float duration, RotateMode mode)
            => Tween.To(t, t.rotation.eulerAngles, to, duration, v => t.rotation = Quaternion.Euler(v));
        public static Tween DOScale(this Transform t, float to, float duration)
            => Tween.To(t, t.localScale, new Vector3(to, to, to), duration, v => t.localScale = v);
        public static Tween DOAnchorPos(this RectTransform t, Vector2 to, float duration)
            => Tween.To(t, t.anchoredPosition, to, duration, v => t.anchoredPosition = v);
        public static Tween DOFillAmount(this Image image, float to, float duration)
            => Tween.To(image, new Vector3(image.fillAmount, 0), new Vector3(to, 0), duration, v => image.fillAmount = v.x);
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
            => new Tween(null, delay, p => { }, ignoreTimeScale).OnComplete(callback);
    }
}
