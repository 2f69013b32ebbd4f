// Stand-in for the library's window rectangle (user32 RECT): a window's or element's place on the
// screen, in pixels.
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

        public override string ToString() => $"{Width}x{Height}+{X}+{Y}";
    }
}
