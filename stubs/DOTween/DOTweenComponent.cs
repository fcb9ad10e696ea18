// Replaces DOTween: the hidden object whose Update steps every playing tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Lives on a GameObject created on demand (kept across loads); recreated if it was destroyed.
    /// </summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent s_instance;
        private static readonly List<Tween> s_tweens = new List<Tween>();
        private static readonly List<Tween> s_stepping = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_instance = go.AddComponent<DOTweenComponent>();
            }
            if (!s_tweens.Contains(t))
            {
                s_tweens.Add(t);
            }
        }

        internal static void Remove(Tween t)
        {
            s_tweens.Remove(t);
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            s_stepping.Clear();
            s_stepping.AddRange(s_tweens);
            foreach (Tween t in s_stepping)
            {
                if (t.m_killed || !t.m_playing)
                {
                    continue;
                }
                t.Step(dt);
                if (t.m_complete && !t.m_killed)
                {
                    Remove(t);
                    if (t.m_autoKill)
                    {
                        t.Kill();
                    }
                }
            }
            s_stepping.Clear();
        }

        private void OnDestroy()
        {
            // The tweens belonged to the world that is going away.
            if (ReferenceEquals(s_instance, this))
            {
                s_tweens.Clear();
            }
        }
    }
}
