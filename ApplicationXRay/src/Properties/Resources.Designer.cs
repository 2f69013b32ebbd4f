namespace ApplicationXRay.Properties
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The tool's images (Properties/Resources.resx), read through one resource manager.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager _resourceManager;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("ApplicationXRay.Properties.Resources", typeof(Resources).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// The aim button's picture while no window is being located.
        /// </summary>
        internal static Bitmap Aim => (Bitmap)ResourceManager.GetObject("Aim", Culture);

        /// <summary>
        /// The aim button's picture while a window or an object is being located.
        /// </summary>
        internal static Bitmap Aim_armed => (Bitmap)ResourceManager.GetObject("Aim_armed", Culture);
    }
}
