/*
 * Gives ScriptBase mouse keywords that pass each call and its continueOnError flag unchanged to
 * the Mouse field and return its result.
 */
namespace SeldaFen.Engine.ScriptBase
{
    using SeldaFen.Engine.ScriptBase.Components;

    public abstract partial class ScriptBase
    {
        public bool Click(double x, double y, bool continueOnError = false)
        {
            return this.Mouse.Click(x, y, continueOnError);
        }

        public void Click()
        {
            this.Mouse.Click();
        }

        public bool RightClick(double x, double y, bool continueOnError = false)
        {
            return this.Mouse.RightClick(x, y, continueOnError);
        }

        public bool DoubleClick(double x, double y, bool continueOnError = false)
        {
            return this.Mouse.DoubleClick(x, y, continueOnError);
        }

        public bool MouseMove(double x, double y, bool continueOnError = false)
        {
            return this.Mouse.MouseMove(x, y, continueOnError);
        }

        /// <summary>
        /// Takes distances rather than a position; how they are applied is left to the Mouse
        /// implementation.
        /// </summary>
        public bool MouseMoveBy(double dx, double dy, bool continueOnError = false)
        {
            return this.Mouse.MouseMoveBy(dx, dy, continueOnError);
        }

        /// <summary>
        /// No state links MouseDown to MouseUp here, so releasing the button after pressing it is
        /// up to the script.
        /// </summary>
        public void MouseDown()
        {
            this.Mouse.MouseDown();
        }

        public void MouseUp()
        {
            this.Mouse.MouseUp();
        }
    }
}
