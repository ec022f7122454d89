/*
 * Turns movement input from a GameInput asset into a direction vector in which vertical input wins
 * over horizontal, and supports reversing that direction for a time. OnEnable subscribes
 * ReadMovementValue to performed move events and hooks the timer's finish event to restore normal
 * direction, and OnDisable undoes both. Update advances the timer each frame. InvertDirection
 * flips the scale and starts the timer; the new scale applies from the next move value that is
 * processed.
 */
using Core.Input.Interfaces;
using ScriptableObjects;
using UnityEngine;
using UnityEngine.InputSystem;
using Utils;

namespace Core.Input
{
    public class PlayerInput : MonoBehaviour, IInput
    {
        [SerializeField] private GameInput input;
        public Vector2 Direction { get; private set; }
        public Vector2 LastDirection { get; private set; }
        public bool HasDirection { get; private set; }
        public bool InvertedControl { get; private set; }
        private Timer _timer;
        private float _directionScale = 1f;

        private void Awake()
        {
            EnableInput();
        }

        private void Update()
        {
            _timer?.Update();
        }

        /// <summary>
        /// If no timer exists yet (before the first OnEnable), the inversion is set but no timer is
        /// started to undo it.
        /// </summary>
        public void InvertDirection(float duration)
        {
            _directionScale = -1f;
            InvertedControl = true;
            if (_timer == null)
                return;
            _timer.Duration = duration;
            _timer.Run();
        }

        public void RegisterOnAttackButton(System.Action<InputAction.CallbackContext> action)
        {
            input.RegisterAttackAction(action, ActionStates.Started);
        }
        public void RemoveOnAttackButton(System.Action<InputAction.CallbackContext> action)
        {
            input.RemoveAttackAction(action, ActionStates.Started);
        }
        public void EnableInput()
        {
            input.EnableExplorationInput();
        }

        public void DisableInput()
        {
            // Direction and HasDirection change only when a move event arrives, so they are reset
            // here by hand.
            Direction = Vector2.zero;
            HasDirection = false;
            input.DisableExplorationInput();
        }

        private void MakeDirectionToNormal()
        {
            _directionScale = 1f;
            InvertedControl = false;
        }
        private void ReadMovementValue(InputAction.CallbackContext ctx)
        {
            Direction = ProcessInputValue(ctx.ReadValue<Vector2>());
        }
        /// <summary>
        /// Any non-zero y drops x and rounds y away from zero to a whole number, e.g. (0.7, -0.3)
        /// becomes (0, -1), then (0, 1) when inverted. Purely horizontal input such as (0.5, 0)
        /// keeps its magnitude.
        /// </summary>
        private Vector2 ProcessInputValue(Vector2 movementInput)
        {
            if (Mathf.Abs(movementInput.y) > 0)
            {
                movementInput.x = 0;
                movementInput.y = movementInput.y > 0 ? Mathf.Ceil(movementInput.y) : Mathf.Floor(movementInput.y);
            }
            movementInput *= _directionScale;

            // LastDirection updates only for non-zero results, so it keeps the final direction
            // after input stops.
            HasDirection = movementInput != Vector2.zero;
            if (HasDirection)
                LastDirection = movementInput;

            return movementInput;
        }
        private void OnEnable()
        {
            input.RegisterMoveAction(ReadMovementValue, ActionStates.Performed);
            // The timer is created once and reused across enable cycles, while the listener is
            // added on each enable and removed on each disable so it is never attached twice.
            _timer ??= new Timer();
            _timer.OnTimerFinish.AddListener(MakeDirectionToNormal);
        }

        private void OnDisable()
        {
            input.RemoveMoveAction(ReadMovementValue, ActionStates.Performed);
            _timer.OnTimerFinish.RemoveListener(MakeDirectionToNormal);
        }
    }
}
