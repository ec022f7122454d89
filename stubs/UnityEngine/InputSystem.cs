// Stand-in for Unity's Input System: actions that the game's scripts subscribe to. The device's
// part is the host's: it sets an action's value by the action's name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private static readonly List<InputAction> Actions = new List<InputAction>();
        private bool _enabled;

        public InputAction(string name)
        {
            this.name = name;
            Actions.Add(this);
        }

        public string name { get; }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        /// <summary>
        /// Each enabled action of that name raises started, then performed, with the value; zero
        /// included.
        /// </summary>
        public static void SetValue(string actionName, object value)
        {
            foreach (var action in Actions.Where(a => a._enabled && a.name == actionName).ToArray())
            {
                action.started?.Invoke(new CallbackContext(value));
                action.performed?.Invoke(new CallbackContext(value));
            }
        }

        public void Enable() => _enabled = true;
        public void Disable() => _enabled = false;

        public struct CallbackContext
        {
            private readonly object _value;

            internal CallbackContext(object value)
            {
                _value = value;
            }

            public T ReadValue<T>() where T : struct => (T)_value;
        }
    }
}
