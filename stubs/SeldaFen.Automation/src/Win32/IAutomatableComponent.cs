// Stand-in for the library's automatable window or control (a user32 window handle with its
// actions), as the script components call it.
using System;
using System.Collections.Generic;

namespace SeldaFen.Automation.Win32
{
    public interface IAutomatableComponent
    {
        IntPtr WindowHandle { get; }

        string Class { get; }

        string GetTitle();

        /// <summary>
        /// The window's title, as <see cref="GetTitle"/> reads it.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// The window's place among its siblings, counted from the top: 0 for the one in front.
        /// </summary>
        int GetVirtualZOrder();

        WindowBounds GetWindowRectangle();

        void Minimize();

        void Maximize();

        void Restore();

        void Close();

        void Focus();

        void Type(string text, int cpm, bool hideInLogging);

        bool Click(bool continueOnError);

        bool DoubleClick(bool continueOnError);

        bool RightClick(bool continueOnError);

        bool MoveMouseToCenter(bool continueOnError);

        IEnumerable<IAutomatableComponent> GetChildren();

        IEnumerable<IAutomatableComponent> GetAllChildControls();

        /// <summary>
        /// Reads the whole tree of child windows into the cache and answers all of them.
        /// </summary>
        IEnumerable<IAutomatableComponent> GetAllChildrenRecursively();

        IAutomatableComponent FindControl(string className, string title, int timeoutInSeconds, bool searchRecursively, bool continueOnError);

        IAutomatableComponent FindControlWithXPath(string xpath, int timeoutInSeconds, bool continueOnError);

        void ClearCache();
    }
}
