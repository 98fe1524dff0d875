// Stand-in for the DOTween tween package (DG.Tweening), written for this project from how src/ calls it.
// The animation components keep how they were last told to play; DOColor and DOShakePosition
// really run, in game time, on a hidden object that keeps through scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool playing, backwards, rewound;
        public void DOPlay() { playing = true; backwards = false; rewound = false; }
        public void DOPlayBackwards() { playing = true; backwards = true; rewound = false; }
        public void DORewind() { playing = false; backwards = false; rewound = true; }
    }

    public class DOTweenPath : MonoBehaviour
    {
        public bool playing, backwards;
        public void DOPlay() { playing = true; backwards = false; }
        public void DOPlayBackwards() { playing = true; backwards = true; }
    }

    public class DOTweenVisualManager : MonoBehaviour { }

    public static class ShortcutExtensions
    {
        // Moves the named colour in a straight line from its present value to the target.
        // A new DOColor on the same material and colour replaces the one still running.
        public static void DOColor(this Material mat, Color to, string property, float duration)
        {
            TweenRunner.Add(mat, property, duration, false, () =>
            {
                Color from = mat.GetColor(property);
                return t => mat.SetColor(property, new Color(from.r + (to.r - from.r) * t,
                    from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t));
            });
        }

        // Moves the camera to random points within strength of where it stood, shrinking to
        // nothing over the duration, then puts it back. Vibrato and randomness change nothing here.
        // A new shake first puts back the camera that an earlier one still shakes.
        public static void DOShakePosition(this Camera cam, float duration, float strength, int vibrato, float randomness)
        {
            TweenRunner.Add(cam, "shake", duration, true, () =>
            {
                Transform tr = cam.transform;
                Vector3 home = tr.localPosition;
                return t => tr.localPosition = t >= 1f ? home : home + new Vector3(UnityEngine.Random.Range(-1f, 1f),
                    UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * (strength * (1f - t));
            });
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        class Tween { public UnityEngine.Object target; public string key; public float born, elapsed, duration; public Action<float> apply; }

        static TweenRunner runner;
        readonly List<Tween> tweens = new List<Tween>();

        // Ends a tween still running on the same target and key (finishing it when asked),
        // then starts the one that make() sets up: apply(t) for t from 0 to 1.
        internal static void Add(UnityEngine.Object target, string key, float duration, bool finishOld, Func<Action<float>> make)
        {
            if (runner == null)
            {
                var go = new GameObject("DOTween Runner");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            foreach (var old in runner.tweens.FindAll(w => ReferenceEquals(w.target, target) && w.key == key))
            {
                runner.tweens.Remove(old);
                if (finishOld) old.apply(1f);
            }
            runner.tweens.Add(new Tween { target = target, key = key, born = Time.time, duration = duration, apply = make() });
        }

        void Update()
        {
            foreach (var w in tweens.ToArray())
            {
                if (w.target == null) { tweens.Remove(w); continue; }
                if (w.born == Time.time) continue; // started this frame
                w.elapsed += Time.deltaTime;
                float t = w.elapsed >= w.duration - 1e-4f ? 1f : w.elapsed / w.duration;
                w.apply(t);
                if (t >= 1f) tweens.Remove(w);
            }
        }
    }
}
