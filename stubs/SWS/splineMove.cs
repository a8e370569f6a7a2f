// Stand-in for SWS (the waypoint mover): a small working replacement written from its callers.
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    /// <summary>A path: its waypoints are its children, in order.</summary>
    public class PathManager : MonoBehaviour
    {
        public Vector3[] GetPathPoints() => Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).position).ToArray();
    }

    /// <summary>Moves its transform from startPoint through the path's points at constant speed, facing along the path.</summary>
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;
        public int startPoint;
        /// <summary>The last point reached.</summary>
        public int currentPoint;
        public Tween tween;
        [NonSerialized] Vector3[] points;
        [NonSerialized] float[] reached;

        float Length => reached[reached.Length - 1];

        public void StartMove()
        {
            Stop();
            points = pathContainer.GetPathPoints().Skip(startPoint).ToArray();
            reached = new float[points.Length];
            for (int i = 1; i < points.Length; i++) reached[i] = reached[i - 1] + (points[i] - points[i - 1]).magnitude;
            tween = new Tween(this, Length / speed, Move);
            Move(0);
        }

        void Move(float progress)
        {
            float distance = Math.Min(progress, 1) * Length;
            int i = 0;
            while (i < points.Length - 1 && reached[i + 1] <= distance) i++;
            currentPoint = startPoint + i;
            if (i == points.Length - 1) { transform.position = points[i]; return; }
            Vector3 segment = points[i + 1] - points[i];
            transform.position = points[i] + segment * ((distance - reached[i]) / segment.magnitude);
            transform.rotation = Quaternion.LookRotation(segment);
        }

        /// <summary>Pauses for the given seconds; 0 waits for Resume.</summary>
        public void Pause(float seconds = 0)
        {
            tween?.Pause();
            if (seconds > 0) StartCoroutine(ResumeAfter(seconds));
        }

        IEnumerator ResumeAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Resume();
        }

        public void Resume() => tween?.Play();

        public void Stop()
        {
            tween?.Kill();
            tween = null;
        }

        /// <summary>Keeps the place on the path.</summary>
        public void ChangeSpeed(float value)
        {
            speed = value;
            if (tween == null) return;
            float share = tween.elapsed / tween.duration;
            tween.duration = Length / speed;
            tween.elapsed = share * tween.duration;
        }
    }
}
