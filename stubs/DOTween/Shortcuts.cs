// Stand-in for DOTween's Transform shortcuts, written from the game's use: DOMove, DOMoveX and DOPath (from the
// current position through the given points, on straight lines or a Catmull-Rom curve, at an even speed along it).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType
    {
        Linear = 0,
        CatmullRom = 1,
    }

    /// <summary>How a path tween turns its target; these shortcuts move only, so it changes nothing here.</summary>
    public enum PathMode
    {
        Ignore = 0,
        Full3D = 1,
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, value => target.position = value, endValue, duration)
                .SetTarget(target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.x, x =>
            {
                Vector3 position = target.position;
                position.x = x;
                target.position = position;
            }, endValue, duration).SetTarget(target);
        }

        /// <summary>Moves the target from where it is when the tween starts through the points; resolution is the
        /// number of samples per curved segment used to measure its length.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return new PathTweener(target, path, duration, pathType, resolution).SetTarget(target);
        }
    }

    internal sealed class PathTweener : Tweener
    {
        private readonly Transform _target;
        private readonly Vector3[] _waypoints;
        private readonly PathType _pathType;
        private readonly int _resolution;
        private Vector3[] _points;
        // Samples along the path: the segment, the curve parameter in it, and the length travelled up to there.
        private readonly List<(int segment, float t, float length)> _samples = new List<(int, float, float)>();

        internal PathTweener(Transform target, Vector3[] waypoints, float duration, PathType pathType, int resolution)
            : base(duration)
        {
            _target = target;
            _waypoints = waypoints ?? new Vector3[0];
            _pathType = pathType;
            _resolution = Math.Max(1, resolution);
        }

        internal override void Startup()
        {
            var points = new List<Vector3> {_target.position};
            points.AddRange(_waypoints);
            _points = points.ToArray();
            int steps = _pathType == PathType.Linear ? 1 : _resolution;
            float length = 0f;
            Vector3 last = _points[0];
            _samples.Add((0, 0f, 0f));
            for (int segment = 0; segment < _points.Length - 1; segment++)
            {
                for (int step = 1; step <= steps; step++)
                {
                    float t = (float) step / steps;
                    Vector3 point = PointOn(segment, t);
                    length += Vector3.Distance(last, point);
                    last = point;
                    _samples.Add((segment, t, length));
                }
            }
        }

        internal override void ApplyAt(float position)
        {
            _target.position = PointAt(EasedFraction(position));
        }

        private Vector3 PointAt(float fraction)
        {
            float total = _samples[_samples.Count - 1].length;
            if (_points.Length < 2 || total <= 0f)
            {
                return _points[_points.Length - 1];
            }
            if (fraction >= 1f)
            {
                return _points[_points.Length - 1];
            }
            float distance = Math.Max(0f, fraction) * total;
            for (int i = 1; i < _samples.Count; i++)
            {
                (int segment, float t, float length) = _samples[i];
                if (length < distance)
                {
                    continue;
                }
                (int previousSegment, float previousT, float previousLength) = _samples[i - 1];
                float startT = previousSegment == segment ? previousT : 0f;
                float span = length - previousLength;
                float part = span > 0f ? (distance - previousLength) / span : 1f;
                return PointOn(segment, startT + (t - startT) * part);
            }
            return _points[_points.Length - 1];
        }

        private Vector3 PointOn(int segment, float t)
        {
            Vector3 p1 = _points[segment];
            Vector3 p2 = _points[segment + 1];
            if (_pathType == PathType.Linear)
            {
                return Vector3.LerpUnclamped(p1, p2, t);
            }
            // The ends are extended straight on, so the curve leaves and reaches them along the first and last legs.
            Vector3 p0 = segment > 0 ? _points[segment - 1] : p1 + (p1 - p2);
            Vector3 p3 = segment + 2 < _points.Length ? _points[segment + 2] : p2 + (p2 - p1);
            float t2 = t * t;
            float t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 +
                           (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
