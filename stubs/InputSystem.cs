// Stand-in for Unity's Input System package (UnityEngine.InputSystem): no device is read. The
// actions are set once a frame from a line of text (InputScript), and no gamepad is present. Not
// the package.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        public InputActionAsset actions = new InputActionAsset();
    }

    /// <summary>
    /// The game's action map. Its file is not here, so every name asked for is an action; all
    /// assets share the same actions by name.
    /// </summary>
    public class InputActionAsset
    {
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            return InputScript.Action(actionNameOrId);
        }
    }

    public class InputAction
    {
        internal bool held;
        internal bool heldBefore;
        internal Vector2 value;

        internal InputAction(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }

        /// <summary>
        /// The value this frame: a Vector2, or a float (the first component).
        /// </summary>
        public T ReadValue<T>() where T : struct
        {
            if (typeof(T) == typeof(Vector2))
            {
                return (T)(object)value;
            }
            if (typeof(T) == typeof(float))
            {
                return (T)(object)value.x;
            }
            throw new InvalidOperationException("Cannot read value of type " + typeof(T).Name + " from action '" + name + "'");
        }

        public bool IsPressed()
        {
            return held;
        }

        public bool WasPressedThisFrame()
        {
            return held && !heldBefore;
        }
    }

    public class Gamepad
    {
        // No gamepad is connected: the game sees keyboard controls.
        public static IReadOnlyList<Gamepad> all
        {
            get { return Array.Empty<Gamepad>(); }
        }
    }

    /// <summary>
    /// Stand-in only: the input source. The frame calls Feed once per frame, before Update, with
    /// one line of tokens separated by spaces:
    ///   Jump          the action is held this frame (value 1);
    ///   Move=0,1      the action has this vector value, held if it is not zero;
    ///   Shoot=1       the action has this float value, held if it is not zero.
    /// An action not named on the line is not held and reads zero. An action is pressed on the
    /// first frame it is held. An empty line is an idle frame.
    /// </summary>
    public static class InputScript
    {
        static readonly Dictionary<string, InputAction> actions = new Dictionary<string, InputAction>(StringComparer.OrdinalIgnoreCase);

        internal static InputAction Action(string name)
        {
            InputAction action;
            if (!actions.TryGetValue(name, out action))
            {
                action = new InputAction(name);
                actions.Add(name, action);
            }
            return action;
        }

        /// <summary>
        /// Sets every action for this frame from one line.
        /// </summary>
        public static void Feed(string line)
        {
            foreach (InputAction action in actions.Values)
            {
                action.heldBefore = action.held;
                action.held = false;
                action.value = new Vector2(0, 0);
            }

            if (line == null)
            {
                return;
            }

            foreach (string token in line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = token.IndexOf('=');
                string name = eq < 0 ? token : token.Substring(0, eq);
                Vector2 value = eq < 0 ? new Vector2(1, 0) : ParseValue(token.Substring(eq + 1), token);

                // An action named here for the first time was not held before.
                InputAction action = Action(name);
                action.value = value;
                action.held = value.x != 0 || value.y != 0;
            }
        }

        /// <summary>
        /// Expands a script into one line a frame: "x60 Move=0,1" becomes 60 lines "Move=0,1".
        /// Other lines are passed on as they are.
        /// </summary>
        public static IEnumerable<string> Expand(IEnumerable<string> lines)
        {
            foreach (string line in lines)
            {
                string trimmed = line.Trim();
                int count;
                if (trimmed.Length > 1 && trimmed[0] == 'x')
                {
                    int space = trimmed.IndexOf(' ');
                    string number = space < 0 ? trimmed.Substring(1) : trimmed.Substring(1, space - 1);
                    if (int.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out count))
                    {
                        string rest = space < 0 ? "" : trimmed.Substring(space + 1);
                        for (int i = 0; i < count; i++)
                        {
                            yield return rest;
                        }
                        continue;
                    }
                }
                yield return line;
            }
        }

        static Vector2 ParseValue(string text, string token)
        {
            string[] parts = text.Split(',');
            float x, y = 0;
            if (parts.Length > 2
                || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                || (parts.Length == 2 && !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)))
            {
                throw new FormatException("Bad input token '" + token + "': expected Name, Name=x or Name=x,y");
            }
            return new Vector2(x, y);
        }
    }
}
