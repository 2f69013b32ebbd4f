using SeldaFen.Automation.Win32.Web;

namespace ApplicationXRay.Actions.Web
{
    /// <summary>
    /// Clicks an element of the browser's page (at the point clicked when coordinates are included, in the page's
    /// own pixels).
    /// </summary>
    public class WebClick : IAction
    {
        public bool NeedsText => false;

        public bool ValidateContext(ActionContext context)
        {
            return context?.WebComponent != null;
        }

        public string AsCode(ActionContext context)
        {
            var point = context.IncludeCoordinates
                ? ScriptCode.PointInside(context.WebComponent.GetWindowRectangle(), DisplayInfo.DisplayScaling)
                : "";
            return $"{ScriptCode.WebComponent(context)}.Click({point});";
        }

        public string Execute(ActionContext context)
        {
            context.WebComponent.Click(false);
            return null;
        }

        public override string ToString()
        {
            return "Click";
        }
    }
}
