using UnityEngine;

namespace Player
{
    /// <summary>
    /// Each physics step sets the rigidbody velocity to the input direction times the controller's
    /// MoveVelocity. A zero direction stops the player at once, with no sliding.
    /// </summary>
    public class PlayerMovement : MonoBehaviour
    {
        private PlayerController _controller;
        private Rigidbody2D _rigidbody;

        private void Awake()
        {
            _controller = GetComponent<PlayerController>();
            _rigidbody = GetComponent<Rigidbody2D>();
        }

        private void FixedUpdate()
        {
            _rigidbody.velocity = _controller.Input.Direction * _controller.MoveVelocity;
        }
    }
}
