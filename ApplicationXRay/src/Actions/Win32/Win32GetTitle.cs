namespace ApplicationXRay.Actions.Win32
{
    /// <summary>
    /// Reads a window's control's title; the script logs it.
    /// </summary>
    public class Win32GetTitle : IAction
    {
        public bool NeedsText => false;

        public bool ValidateContext(ActionContext context)
        {
            return context?.Control != null;
        }

        public string AsCode(ActionContext context)
        {
            return $"Log({ScriptCode.Control(context)}.GetTitle());";
        }

        public string Execute(ActionContext context)
        {
            return context.Control.Title;
        }

        public override string ToString()
        {
            return "Get title";
        }
    }
}
