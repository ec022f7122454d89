using UnityEngine;

namespace Tweens
{
    /// <summary>
    /// Moves objects around a circle centered on this transform. Start chooses a random start angle
    /// and places the objects. Each Update places them for the current angle, then advances it by
    /// pathVelocity degrees. Every object in objectsToMove gets the same position, so they overlap
    /// unless their own motion separates them.
    /// </summary>
    public class CirclePath : MonoBehaviour
    {
        [SerializeField] private float pathRadius = 1;
        [SerializeField] private float pathVelocity = 1;

        [SerializeField] private Transform[] objectsToMove;

        private float _startAngle;

        private float _angleInRadians;
        private float _stepAngle;

        private void Start()
        {
            // The random start gives copies of this path different starting points.
            _startAngle = Random.Range(0f, 360f);
            _angleInRadians = _startAngle * Mathf.Deg2Rad;

            MoveObjects();
        }

        private void Update()
        {
            // The step is per frame, not scaled by Time.deltaTime, so degrees per second rise with
            // frame rate.
            _stepAngle = pathVelocity * Mathf.Deg2Rad;

            MoveObjects();

            // Advanced after placing, so each frame shows the angle computed in the frame before.
            _angleInRadians += _stepAngle;
        }

        private void MoveObjects()
        {
            foreach (Transform t in objectsToMove)
            {
                t.position = GetPosition();
            }
        }

        private Vector3 GetPosition()
        {
            Vector3 offset = Vector3.zero;
            // Example: radius 2 at 90° gives an offset of (0, 2).
            offset.x = pathRadius * Mathf.Cos(_angleInRadians);
            offset.y = pathRadius * Mathf.Sin(_angleInRadians);

            return transform.position + offset;
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.red;

            // Starts at angle 0 on the right of the center; the loop then draws 72 segments of 5°
            // each.
            Vector3 lastPosition = transform.position + Vector3.right * pathRadius;

            for (float angle = 5; angle <= 360; angle += 5)
            {
                float angleInRadians = angle * Mathf.Deg2Rad;

                float x = pathRadius * Mathf.Cos(angleInRadians);
                float y = pathRadius * Mathf.Sin(angleInRadians);

                Vector3 position = transform.position + new Vector3(x, y, 0);

                Gizmos.DrawLine(lastPosition, position);

                lastPosition = position;
            }
        }
    }
}
