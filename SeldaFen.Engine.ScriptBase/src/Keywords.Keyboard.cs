/*
 * Gives ScriptBase keyboard keywords that pass each call unchanged to its Keyboard field.
 */
namespace SeldaFen.Engine.ScriptBase
{
    using SeldaFen.Engine.ScriptBase.Components;

    public abstract partial class ScriptBase
    {
        public void Type(object component, int cpm = 300, bool hideInLogging = true)
        {
            this.Keyboard.Type(component, cpm, hideInLogging);
        }

        public void Type(string text, int cpm = 300, bool hideInLogging = true)
        {
            this.Keyboard.Type(text, cpm, hideInLogging);
        }

        /// <summary>
        /// Wraps the text in braces, so "ENTER" is sent as "{ENTER}", always at 300 characters per
        /// minute and hidden in logging.
        /// </summary>
        public void TypeCommand(string commandText)
        {
            this.Keyboard.Type("{" + commandText + "}",300,true);
        }

        public void KeyDown(params KeyCode[] keys)
        {
            this.Keyboard.KeyDown(keys);
        }

        public void KeyUp(params KeyCode[] keys)
        {
            this.Keyboard.KeyUp(keys);
        }
    }
}
