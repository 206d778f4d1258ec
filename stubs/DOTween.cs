// Small replacement for DOTween (DG.Tweening), which no registry serves: written from its callers in
// src/. DOColor and DOScale really tween over the frames that Host runs; the only ease is Linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public enum Ease { Linear }

    public class Tween
    {
        internal static readonly List<Tween> All = new List<Tween>();
        private readonly Action<float> apply;
        private readonly float duration;
        private float elapsed;
        private int loops = 1;
        private bool yoyo, playing = true;
        private Action onComplete;

        internal Tween(Action<float> apply, float duration)
        {
            this.apply = apply;
            this.duration = duration;
            All.Add(this);
        }

        /// <summary> -1 loops for ever. </summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            yoyo = loopType == LoopType.Yoyo;
            return this;
        }

        /// <summary>
        /// The ease is ignored, so every tween runs linearly. DOTween itself applies the chosen
        /// ease, and uses OutQuad when none is set.
        /// </summary>
        public Tween SetEase(Ease ease) => this;

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        public Tween Play()
        {
            playing = true;
            return this;
        }

        public Tween Pause()
        {
            playing = false;
            return this;
        }

        public void Kill() => All.Remove(this);

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in All.ToArray())
                if (t.playing) t.Step(deltaTime);
        }

        private void Step(float deltaTime)
        {
            elapsed += deltaTime;
            int loop = (int)(elapsed / duration);
            if (loops >= 0 && loop >= loops)
            {
                apply(yoyo && loops % 2 == 0 ? 0 : 1);
                All.Remove(this);
                onComplete?.Invoke();
                return;
            }
            float p = elapsed / duration - loop;
            apply(yoyo && loop % 2 == 1 ? 1 - p : p);
        }
    }

    public static class Tweens
    {
        public static Tween DOColor(this Material material, Color to, float duration)
        {
            Color from = material.color;
            return new Tween(p => material.color = new Color(from.r + (to.r - from.r) * p, from.g + (to.g - from.g) * p,
                                                             from.b + (to.b - from.b) * p, from.a + (to.a - from.a) * p), duration);
        }

        public static Tween DOScale(this Transform transform, Vector3 to, float duration)
        {
            Vector3 from = transform.localScale;
            return new Tween(p => transform.localScale = from + (to - from) * p, duration);
        }
    }
}
