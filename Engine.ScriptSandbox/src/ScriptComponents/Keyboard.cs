using SeldaFen.Engine.ScriptBase;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using System;

namespace Engine.ScriptSandbox.ScriptComponents
{
    /// <summary>
    /// Keyboard class for use inside the sandbox
    /// </summary>
    public class Keyboard : IKeyboard
    {
        private readonly IKeyboard _keyboardWrapper;
        private readonly ILogger _logger;

        /// <summary>
        /// Constructor
        /// </summary>
        public Keyboard(ILogger logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }
            _logger = logger;
            _keyboardWrapper = new SeldaFen.Automation.Input.Keyboard();
        }

        /// <summary>
        /// <para>Keyboard.Type OPTION_Text OPTION_CmpPerMinute</para>
        /// 
        /// Emulates keyboard input. Two parameters are needed, described below.
        /// Certain special keys can be emulated too with special notations. These special keys can be used in combination with the Ctrl, Alt and Shift keys.
        /// To set special keys, specifiy them between ≪ and ≫.For example, if you want to type lowercase "A" you would specify it as :≪a≫ and capital "A" as :≪A≫.
        /// You can also specify ≪LClk≫ (mouse left click), ≪RClk≫ (mouse right click), ≪DClk≫ (mouse double click), ≪MUp≫ (mouse button up), and ≪MDown≫ (mouse button down).
        /// These key commands, along with a few other special keys, are not case sensitive.For example, you can use ≪lClk≫ or ≪DCLK≫.
        /// The keys that are formatted slightly differently are ≪F1≫ - ≪F12≫ (function keys), ≪NP0≫ - ≪NP9≫ (numeric pad), ≪ALT≫ (alt key), ≪ESC≫ (escape key), and the ≪ENTER≫ (enter key).
        /// In addition, the following special keys are available:
        /// ≪BACKSPACE≫, ≪BKSP≫, ≪BS≫ backspace
        /// ≪BREAK≫ break
        /// ≪CAPSLOCK≫ caps lock
        /// ≪CLEAR≫ clear
        /// ≪DELETE≫, ≪DEL≫ delete key
        /// ≪DOWN≫ down arrow
        /// ≪END≫ end
        /// ≪HELP≫ help
        /// ≪HOME≫ home
        /// ≪INSERT≫, ≪INS≫ insert key
        /// ≪LEFT≫ left arrow
        /// ≪LESSTHAN≫, ≪LESSTHAN1≫ less than character
        /// ≪MDOWN≫ mouse button down
        /// ≪MUP≫ mouse button up
        /// ≪NUMLOCK≫ num lock
        /// ≪PGDN≫ page down
        /// ≪PGUP≫ page up
        /// ≪PRTSC≫ print screen key
        /// ≪RIGHT≫ right arrow
        /// ≪TAB≫ tab
        /// ≪DOWN≫ down arrow
        /// The Shift, Alt, and Ctrl keys require special handling, because they are not usually used to directly generate characters.
        /// Instead, you use them to modify another key press.
        /// To specify modified key presses, use a prefix character to indicate the modifier key (Shift, Alt, or Ctrl).
        /// Then follow the prefix character with a single key or special key specification in parentheses.The Shift, Alt, and Ctrl prefix characters are:
        /// + Shift
        /// # Alt
        /// ^ Ctrl
        /// <para>OPTION_Text: Optional. Enter the text to type</para>
        /// <para>OPTION_CmpPerMinute: Optional. Enter an integer value to define the typing speed in CmP (characters per minute. Example: To emulate human typing, type 160.</para>
        /// </summary>
        public void Type(string text, int cpm, bool hideInLogging)
        {
            var textOutput = hideInLogging ? "*********" : text;
            _logger.LogInformation($"Keyboard.Type(text={textOutput}, cpm={cpm}, hideInLogging={hideInLogging})");
            _keyboardWrapper.Type(text, cpm, true);
        }

        /// <summary>
        /// Will find the ToString of the component and use that value inside the Type method
        /// </summary>
        public void Type(object component, int cpm, bool hideInLogging)
        {
            Type(component.ToString(), cpm, hideInLogging);
        }

        /// <summary>
        /// <para>Keyboard.KeyDown OPTION_Keys</para>
        /// 
        /// Emulates keyboard input. Presses the given keys.
        /// 
        /// <para>OPTION_Keys: A set of Keys that will be accepted as input.</para>
        /// </summary>
        public void KeyDown(params KeyCode[] keys)
        {
            _logger.LogInformation($"Keyboard.KeysDown(keys.Length={keys.Length})");
            _keyboardWrapper.KeyDown(keys);
        }

        /// <summary>
        /// <para>Keyboard.KeyUp OPTION_KeyCode</para>
        /// 
        /// Emulates keyboard input. Releases the given keys.
        /// 
        /// <para>OPTION_KeyCode: enum KeyCode.
        /// Used for emulation of keyboard input.
        /// </para>
        /// </summary>
        public void KeyUp(params KeyCode[] keys)
        {
            _logger.LogInformation($"Keyboard.KeysUp(keys.Length={keys.Length})");
            _keyboardWrapper.KeyUp(keys);
        }
    }
}
