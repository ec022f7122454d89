/*
 * Abstracts player input: the current and last non-zero movement direction, a timed reversal of
 * direction, attack-button callbacks, and switching input on or off.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Core.Input.Interfaces
{
    public interface IInput
    {
        Vector2 Direction { get; }
        Vector2 LastDirection { get; }
        bool HasDirection { get; }
        bool InvertedControl { get; }
        void InvertDirection(float duration);
        void RegisterOnAttackButton(Action<InputAction.CallbackContext> action);
        void RemoveOnAttackButton(Action<InputAction.CallbackContext> action);
        void EnableInput();
        void DisableInput();
    }
}
