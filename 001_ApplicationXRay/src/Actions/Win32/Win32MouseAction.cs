using System;
using SeldaFen.Engine.ScriptBase.Components;

namespace ApplicationXRay.Actions.Win32
{
    /// <summary>
    /// A mouse action on the middle of a window's control, written as the script's keyword of the same name on
    /// the control (at the point clicked when coordinates are included).
    /// </summary>
    public abstract class Win32MouseAction : IAction
    {
        private readonly string _name;
        private readonly string _keyword;

        protected Win32MouseAction(IMouse mouse, string name, string keyword)
        {
            Mouse = mouse ?? throw new ArgumentNullException(nameof(mouse));
            _name = name;
            _keyword = keyword;
        }

        protected IMouse Mouse { get; }

        public bool NeedsText => false;

        public bool ValidateContext(ActionContext context)
        {
            return context?.Control != null;
        }

        public string AsCode(ActionContext context)
        {
            var point = context.IncludeCoordinates ? ScriptCode.PointInside(context.Control.GetWindowRectangle()) : "";
            return $"{ScriptCode.Control(context)}.{_keyword}({point});";
        }

        public string Execute(ActionContext context)
        {
            var center = context.Control.GetWindowRectangle().Center;
            Act(center.X, center.Y);
            return null;
        }

        protected abstract void Act(double x, double y);

        public override string ToString()
        {
            return _name;
        }
    }

    public class Win32Click : Win32MouseAction
    {
        public Win32Click(IMouse mouse) : base(mouse, "Click", "Click")
        {
        }

        protected override void Act(double x, double y) => Mouse.Click(x, y);
    }

    public class Win32DoubleClick : Win32MouseAction
    {
        public Win32DoubleClick(IMouse mouse) : base(mouse, "Double click", "DoubleClick")
        {
        }

        protected override void Act(double x, double y) => Mouse.DoubleClick(x, y);
    }

    public class Win32RightClick : Win32MouseAction
    {
        public Win32RightClick(IMouse mouse) : base(mouse, "Right click", "RightClick")
        {
        }

        protected override void Act(double x, double y) => Mouse.RightClick(x, y);
    }
}
