namespace ApplicationXRay.Actions.Web
{
    /// <summary>
    /// Reads an element's text; the script logs it.
    /// </summary>
    public class WebGetText : IAction
    {
        public bool NeedsText => false;

        public bool ValidateContext(ActionContext context)
        {
            return context?.WebComponent != null;
        }

        public string AsCode(ActionContext context)
        {
            return $"Log({ScriptCode.WebComponent(context)}.Text);";
        }

        public string Execute(ActionContext context)
        {
            return context.WebComponent.Text;
        }

        public override string ToString()
        {
            return "Get text";
        }
    }
}
