// Replaces DOTween: the Transform shortcuts DOScale, DORotate and DOPath.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode
    {
        /// <summary>Turns through the whole difference between the Euler angles, never the short way.</summary>
        FastBeyond360,
    }

    public enum PathType
    {
        CatmullRom,
    }

    public enum PathMode
    {
        Full3D,
    }

    public static class ShortcutExtensions
    {
        /// <summary>Tweens localScale.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.localScale,
                t => target.localScale = Tweener.Lerp(start, endValue, t));
        }

        /// <summary>Interpolates the Euler angles linearly from the current ones to endValue.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.eulerAngles,
                t => target.rotation = Quaternion.Euler(Tweener.Lerp(start, endValue, t)));
        }

        /// <summary>
        /// Moves position along a Catmull-Rom curve from where the target is when the tween starts
        /// through every waypoint, ending exactly on the last. Time is shared by segment length,
        /// measured with resolution samples per segment.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            int samples = Math.Max(resolution, 1);
            List<Vector3> points = new List<Vector3>();
            List<float> lengths = new List<float>();
            float total = 0f;
            return new Tweener(target, duration, () =>
            {
                points.Clear();
                lengths.Clear();
                points.Add(target.position);
                foreach (Vector3 p in path)
                {
                    if ((p - points[points.Count - 1]).magnitude > 0f)
                    {
                        points.Add(p);
                    }
                }
                total = 0f;
                for (int i = 0; i < points.Count - 1; i++)
                {
                    lengths.Add(SegmentLength(points, i, samples));
                    total += lengths[i];
                }
            }, t =>
            {
                if (t >= 1f)
                {
                    target.position = points[points.Count - 1];
                    return;
                }
                if (total <= 0f)
                {
                    return;
                }
                float distance = t * total;
                int segment = 0;
                while (segment < lengths.Count - 1 && distance > lengths[segment])
                {
                    distance -= lengths[segment];
                    segment++;
                }
                float u = lengths[segment] > 0f ? Math.Min(distance / lengths[segment], 1f) : 1f;
                target.position = CatmullRom(points, segment, u);
            });
        }

        private static float SegmentLength(List<Vector3> points, int segment, int samples)
        {
            float length = 0f;
            Vector3 previous = points[segment];
            for (int k = 1; k <= samples; k++)
            {
                Vector3 current = CatmullRom(points, segment, (float)k / samples);
                length += (current - previous).magnitude;
                previous = current;
            }
            return length;
        }

        /// <summary>Point at u (0..1) on the segment from points[segment] to points[segment + 1].</summary>
        private static Vector3 CatmullRom(List<Vector3> points, int segment, float u)
        {
            Vector3 p0 = points[Math.Max(segment - 1, 0)];
            Vector3 p1 = points[segment];
            Vector3 p2 = points[segment + 1];
            Vector3 p3 = points[Math.Min(segment + 2, points.Count - 1)];
            float u2 = u * u;
            float u3 = u2 * u;
            return (p1 * 2f
                + (p2 - p0) * u
                + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * u2
                + (p1 * 3f - p0 - p2 * 3f + p3) * u3) * 0.5f;
        }
    }
}
