namespace ApplicationXRay.Actions.Win32
{
    /// <summary>
    /// Types the user's text into a window's control, which takes the focus first.
    /// </summary>
    public class TypeToControl : IAction
    {
        public bool NeedsText => true;

        public bool ValidateContext(ActionContext context)
        {
            return context?.Control != null;
        }

        public string AsCode(ActionContext context)
        {
            return $"{ScriptCode.Control(context)}.Type({ScriptCode.Literal(context.Text)});";
        }

        public string Execute(ActionContext context)
        {
            context.Control.Type(context.Text, 300, false);
            return null;
        }

        public override string ToString()
        {
            return "Type text";
        }
    }
}
