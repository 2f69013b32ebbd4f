using ApplicationXRay.Actions.Web;
using SeldaFen.Engine.ScriptBase.Components;

namespace ApplicationXRay.Actions
{
    /// <summary>
    /// The actions on the elements of a browser's page, in the order the list shows them. The browser acts on its
    /// elements itself, so the mouse and keyboard are not needed here.
    /// </summary>
    public static class WebActionRegistry
    {
        public static IAction[] Actions { get; private set; } = new IAction[0];

        public static void InitializeActionRegistry(IMouse mouse, IKeyboard keyboard)
        {
            Actions = new IAction[]
            {
                new WebClick(),
                new TypeToWebElement(),
                new Navigate(),
                new WebGetText()
            };
        }
    }
}
