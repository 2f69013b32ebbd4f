using System;
using SeldaFen.Engine.ScriptBase.Components;

namespace ApplicationXRay.Actions.Win32
{
    /// <summary>
    /// Types the user's text into a window's control, after giving it the focus.
    /// </summary>
    public class TypeToControl : IAction
    {
        private readonly IKeyboard _keyboard;

        public TypeToControl(IKeyboard keyboard)
        {
            _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
        }

        public bool NeedsText => true;

        public bool ValidateContext(ActionContext context)
        {
            return context?.Control != null;
        }

        public string AsCode(ActionContext context)
        {
            return $"{ScriptCode.Control(context)}.Type({ScriptCode.Literal(context.Text)});";
        }

        public string Execute(ActionContext context)
        {
            context.Control.Focus();
            _keyboard.Type(context.Text, 300, false);
            return null;
        }

        public override string ToString()
        {
            return "Type text";
        }
    }
}
