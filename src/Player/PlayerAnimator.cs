using UnityEngine;

namespace Player
{
    /// <summary>
    /// Feeds the player's animator every frame. The last input direction is mapped to a "direction"
    /// float, and "running" is set from whether a direction is currently held.
    /// </summary>
    public class PlayerAnimator : MonoBehaviour
    {
        private static readonly int Running = Animator.StringToHash("running");

        private static readonly int Direction = Animator.StringToHash("direction");

        private Animator _anim;
        private PlayerController _controller;

        // Start is called before the first frame update
        private void Start()
        {
            _controller = GetComponent<PlayerController>();
            _anim = GetComponent<Animator>();
        }

        // Update is called once per frame
        private void Update()
        {
            // Blend values: up 1, down 0, left 0.4, right 0.8. Any other LastDirection, such as a
            // diagonal or zero, keeps the default 0, the same as down.
            var playerDirection = 0f;
            var lastDirection = _controller.Input.LastDirection;

            if (lastDirection == Vector2.up)
            {
                playerDirection = 1f;
            }

            if (lastDirection == Vector2.down)
            {
                playerDirection = 0f;
            }

            if (lastDirection == Vector2.left)
            {
                playerDirection = 0.4f;
            }

            if (lastDirection == Vector2.right)
            {
                playerDirection = 0.8f;
            }


            // Running follows current input, while direction follows the last input, so an idle
            // player keeps facing the way it last moved.
            _anim.SetBool(Running, _controller.Input.HasDirection);
            _anim.SetFloat(Direction, playerDirection);
        }
    }
}
