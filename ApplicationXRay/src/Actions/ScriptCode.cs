using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SeldaFen.Automation.Win32;
using SeldaFen.Automation.Win32.Web;

namespace ApplicationXRay.Actions
{
    /// <summary>
    /// Writes the parts of the script lines that the actions share.
    /// </summary>
    internal static class ScriptCode
    {
        /// <summary>
        /// The text as a C# string literal.
        /// </summary>
        public static string Literal(string text)
        {
            if (text == null)
            {
                return "null";
            }

            var literal = new StringBuilder("\"");
            foreach (var c in text)
            {
                switch (c)
                {
                    case '"': literal.Append("\\\""); break;
                    case '\\': literal.Append("\\\\"); break;
                    case '\n': literal.Append("\\n"); break;
                    case '\r': literal.Append("\\r"); break;
                    case '\t': literal.Append("\\t"); break;
                    default: literal.Append(c); break;
                }
            }

            return literal.Append('"').ToString();
        }

        public static string Number(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The script's expression for the control: the main window itself, or the control found in it by its class
        /// and title (regular expressions that match exactly these).
        /// </summary>
        public static string Control(ActionContext context)
        {
            if (context.Window != null && context.Control.WindowHandle == context.Window.WindowHandle)
            {
                return "MainWindow";
            }

            return $"MainWindow.FindControl({Pattern(context.Control.Class)}, {Pattern(context.Control.Title)})";
        }

        public static string WebComponent(ActionContext context)
        {
            return $"FindWebComponentBySelector({Literal(context.WebComponent.CssSelector)})";
        }

        /// <summary>
        /// The mouse's place inside the rectangle, in screen pixels from its left top corner.
        /// </summary>
        public static string PointInside(WindowBounds bounds, double scaling = 1)
        {
            var mouse = Cursor.Position;
            return $"{Number(System.Math.Round((mouse.X - bounds.Left) / scaling))}, {Number(System.Math.Round((mouse.Y - bounds.Top) / scaling))}";
        }

        private static string Pattern(string value)
        {
            return string.IsNullOrEmpty(value) ? "null" : Literal("^" + Regex.Escape(value) + "$");
        }
    }
}
