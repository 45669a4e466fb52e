// Stand-in for DOTween (DG.Tweening): plain code, only DOPath with OnWaypointChange. As frames pass
// (scaled time) the transform moves from where it is along the waypoints at an even speed, reaching
// the last one when the duration is over, and the callback gets each waypoint's index as it is reached.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { Linear }
    public delegate void TweenCallback<in T>(T value);

    public class Tween
    {
        internal Transform target;
        internal Vector3[] points;
        internal float duration, elapsed, length;
        internal int reached;
        TweenCallback<int> onWaypoint;

        public Tween OnWaypointChange(TweenCallback<int> action) { onWaypoint = action; return this; }

        // Moves to where the tween is after dt more seconds; false once it is over.
        internal bool Advance(float dt)
        {
            if (target == null) return false;
            elapsed += dt;
            float left = duration <= 0 || elapsed >= duration ? length : length * elapsed / duration;
            var pos = points[0];
            int passed = 0;
            for (int i = 1; i < points.Length; i++)
            {
                var d = Vector3.Distance(points[i - 1], points[i]);
                if (left < d) { pos = Vector3.MoveTowards(points[i - 1], points[i], left); break; }
                left -= d;
                pos = points[i];
                passed = i;
            }
            target.position = pos;
            for (; reached < passed; reached++) onWaypoint?.Invoke(reached);
            return elapsed < duration;
        }
    }

    // Runs the tweens every frame, as DOTween's own object does.
    public class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner runner;
        internal readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            runner.tweens.Add(tween);
        }

        void Update() => tweens.RemoveAll(t => !t.Advance(Time.deltaTime));
    }

    public static class ShortcutExtensions
    {
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            var points = new Vector3[path.Length + 1];
            points[0] = target.position;
            path.CopyTo(points, 1);
            var tween = new Tween { target = target, points = points, duration = duration };
            for (int i = 1; i < points.Length; i++) tween.length += Vector3.Distance(points[i - 1], points[i]);
            DOTweenRunner.Add(tween);
            return tween;
        }
    }
}
