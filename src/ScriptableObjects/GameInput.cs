using System;
using Core.Input;
using UnityEngine;
using UnityEngine.InputSystem;

namespace ScriptableObjects
{
    /// <summary>
    /// Asset that wraps a PlayerInputActions instance and lets other objects add or remove handlers
    /// on its Move and Attack actions by phase. OnEnable creates and enables a fresh instance
    /// whenever the asset is enabled. Handlers added to an earlier instance are not moved over to
    /// the new one. All register and remove calls go through two private switches that map an
    /// ActionStates value to the started, performed or canceled event.
    /// </summary>
    [CreateAssetMenu(fileName = "GameInput", menuName = "ScriptableObjects/GameInput")]
    public class GameInput : ScriptableObject
    {
        private PlayerInputActions _inputActions;

        private void OnEnable()
        {
            _inputActions = new PlayerInputActions();
            // Enabling everything makes callbacks fire without any separate Enable call.
            // DisableExplorationInput can later turn off just the Exploration map.
            _inputActions.Enable();
        }

        public void RegisterMoveAction(Action<InputAction.CallbackContext> action, ActionStates actionState)
        {
            RegisterAction(_inputActions.Exploration.Move, action, actionState);
        }

        /// <summary>
        /// A handler is only removed when the same delegate and the same ActionStates are passed as
        /// when it was registered.
        /// </summary>
        public void RemoveMoveAction(Action<InputAction.CallbackContext> action, ActionStates actionState)
        {
            RemoveAction(_inputActions.Exploration.Move, action, actionState);
        }

        public void RegisterAttackAction(Action<InputAction.CallbackContext> action, ActionStates actionState)
        {
            RegisterAction(_inputActions.Exploration.Attack, action, actionState);
        }

        public void RemoveAttackAction(Action<InputAction.CallbackContext> action, ActionStates actionState)
        {
            RemoveAction(_inputActions.Exploration.Attack, action, actionState);
        }

        public void EnableExplorationInput()
        {
            _inputActions.Exploration.Enable();
        }

        public void DisableExplorationInput()
        {
            // While disabled, no Move or Attack callbacks run, whichever phase they were
            // registered for.
            _inputActions.Exploration.Disable();
        }

        public void EnableExploration()
        {
            EnableExplorationInput();
        }

        private void RegisterAction(InputAction inputAction, Action<InputAction.CallbackContext> action,
            ActionStates actionState)
        {
            // ActionStates values outside these three cases are ignored without an error.
            switch (actionState)
            {
                case ActionStates.Started:
                    inputAction.started += action;
                    break;
                case ActionStates.Performed:
                    inputAction.performed += action;
                    break;
                case ActionStates.Canceled:
                    inputAction.canceled += action;
                    break;
            }
        }

        private void RemoveAction(InputAction inputAction, Action<InputAction.CallbackContext> action,
            ActionStates actionState)
        {
            switch (actionState)
            {
                case ActionStates.Started:
                    inputAction.started -= action;
                    break;
                case ActionStates.Performed:
                    inputAction.performed -= action;
                    break;
                case ActionStates.Canceled:
                    inputAction.canceled -= action;
                    break;
            }
        }
    }
}
