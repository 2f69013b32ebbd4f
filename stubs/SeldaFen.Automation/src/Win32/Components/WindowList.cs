// Stand-in for the library's window enumeration (user32 EnumWindows and EnumChildWindows): lists X
// windows with xdotool and x11-utils' xwininfo, with each one's title (WM_NAME) and class (WM_CLASS).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SeldaFen.Automation.Win32.WindowsAPI;

namespace SeldaFen.Automation.Win32.Components
{
    public static class WindowList
    {
        private static readonly Regex ChildLine = new Regex("^\\s*(0x[0-9a-fA-F]+) (?:\"(.*?)\"|\\(has no name\\)): \\((?:\"(.*?)\" \"(.*?)\")?\\)", RegexOptions.Multiline);

        /// <summary>
        /// The visible top-level windows of the display.
        /// </summary>
        public static IList<WindowInfo> GetTopLevelWindows()
        {
            var visible = new HashSet<long>(XTools.Run("xdotool", "search", "--onlyvisible", "--maxdepth", 1, "--name", "")
                .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(long.Parse));

            return Parse(XTools.Run("xwininfo", "-root", "-children")).Where(w => visible.Contains(XTools.Id(w.Handle))).ToList();
        }

        /// <summary>
        /// The direct child windows of <paramref name="parent"/>; none when the window is gone.
        /// </summary>
        public static IList<WindowInfo> GetChildWindows(IntPtr parent)
        {
            var output = XTools.TryRun("xwininfo", "-children", "-id", XTools.Id(parent));
            return output == null ? new List<WindowInfo>() : Parse(output);
        }

        private static IList<WindowInfo> Parse(string xwininfoOutput)
        {
            return ChildLine.Matches(xwininfoOutput).Cast<Match>()
                .Select(m => new WindowInfo(new IntPtr(Convert.ToInt64(m.Groups[1].Value, 16)), m.Groups[2].Value, m.Groups[4].Value))
                .ToList();
        }
    }

    public class WindowInfo
    {
        public WindowInfo(IntPtr handle, string title, string className)
        {
            Handle = handle;
            Title = title;
            ClassName = className;
        }

        public IntPtr Handle { get; }

        public string Title { get; }

        public string ClassName { get; }
    }
}
