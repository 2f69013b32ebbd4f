using SeldaFen.Engine.ScriptBase;
using SeldaFen.Engine.ScriptBase.Components;

namespace SeldaFen.Engine.ScriptBase
{
    public abstract partial class ScriptBase : IApplication, IKeyboard, IMouse, IOperatingSystem, IWebBrowser
    {
    }
}
