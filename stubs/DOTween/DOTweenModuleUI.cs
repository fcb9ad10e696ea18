// Replaces DOTween: the RectTransform shortcuts DOAnchorPosX and DOAnchorPosY.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// These shortcuts take no snapping argument, unlike DOTween's, which offer an optional one
    /// that rounds to whole values.
    /// </summary>
    public static class DOTweenModuleUI
    {
        /// <summary>Tweens anchoredPosition.x; y is left alone.</summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.anchoredPosition.x,
                t =>
                {
                    Vector2 position = target.anchoredPosition;
                    position.x = Tweener.Lerp(start, endValue, t);
                    target.anchoredPosition = position;
                });
        }

        /// <summary>Tweens anchoredPosition.y; x is left alone.</summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.anchoredPosition.y,
                t =>
                {
                    Vector2 position = target.anchoredPosition;
                    position.y = Tweener.Lerp(start, endValue, t);
                    target.anchoredPosition = position;
                });
        }
    }
}
