/*
 * Melee attack that shows a box collider in front of the player for a short time. Start adds
 * Attack to the input's attack handlers. Each press moves the collider along LastDirection, sizes
 * it for horizontal or vertical facing and starts a Timer. Update ticks the timer, and its finish
 * event, which is listened to only while this component is enabled, hides the collider again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using Utils;

namespace Player
{
    public class PlayerMeleeAttack : MonoBehaviour
    {
        [Header("Attack Variables")]
        [SerializeField] private BoxCollider2D attackCollider;

        [SerializeField] private Vector2 horizontalSize;
        [SerializeField] private Vector2 verticalSize;

        [SerializeField] private float activeAttackDistance = 1f;
        [SerializeField] private float impactDuration = .5f;
        /// <summary>
        /// Ticked only by this component's Update, so the attack window counts down only while this
        /// object updates.
        /// </summary>
        private readonly Timer _attackDurationTimer = new Timer();
        private Animator anim;
        private PlayerController _controller;

        private void Awake()
        {
            _controller = GetComponent<PlayerController>();
            anim = gameObject.GetComponent<Animator>();
        }

        private void Start()
        {
            _controller.Input.RegisterOnAttackButton(Attack);
            // Hidden at start so it only hits things during an attack window.
            attackCollider.gameObject.SetActive(false);
        }

        private void Update()
        {
            _attackDurationTimer?.Update();
        }

        /// <summary>
        /// The shared GameInput outlives this player, so the handler added in Start must go with it.
        /// </summary>
        private void OnDestroy()
        {
            _controller.Input.RemoveOnAttackButton(Attack);
        }

        private void Attack(InputAction.CallbackContext ctx)
        {
            if (_attackDurationTimer == null)
                return;
            print("attack");
            anim.SetBool("attack", true);
            var position = (Vector2)transform.position;
            var lastDirection = _controller.Input.LastDirection;
            // Example: position (2, 3), LastDirection left and distance 1 give (1, 3).
            var attackPosition = position + lastDirection * activeAttackDistance;

            attackCollider.gameObject.SetActive(true);
            attackCollider.transform.position = attackPosition;
            SetColliderDimensions(lastDirection);

            // Timer ignores a new Duration while it is running, but Run still resets the elapsed
            // time. A press during an active attack therefore restarts the same window.
            _attackDurationTimer.Duration = impactDuration;
            _attackDurationTimer.Run();
        }

        private void SetColliderDimensions(Vector2 lastDirection)
        {
            // Ties choose verticalSize, including a zero LastDirection. Example: (0.7, 0.7) is not
            // strictly horizontal.
            attackCollider.size = Mathf.Abs(lastDirection.x) > Mathf.Abs(lastDirection.y)
                ? horizontalSize
                : verticalSize;
        }

        private void FinishAttack()
        {
            attackCollider.gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            // Adding in OnEnable and removing in OnDisable keeps listeners from piling up when the
            // component is toggled.
            _attackDurationTimer.OnTimerFinish.AddListener(FinishAttack);
        }

        private void OnDisable()
        {
            _attackDurationTimer.OnTimerFinish.RemoveListener(FinishAttack);
        }

        /// <summary>
        /// Draws a cross whose arms reach activeAttackDistance, marking where the collider can be
        /// centered.
        /// </summary>
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Vector3 position = transform.position;
            Vector3 topPosition = Vector3.up * activeAttackDistance;
            Vector3 rightPosition = Vector3.right * activeAttackDistance;
            Gizmos.DrawLine(position - rightPosition, position + rightPosition);
            Gizmos.DrawLine(position - topPosition, position + topPosition);
        }

        /// <summary>
        /// Clears the "attack" flag that Attack sets on the animator.
        /// </summary>
        private void cancelAnimation()
        {
            anim.SetBool("attack", false);
        }
    }
}
