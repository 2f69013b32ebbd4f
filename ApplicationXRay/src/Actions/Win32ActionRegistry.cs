using ApplicationXRay.Actions.Win32;
using SeldaFen.Engine.ScriptBase.Components;

namespace ApplicationXRay.Actions
{
    /// <summary>
    /// The actions on the objects of an application's windows, in the order the list shows them. The objects act
    /// with their own mouse and keyboard, so the ones given are not needed here.
    /// </summary>
    public static class Win32ActionRegistry
    {
        public static IAction[] Actions { get; private set; } = new IAction[0];

        public static void InitializeActionRegistry(IMouse mouse, IKeyboard keyboard)
        {
            Actions = new IAction[]
            {
                new Win32Click(),
                new Win32DoubleClick(),
                new Win32RightClick(),
                new TypeToControl(),
                new Win32GetTitle()
            };
        }
    }
}
