// Stand-in for the engine's input system (UnityEngine.InputSystem), not the input system itself:
// the host sets and performs actions through the Keyboard stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// An action with its binding paths; it reads a value and performs only while enabled.
    /// </summary>
    public class InputAction
    {
        internal object value;

        public InputAction(params string[] bindingPaths)
        {
            bindings = bindingPaths;
        }

        public event Action<CallbackContext> performed;

        public bool enabled { get; private set; }
        public IReadOnlyList<string> bindings { get; }

        public void Enable() => enabled = true;

        public void Disable()
        {
            enabled = false;
            value = null;
        }

        public T ReadValue<T>() where T : struct => value is T read ? read : default;

        /// <summary>
        /// The control named at the end of the binding's path, e.g. "&lt;Keyboard&gt;/e" shows "E".
        /// </summary>
        public string GetBindingDisplayString(int bindingIndex)
        {
            string path = bindings[bindingIndex];
            return path.Substring(path.LastIndexOf('/') + 1).ToUpperInvariant();
        }

        internal void Perform() => performed?.Invoke(new CallbackContext());

        public struct CallbackContext
        {
        }
    }

    /// <summary>
    /// A reference to an action, as a scene holds it.
    /// </summary>
    public class InputActionReference
    {
        public InputAction action { get; private set; }

        public static InputActionReference Create(InputAction action) => new InputActionReference { action = action };
    }

    /// <summary>
    /// Stands in for the keyboard device: the host sets the value an action reads and performs it;
    /// a disabled action does neither.
    /// </summary>
    public static class Keyboard
    {
        public static void Hold(InputAction action, object value)
        {
            if (action.enabled)
            {
                action.value = value;
            }
        }

        public static void Press(InputAction action)
        {
            if (action.enabled)
            {
                action.Perform();
            }
        }
    }
}
