// Stand-in for the library's screen capture (GDI BitBlt of the desktop): copies the X display
// through System.Drawing, which Mono's libgdiplus serves under Xvfb.
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace SeldaFen.Automation.NetCore.Helpers
{
    public static class DisplayHelper
    {
        /// <summary>
        /// A picture of all screens together.
        /// </summary>
        public static Bitmap TakeScreenShot()
        {
            var bounds = Screen.AllScreens.Select(s => s.Bounds).Aggregate(Rectangle.Union);
            var screenshot = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format32bppArgb);
            using (var graphics = Graphics.FromImage(screenshot))
            {
                graphics.CopyFromScreen(bounds.X, bounds.Y, 0, 0, bounds.Size, CopyPixelOperation.SourceCopy);
            }

            return screenshot;
        }
    }
}
