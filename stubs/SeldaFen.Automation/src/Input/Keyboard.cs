// Stand-in for the library's keyboard (user32 SendInput): types into the focused X window with
// xdotool, in the key syntax that the sandbox's Keyboard.Type documents (≪special≫ keys, the
// +(...) Shift, #(...) Alt and ^(...) Ctrl prefixes, and the ≪LClk≫-like mouse keys). Special keys
// may also stand in braces, as the script base's TypeCommand and RawText write them ({ENTER}, {{}).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SeldaFen.Automation.Win32.WindowsAPI;
using SeldaFen.Engine.ScriptBase.Components;

namespace SeldaFen.Automation.Input
{
    public class Keyboard : IKeyboard
    {
        private static readonly Dictionary<char, char> SpecialDelimiters = new Dictionary<char, char>
        {
            { '≪', '≫' },
            { '{', '}' }
        };

        private static readonly Dictionary<char, string> Modifiers = new Dictionary<char, string>
        {
            { '+', "shift" },
            { '#', "alt" },
            { '^', "ctrl" }
        };

        private static readonly Dictionary<string, string[]> SpecialKeys = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "BACKSPACE", new[] { "key", "BackSpace" } }, { "BKSP", new[] { "key", "BackSpace" } }, { "BS", new[] { "key", "BackSpace" } },
            { "BREAK", new[] { "key", "Break" } }, { "CAPSLOCK", new[] { "key", "Caps_Lock" } }, { "CLEAR", new[] { "key", "Clear" } },
            { "DELETE", new[] { "key", "Delete" } }, { "DEL", new[] { "key", "Delete" } }, { "DOWN", new[] { "key", "Down" } },
            { "UP", new[] { "key", "Up" } }, { "END", new[] { "key", "End" } }, { "HELP", new[] { "key", "Help" } },
            { "HOME", new[] { "key", "Home" } }, { "INSERT", new[] { "key", "Insert" } }, { "INS", new[] { "key", "Insert" } },
            { "LEFT", new[] { "key", "Left" } }, { "RIGHT", new[] { "key", "Right" } }, { "LESSTHAN", new[] { "key", "less" } },
            { "LESSTHAN1", new[] { "key", "less" } }, { "NUMLOCK", new[] { "key", "Num_Lock" } }, { "PGDN", new[] { "key", "Next" } },
            { "PGUP", new[] { "key", "Prior" } }, { "PRTSC", new[] { "key", "Print" } }, { "TAB", new[] { "key", "Tab" } },
            { "ALT", new[] { "key", "Alt_L" } }, { "ESC", new[] { "key", "Escape" } }, { "ENTER", new[] { "key", "Return" } },
            { "LCLK", new[] { "click", "1" } }, { "RCLK", new[] { "click", "3" } }, { "DCLK", new[] { "click", "--repeat", "2", "1" } },
            { "MUP", new[] { "mouseup", "1" } }, { "MDOWN", new[] { "mousedown", "1" } }
        };

        public void Type(object component, int cpm = 300, bool hideInLogging = true)
        {
            Type(component.ToString(), cpm, hideInLogging);
        }

        /// <summary>
        /// Types <paramref name="text"/> at <paramref name="cpm"/> characters per minute.
        /// </summary>
        public void Type(string text, int cpm = 300, bool hideInLogging = true)
        {
            Send(text, cpm > 0 ? 60000 / cpm : 0);
        }

        public void KeyDown(params KeyCode[] keys)
        {
            XTools.Run("xdotool", new object[] { "keydown" }.Concat(keys.Select(KeySym)).ToArray());
        }

        public void KeyUp(params KeyCode[] keys)
        {
            XTools.Run("xdotool", new object[] { "keyup" }.Concat(keys.Select(KeySym)).ToArray());
        }

        private static void Send(string text, int delay)
        {
            var literal = new StringBuilder();
            for (var i = 0; i < text.Length; i++)
            {
                var end = SpecialDelimiters.TryGetValue(text[i], out var specialEnd) && i + 2 < text.Length ? text.IndexOf(specialEnd, i + 2) : -1;
                var close = Modifiers.ContainsKey(text[i]) && i + 1 < text.Length && text[i + 1] == '(' ? text.IndexOf(')', i + 2) : -1;

                if (end < 0 && close < 0)
                {
                    literal.Append(text[i]);
                    continue;
                }

                TypeLiteral(literal, delay);
                if (end >= 0)
                {
                    PressSpecial(text.Substring(i + 1, end - i - 1), delay);
                    i = end;
                }
                else
                {
                    XTools.Run("xdotool", "keydown", Modifiers[text[i]]);
                    try
                    {
                        Send(text.Substring(i + 2, close - i - 2), delay);
                    }
                    finally
                    {
                        XTools.Run("xdotool", "keyup", Modifiers[text[i]]);
                    }
                    i = close;
                }
            }

            TypeLiteral(literal, delay);
        }

        private static void TypeLiteral(StringBuilder literal, int delay)
        {
            if (literal.Length > 0)
            {
                XTools.Run("xdotool", "type", "--delay", delay, "--", literal.ToString());
                literal.Clear();
            }
        }

        /// <summary>
        /// A named key, a function or numeric pad key (≪F5≫, ≪NP3≫), a mouse key, or one character pressed as a key (≪a≫, ≪A≫, {{}).
        /// </summary>
        private static void PressSpecial(string name, int delay)
        {
            if (SpecialKeys.TryGetValue(name, out var action))
            {
                XTools.Run("xdotool", action.Cast<object>().ToArray());
            }
            else if (name.Length == 1 && char.IsLetterOrDigit(name[0]))
            {
                XTools.Run("xdotool", "key", "--delay", delay, name);
            }
            else if (name.Length == 1)
            {
                XTools.Run("xdotool", "type", "--delay", delay, "--", name);
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(name, "^(F([1-9]|1[0-2])|NP[0-9])$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                var key = name.ToUpper().StartsWith("NP") ? "KP_" + name.Substring(2) : name.ToUpper();
                XTools.Run("xdotool", "key", "--delay", delay, key);
            }
            else
            {
                throw new ArgumentException($"Unknown special key ≪{name}≫");
            }
        }

        private static string KeySym(KeyCode key)
        {
            if (key >= KeyCode.D0 && key <= KeyCode.D9)
                return ((char)key).ToString();
            if (key >= KeyCode.A && key <= KeyCode.Z)
                return ((char)(key + 32)).ToString();
            if (key >= KeyCode.NumPad0 && key <= KeyCode.NumPad9)
                return "KP_" + (key - KeyCode.NumPad0);
            if (key >= KeyCode.F1 && key <= KeyCode.F12)
                return key.ToString();

            switch (key)
            {
                case KeyCode.Backspace: return "BackSpace";
                case KeyCode.Enter: return "Return";
                case KeyCode.Shift: return "Shift_L";
                case KeyCode.Control: return "Control_L";
                case KeyCode.Alt: return "Alt_L";
                case KeyCode.CapsLock: return "Caps_Lock";
                case KeyCode.Space: return "space";
                case KeyCode.PageUp: return "Prior";
                case KeyCode.PageDown: return "Next";
                case KeyCode.PrintScreen: return "Print";
                case KeyCode.NumLock: return "Num_Lock";
                default: return key.ToString();
            }
        }
    }
}
