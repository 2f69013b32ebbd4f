namespace SeldaFen.Engine.ScriptBase.Components
{
    /// <summary>
    /// Get access to a mouse
    /// </summary>
    public interface IMouse
    {
        /// <summary>
        /// Left mouse click on coordinates
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="continueOnError">Specify if the script should continue on failure</param>
        bool Click(double x, double y, bool continueOnError = false);

        /// <summary>
        ///  Left mouse click on current location
        /// </summary>
        void Click();

        /// <summary>
        /// Right mouse click on coordinates
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="continueOnError">Specify if the script should continue on failure</param>
        bool RightClick(double x, double y, bool continueOnError = false);

        /// <summary>
        /// Left mouse double click
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="continueOnError">Specify if the script should continue on failure</param>
        bool DoubleClick(double x, double y, bool continueOnError = false);

        /// <summary>
        /// Moves the pointer to absolute coordinates without clicking.
        /// </summary>
        bool MouseMove(double x, double y, bool continueOnError = false);

        /// <summary>
        /// Moves by an offset from the current pointer position instead of to absolute coordinates,
        /// e.g. dx 10 and dy -5 go right and up.
        /// </summary>
        bool MouseMoveBy(double dx, double dy, bool continueOnError = false);

        /// <summary>
        /// Left mouse down
        /// </summary>
        void MouseDown();

        /// <summary>
        /// Left mouse up
        /// </summary>
        void MouseUp();
    }
}
