using UnityEngine;

namespace Tweens
{
    /// <summary>
    /// Cubic Bézier curve defined by four child transforms, read when positions are requested, so
    /// moving them reshapes the curve. GetNextPosition evaluates the curve for a parameter between
    /// 0 and 1. OnDrawGizmos draws it in the editor as straight segments.
    /// </summary>
    public class BezierPath : MonoBehaviour
    {
        /// <summary>
        /// Index 3 is the curve's end point, the value at t = 1; controlPoints must hold at least
        /// four entries.
        /// </summary>
        public Vector2 LastPoint => controlPoints[3].position;

        [SerializeField] private Transform[] controlPoints;
        [SerializeField] private Color debugColor = Color.magenta;

        private Vector2 _gizmosPosition;

        private void OnDrawGizmos()
        {
            Gizmos.color = debugColor;

            Vector2 lastPosition = controlPoints[0].position;
            // Steps of 0.05 give about 20 segments.
            for (float t = 0; t <= 1; t += 0.05f)
            {
                _gizmosPosition = GetNextPosition(t);
                Gizmos.DrawLine(lastPosition, _gizmosPosition);

                lastPosition = _gizmosPosition;
            }
        }

        public Vector2 GetNextPosition(float tParam)
        {
            // Bernstein form. Example: t = 0.5 weights the points 0.125, 0.375, 0.375 and 0.125.
            return Mathf.Pow(1 - tParam, 3) * controlPoints[0].position +
                   3 * Mathf.Pow(1 - tParam, 2) * tParam * controlPoints[1].position +
                   3 * (1 - tParam) * Mathf.Pow(tParam, 2) * controlPoints[2].position +
                   Mathf.Pow(tParam, 3) * controlPoints[3].position;
        }
    }
}
