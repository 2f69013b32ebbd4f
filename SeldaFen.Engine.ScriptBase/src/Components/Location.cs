/*
 * Pairs a screen point with the mouse that acts on it: the click and move methods send X and Y to
 * that mouse, and the Move methods build new points that share it.
 */
namespace SeldaFen.Engine.ScriptBase.Components
{
    public class Location
    {
        /// <summary>
        /// Passed on to every derived point, so all of them act through the same mouse.
        /// </summary>
        private readonly IMouse _mouse;

        public Location(IMouse mouse, double x, double y)
        {
            _mouse = mouse;
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }

        public bool Click(bool continueOnError = false)
        {
            return _mouse.Click(X, Y, continueOnError);
        }

        public bool DoubleClick(bool continueOnError = false)
        {
            return _mouse.DoubleClick(X, Y, continueOnError);
        }

        public bool RightClick(bool continueOnError = false)
        {
            return _mouse.RightClick(X, Y, continueOnError);
        }

        public bool MouseMove(bool continueOnError = false)
        {
            return _mouse.MouseMove(X, Y, continueOnError);
        }

        /// <summary>
        /// Each Move method returns a new Location and leaves this one unchanged; for example (10,
        /// 20).Move(5, -3) gives (15, 17), and a negative dx makes MoveRight go left.
        /// </summary>
        public Location MoveRight(int dx)
        {
            return new Location(_mouse, X + dx, Y);
        }

        public Location MoveDown(int dy)
        {
            return new Location(_mouse, X, Y + dy);
        }

        public Location MoveLeft(int dx)
        {
            return new Location(_mouse, X - dx, Y);
        }

        public Location MoveUp(int dy)
        {
            return new Location(_mouse, X, Y - dy);
        }

        public Location Move(int dx, int dy)
        {
            return new Location(_mouse, X + dx, Y + dy);
        }
    }
}
