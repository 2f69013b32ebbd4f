using System;
using System.ComponentModel;

namespace SeldaFen.Engine.ScriptBase.Components
{
    public class WindowCoordinates : Location
    {
        /// <summary>
        /// Kept here because the base mouse field is private; the corner and edge points are built
        /// with it.
        /// </summary>
        private IMouse _mouse;
        
        public WindowCoordinates(IMouse mouse, long x, long y, long width, long height) : base(mouse,  x,  y)
        {
            // Only negative sizes throw. A width or height of zero is accepted.
            if (width < 0)
            {
                throw new InvalidEnumArgumentException("Width must be greater then zero");
            } 
            if (height < 0)
            {
                throw new InvalidEnumArgumentException("Height must be greater then zero");
            }
            _mouse = mouse;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Stored as double although the constructor takes long, so centres can fall on half units,
        /// e.g. Width 101 puts Center at Left + 50.5.
        /// </summary>
        public double Width { get; }

        /// <summary>
        /// Right and Bottom below are inclusive: X 10 with Width 100 gives Right 109, and a Width
        /// of 0 gives Right = X - 1.
        /// </summary>
        public double Height { get; }

        /// <summary>
        /// The position of the left side of the window.
        /// </summary>
        public double Left => X;

        /// <summary>
        /// The position of the top of the window.
        /// </summary>
        public double Top => Y;

        /// <summary>
        /// The position of the rigth side of the window
        /// </summary>
        public double Right => X + Width - 1;

        /// <summary>
        /// The position of the bottom of the window.
        /// </summary>
        public double Bottom => Y + Height - 1;

        /// <summary>
        /// The left top corner of the window.
        /// </summary>
        public Location LeftTop => new Location(_mouse, Left, Top);

        /// <summary>
        /// The right top corner of the window.
        /// </summary>
        public Location RightTop => new Location(_mouse, Right, Top);

        /// <summary>
        /// The left bottom corner of the window.
        /// </summary>
        public Location LeftBottom => new Location(_mouse, Left, Bottom);

        /// <summary>
        /// The right bottom corner of the window.
        /// </summary>
        public Location RightBottom => new Location(_mouse, Right, Bottom);

        /// <summary>
        /// The central point in the window
        /// </summary>
        public Location Center => new Location(_mouse, Left + Width / 2, Top + Height / 2);

        /// <summary>
        /// The central point at the top edge of the window.
        /// </summary>
        public Location North => new Location(_mouse, Left + Width / 2, Top);

        /// <summary>
        /// The central point at the left edge of the window.
        /// </summary>
        public Location West => new Location(_mouse, Left, Top + Height / 2);

        /// <summary>
        /// The central point at the bottom edge of the window.
        /// </summary>
        public Location South => new Location(_mouse, Left + Width / 2, Bottom);

        /// <summary>
        /// The central point at the right edge of the window.
        /// </summary>
        public Location East => new Location(_mouse, Right, Top + Height / 2);

        /// <summary>
        /// Pointing to a position inside the window.
        /// </summary>
        /// <param name="px">Horizontal position as a percentage of the window width.</param>
        /// <param name="py">Vertical position as a percentage of the window height.</param>
        public Location OffsetPercentage(double px, double py)
        {
            // px and py are percentages, not fractions: Width 200 with px 25 adds 50 to X. Values
            // outside 0 to 100 give points outside the window.
            var xx = X + Width * px / 100;
            var yy = Y + Height * py / 100;
            return new Location(_mouse, xx, yy);
        }

        /// <summary>
        /// Checks if a specific window is included in this window.
        /// </summary>
        /// <param name="otherBox">The other window.</param>
        public bool Contains(WindowCoordinates otherBox)
        {
            // All four comparisons are strict, so a box that shares an edge with this one, or an
            // identical box, is not contained.
            return otherBox.Left > Left && otherBox.Top > Top && otherBox.Right < Right && otherBox.Bottom < Bottom;
        }

        /// <summary>
        /// The reverse of Contains(WindowCoordinates), with the same strict edges.
        /// </summary>
        public bool IsContainedIn(WindowCoordinates otherBox)
        {
            return otherBox.Contains(this);
        }

        /// <summary>
        /// Checks if a specific point is contained within this window.
        /// </summary>
        /// <param name="point">The point.</param>
        public bool Contains(Location point)
        {
            // Strict comparisons, so points on any edge, including the inclusive Right and Bottom,
            // return false.
            return point.X > Left && point.Y > Top && point.X < Right && point.Y < Bottom;
        }
    }
}
