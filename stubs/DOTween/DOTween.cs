// Stand-in for DOTween (DG.Tweening): the tweens that the game calls, run by a kept component's
// Update, each frame moving its value linearly towards the end value. Not DOTween's code; only the
// members that the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal readonly object target;
        internal bool active = true;
        private readonly float duration;
        private readonly Func<Action<float>> begin;
        private Action<float> apply;
        private float delay;
        private float elapsed;
        private TweenCallback onComplete;

        internal Tween(object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public CustomYieldInstruction WaitForCompletion() => new Completion(this);

        internal void Update()
        {
            elapsed += Time.deltaTime;
            if (target is UnityEngine.Object o && !o)
            {
                active = false;
            }
            if (!active || elapsed < delay)
            {
                return;
            }
            apply ??= begin();
            float t = duration > 0 ? Math.Min(1, (elapsed - delay) / duration) : 1;
            apply(t);
            if (t >= 1)
            {
                active = false;
                onComplete?.Invoke();
            }
        }

        private sealed class Completion : CustomYieldInstruction
        {
            private readonly Tween tween;

            internal Completion(Tween tween)
            {
                this.tween = tween;
            }

            public override bool keepWaiting => tween.active;
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent instance;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Tween tween)
        {
            if (!instance)
            {
                instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                DontDestroyOnLoad(instance);
            }
            instance.tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target)
        {
            if (!instance)
            {
                return 0;
            }
            int count = 0;
            foreach (Tween tween in instance.tweens)
            {
                if (tween.target == target && tween.active)
                {
                    tween.active = false;
                    count++;
                }
            }
            return count;
        }

        private void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.Update();
            }
            tweens.RemoveAll(t => !t.active);
        }
    }

    public static class ShortcutExtensions
    {
        private static float Lerp(float a, float b, float t) => a + (b - a) * t;

        private static Tween To(object target, float duration, Func<Action<float>> begin)
        {
            return DOTweenComponent.Add(new Tween(target, duration, begin));
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = Lerp(from, endValue, t);
            });
        }

        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            return DOColor(target, new Color(0, 0, 0, endValue), duration, true);
        }

        public static Tween DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOColor(target, endValue, duration, false);
        }

        private static Tween DOColor(Graphic target, Color endValue, float duration, bool alphaOnly)
        {
            return To(target, duration, () =>
            {
                Color from = target.color;
                Color to = alphaOnly ? new Color(from.r, from.g, from.b, endValue.a) : endValue;
                return t => target.color = new Color(Lerp(from.r, to.r, t), Lerp(from.g, to.g, t), Lerp(from.b, to.b, t), Lerp(from.a, to.a, t));
            });
        }

        public static Tween DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector2 from = target.sizeDelta;
                return t => target.sizeDelta = new Vector2(Lerp(from.x, endValue.x, t), Lerp(from.y, endValue.y, t));
            });
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                // Each Euler angle is interpolated directly here. DOTween's default rotate mode
                // instead takes the shorter way, so a turn from 350 to 0 runs backwards through
                // 340 in this stub rather than forwards through 360.
                return t => target.localEulerAngles = new Vector3(Lerp(from.x, endValue.x, t), Lerp(from.y, endValue.y, t), Lerp(from.z, endValue.z, t));
            });
        }

        /// <summary>Kills the target's tweens without completing them.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTweenComponent.Kill(target);
    }
}
