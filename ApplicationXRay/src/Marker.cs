using System.Drawing;
using System.Windows.Forms;
using ApplicationXRay.Extensions;
using SeldaFen.Automation.Win32;
using SeldaFen.Engine.ScriptBase.Components;

namespace ApplicationXRay
{
    /// <summary>
    /// A borderless, top-most outline drawn around a window or an object on the screen. The marker is the outline's
    /// top edge and shows its other three edges with it, so that the marked area itself stays uncovered: visible,
    /// and clickable where a desktop has no shaped windows (an X display under Mono).
    /// </summary>
    public class Marker : Form
    {
        private readonly Edge[] _edges = { new Edge(), new Edge(), new Edge() };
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

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            foreach (var edge in _edges)
            {
                edge.Visible = Visible;
            }
        }

        protected override void OnBackColorChanged(System.EventArgs e)
        {
            base.OnBackColorChanged(e);
            foreach (var edge in _edges)
            {
                edge.BackColor = BackColor;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var edge in _edges)
                {
                    edge.Dispose();
                }
            }

            base.Dispose(disposing);
        }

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
                Bounds = new Rectangle(bounds.X - Thickness, bounds.Y - Thickness, bounds.Width + 2 * Thickness, Thickness);
                _edges[0].Bounds = new Rectangle(bounds.X - Thickness, bounds.Y, Thickness, bounds.Height);
                _edges[1].Bounds = new Rectangle(bounds.X + bounds.Width, bounds.Y, Thickness, bounds.Height);
                _edges[2].Bounds = new Rectangle(bounds.X - Thickness, bounds.Y + bounds.Height, bounds.Width + 2 * Thickness, Thickness);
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

        /// <summary>
        /// One of the outline's other edges.
        /// </summary>
        private class Edge : Form
        {
            public Edge()
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                TopMost = true;
            }

            protected override bool ShowWithoutActivation => true;
        }
    }
}
