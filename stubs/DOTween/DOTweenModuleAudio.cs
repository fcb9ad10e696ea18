// Replaces DOTween: the AudioSource shortcut DOFade.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleAudio
    {
        /// <summary>Fades volume to endValue.</summary>
        public static Tween DOFade(this AudioSource target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.volume,
                t => target.volume = Tweener.Lerp(start, endValue, t));
        }
    }
}
