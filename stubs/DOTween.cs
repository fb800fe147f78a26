// Stand-in for DOTween (DG.Tweening): DOMove and DOScale tween a transform over the duration, in game time.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static MonoBehaviour runner;

        public static void DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            Run(target, duration, t => target.position = Vector3.Lerp(from, endValue, t));
        }

        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            Run(target, duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        static void Run(Transform target, float duration, Action<float> apply)
        {
            if (!runner)
            {
                GameObject holder = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                runner = holder.AddComponent<MonoBehaviour>();
            }
            runner.StartCoroutine(Tween(target, duration, apply));
        }

        static IEnumerator Tween(Transform target, float duration, Action<float> apply)
        {
            for (float elapsed = 0f; elapsed < duration && target; elapsed += Time.deltaTime)
            {
                apply(elapsed / duration);
                yield return null;
            }
            if (target) apply(1f);
        }
    }
}
