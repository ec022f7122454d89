// Stand-in for Unity's Input System: actions that the game's scripts subscribe to. The device's
// part is the host's: it sets an action's value by the action's name.
using System;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public InputAction(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public static void SetValue(string actionName, object value)
        {
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable()
        {
        }

        public void Disable()
        {
        }

        public struct CallbackContext
        {
            public T ReadValue<T>() where T : struct => default;
        }
    }
}
