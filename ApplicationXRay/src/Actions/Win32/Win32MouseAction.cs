using SeldaFen.Automation.Win32;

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

        protected Win32MouseAction(string name, string keyword)
        {
            _name = name;
            _keyword = keyword;
        }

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
            Act(context.Control);
            return null;
        }

        protected abstract void Act(IAutomatableComponent control);

        public override string ToString()
        {
            return _name;
        }
    }

    public class Win32Click : Win32MouseAction
    {
        public Win32Click() : base("Click", "Click")
        {
        }

        protected override void Act(IAutomatableComponent control) => control.Click(false);
    }

    public class Win32DoubleClick : Win32MouseAction
    {
        public Win32DoubleClick() : base("Double click", "DoubleClick")
        {
        }

        protected override void Act(IAutomatableComponent control) => control.DoubleClick(false);
    }

    public class Win32RightClick : Win32MouseAction
    {
        public Win32RightClick() : base("Right click", "RightClick")
        {
        }

        protected override void Act(IAutomatableComponent control) => control.RightClick(false);
    }
}
