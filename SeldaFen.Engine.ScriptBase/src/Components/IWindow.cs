/*
 * Describes a window or control that scripts can resize, focus, search, type into, click and dump,
 * and from which they can reach its process, title, class and bounds.
 */
namespace SeldaFen.Engine.ScriptBase.Components
{
    public interface IWindow
    {
        /// <summary>
        /// Maximize, Minimize, Restore, Focus, Type and DumpHierarchy return an IWindow, so a
        /// script can call the next action on the result in the same statement.
        /// </summary>
        IWindow Maximize();

        IWindow Minimize();

        IWindow Restore();

        void Close();

        IWindow Focus();

        IWindow[] GetAllChildControls();

        /// <summary>
        /// FindControl leaves className and title null by default and searches recursively unless
        /// told otherwise.
        /// </summary>
        IWindow FindControl(string className = null, string title = null, int timeout = 5, bool searchRecursively = true, bool continueOnError = false);

        IWindow FindControlWithXPath(string xPath, int timeout = 5, bool continueOnError = false);

        IProcess GetProcess();

        string GetTitle();

        string GetClass();

        WindowCoordinates GetBounds();

        Location PointAt(int xOffset, int yOffset);

        /// <summary>
        /// Type string at the current cursor position
        /// </summary>
        IWindow Type(string text, int cpm = 300, bool hideInLogging =true);

        /// <summary>
        /// Left mouse click inside of the window.
        /// </summary>
        bool Click(bool continueOnError = false);

        bool DoubleClick(bool continueOnError = false);

        bool RightClick(bool continueOnError = false);

        bool MoveMouseToCenter(bool continueOnError = false);
        bool DoubleClick(double x, double y, bool continueOnError = false);

        bool RightClick(double x, double y, bool continueOnError = false);

        bool Click(double x, double y, bool continueOnError = false);

        IWindow DumpHierarchy(string filePath, bool refreshBeforeDump = false);

    }
}
