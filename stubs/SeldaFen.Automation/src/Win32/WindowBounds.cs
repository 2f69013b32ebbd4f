// Stand-in for the library's window rectangle (user32 RECT): a window's or element's place on the
// screen, in pixels.
using System.Drawing;

namespace SeldaFen.Automation.Win32
{
    public class WindowBounds
    {
        public WindowBounds(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; }

        public int Y { get; }

        public int Width { get; }

        public int Height { get; }

        public int Left => X;

        public int Top => Y;

        /// <summary>
        /// The middle of the rectangle.
        /// </summary>
        public PointF Center => new PointF(X + Width / 2f, Y + Height / 2f);

        /// <summary>
        /// Whether the point lies inside, the left and top edges included and the right and bottom ones not.
        /// </summary>
        public bool Contains(int x, int y) => x >= X && y >= Y && x < X + Width && y < Y + Height;

        public bool Contains(Point point) => Contains(point.X, point.Y);

        /// <summary>
        /// Two rectangles are equal when they cover the same pixels.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is WindowBounds other && other.X == X && other.Y == Y && other.Width == Width && other.Height == Height;

        public override int GetHashCode() => ((X * 397 ^ Y) * 397 ^ Width) * 397 ^ Height;

        public override string ToString() => $"{Width}x{Height}+{X}+{Y}";
    }
}
