namespace ApplicationXRay.Actions.Web
{
    /// <summary>
    /// Opens the address the user gives in the browser.
    /// </summary>
    public class Navigate : IAction
    {
        public bool NeedsText => true;

        public bool ValidateContext(ActionContext context)
        {
            return context?.Browser != null;
        }

        public string AsCode(ActionContext context)
        {
            return $"Navigate({ScriptCode.Literal(context.Text)});";
        }

        public string Execute(ActionContext context)
        {
            context.Browser.Navigate(context.Text);
            return null;
        }

        public override string ToString()
        {
            return "Navigate";
        }
    }
}
