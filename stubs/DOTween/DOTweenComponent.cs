// Stand-in for DOTween's hidden "[DOTween]" object, written from the game's use: it plays the live tweens each
// frame on scaled game time. It is made on first use, kept across scene loads, and made again if it was destroyed
// (its tweens die with it). As DOTween's safe mode does, a tween whose target was destroyed is killed quietly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent _instance;

        private readonly List<Tween> _tweens = new List<Tween>();

        private static DOTweenComponent Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("[DOTween]");
                    Object.DontDestroyOnLoad(go);
                    _instance = go.AddComponent<DOTweenComponent>();
                }
                return _instance;
            }
        }

        internal static void Add(Tween tween)
        {
            Instance._tweens.Add(tween);
        }

        /// <summary>The live tweens that play on their own (not those inside a sequence).</summary>
        internal static IEnumerable<Tween> Playing()
        {
            if (_instance == null)
            {
                return Enumerable.Empty<Tween>();
            }
            return _instance._tweens.Where(t => t.active && !t.isSequenced).ToArray();
        }

        /// <summary>A coroutine on this object that ends once the tween is complete or killed.</summary>
        internal static Coroutine WaitFor(Tween tween)
        {
            return Instance.StartCoroutine(WaitRoutine(tween));
        }

        private static IEnumerator WaitRoutine(Tween tween)
        {
            while (tween.active && !tween.isComplete)
            {
                yield return null;
            }
        }

        private void Update()
        {
            List<Exception> errors = null;
            foreach (Tween tween in _tweens.ToArray())
            {
                if (!tween.active || tween.isSequenced)
                {
                    continue;
                }
                if (tween.target is Object target && target == null)
                {
                    tween.DoKill(false);
                    continue;
                }
                try
                {
                    tween.Advance(Time.deltaTime);
                }
                catch (Exception e)
                {
                    // One failing tween (a setter or callback that throws) dies; the others play on.
                    tween.DoKill(false);
                    (errors ??= new List<Exception>()).Add(e);
                }
            }
            _tweens.RemoveAll(t => !t.active);
            if (errors != null)
            {
                if (errors.Count == 1)
                {
                    ExceptionDispatchInfo.Capture(errors[0]).Throw();
                }
                throw new AggregateException(errors);
            }
        }

        private void OnDestroy()
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                tween.active = false;
            }
            _tweens.Clear();
        }
    }
}
