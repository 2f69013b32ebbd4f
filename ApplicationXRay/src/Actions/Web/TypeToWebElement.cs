namespace ApplicationXRay.Actions.Web
{
    /// <summary>
    /// Types the user's text into an element of the browser's page.
    /// </summary>
    public class TypeToWebElement : IAction
    {
        public bool NeedsText => true;

        public bool ValidateContext(ActionContext context)
        {
            return context?.WebComponent != null;
        }

        public string AsCode(ActionContext context)
        {
            return $"{ScriptCode.WebComponent(context)}.Type({ScriptCode.Literal(context.Text)});";
        }

        public string Execute(ActionContext context)
        {
            context.WebComponent.Type(context.Text, 300, false);
            return null;
        }

        public override string ToString()
        {
            return "Type text";
        }
    }
}
