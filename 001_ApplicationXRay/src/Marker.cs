using System.Drawing;
using System.Windows.Forms;
using ApplicationXRay.Extensions;
using SeldaFen.Automation.Win32;
using SeldaFen.Engine.ScriptBase.Components;

namespace ApplicationXRay
{
    /// <summary>
    /// A borderless, top-most outline drawn around a window or an object on the screen. Only the outline belongs to
    /// the marker (its region), so the marked area stays visible and clickable.
    /// </summary>
    public class Marker : Form
    {
        public enum MarkerType
        {
            Window,
            Component
        }

        private const int Thickness = 3;

        private readonly Color _color;
        private readonly Color _highlightColor;
        private WindowBounds _markedBounds;

        public Marker(MarkerType markerType)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            _color = markerType == MarkerType.Window ? Color.Orange : Color.Red;
            _highlightColor = markerType == MarkerType.Window ? Color.Gold : Color.LimeGreen;
            BackColor = _color;
            Text = $"XRay {markerType} marker";
        }

        protected override bool ShowWithoutActivation => true;

        /// <summary>
        /// Outlines the bounds, in screen pixels; null removes the outline.
        /// </summary>
        public void Mark(WindowBounds bounds)
        {
            if (bounds == null)
            {
                Unmark();
                return;
            }

            this.RunOnControlThread(() =>
            {
                _markedBounds = bounds;
                var outer = new Rectangle(0, 0, bounds.Width + 2 * Thickness, bounds.Height + 2 * Thickness);
                var region = new Region(outer);
                region.Exclude(new Rectangle(Thickness, Thickness, bounds.Width, bounds.Height));
                Bounds = new Rectangle(bounds.X - Thickness, bounds.Y - Thickness, outer.Width, outer.Height);
                Region = region;
                Visible = true;
            });
        }

        public void Mark(WindowCoordinates coordinates)
        {
            Mark(coordinates == null
                ? null
                : new WindowBounds((int)coordinates.Left, (int)coordinates.Top, (int)coordinates.Width, (int)coordinates.Height));
        }

        public void Unmark()
        {
            this.RunOnControlThread(() =>
            {
                _markedBounds = null;
                Visible = false;
            });
        }

        /// <summary>
        /// Shows the outline in its second colour, as while the mouse button is held down on the marked object.
        /// </summary>
        public void Highlight()
        {
            this.RunOnControlThread(() => BackColor = _highlightColor);
        }

        public void UnHighlight()
        {
            this.RunOnControlThread(() => BackColor = _color);
        }

        /// <summary>
        /// The bounds last marked; null while nothing is.
        /// </summary>
        public WindowBounds GetWindowBounds()
        {
            return _markedBounds;
        }
    }
}
