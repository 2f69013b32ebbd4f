using System;
using ScriptRunner.Logging.Interfaces;
using SeldaFen.Engine.ScriptBase;
using SeldaFen.Engine.ScriptBase.Components;
using KeyboardInputWrapper = SeldaFen.Automation.Input.Keyboard;

namespace ScriptRunner.Runner.ScriptComponents
{
    /// <summary>
    /// Keyboard component that logs calls and forwards them to the automation input library.
    /// </summary>
    public class Keyboard : IKeyboard
    {
        private readonly IKeyboard _keyboardWrapper;
        private readonly ILogger _logger;

        public Keyboard(ILogger logger)
        {
            if (logger == null)
                throw new ArgumentNullException(nameof(logger));

            _logger = logger;
            _keyboardWrapper = new KeyboardInputWrapper();
        }

        public void Type(string text, int cpm, bool hideInLogging)
        {
            // Masks the text in the log when hideInLogging is set; the real text is still typed.
            var message = hideInLogging ? "*********" : text;
            _logger.Log($"Keyboard.Type(text={message}, cpm={cpm}, hideInLogging={hideInLogging})");
            _keyboardWrapper.Type(text, cpm, true);
        }

        /// <summary>
        /// A null component throws on ToString.
        /// </summary>
        public void Type(object component, int cpm, bool hideInLogging)
        {
            Type(component.ToString(), cpm, hideInLogging);
        }

        public void KeyDown(params KeyCode[] keys)
        {
            // Only the number of keys is logged, not which keys.
            _logger.Log($"Keyboard.KeysDown(keys.Length={keys.Length})");
            _keyboardWrapper.KeyDown(keys);
        }

        public void KeyUp(params KeyCode[] keys)
        {
            _logger.Log($"Keyboard.KeysUp(keys.Length={keys.Length})");
            _keyboardWrapper.KeyUp(keys);
        }
    }
}
