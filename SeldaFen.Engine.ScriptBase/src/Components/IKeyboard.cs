namespace SeldaFen.Engine.ScriptBase.Components
{
    /// <summary>
    /// Get access to a keyboard
    /// </summary>
    public interface IKeyboard
    {
        /// <summary>
        ///  Type a text with a speed
        /// </summary>
        /// <param name="component">The window or control to type in.</param>
        /// <param name="cpm">Characters per minute</param>
        /// <param name="hideInLogging">Specify if the typed text is hidden in logging</param>
        void Type(object component, int cpm = 300, bool hideInLogging = true);

        /// <summary>
        /// Same defaults as the component overload: 300 characters per minute, with the text hidden
        /// from logging unless hideInLogging is false.
        /// </summary>
        void Type(string text, int cpm = 300, bool hideInLogging = true);

        void KeyDown(params KeyCode[] keys);

        void KeyUp(params KeyCode[] keys);
    }
}
