/*
 * Read-only settings for a script's target: application type, an optional browser type that may be
 * null, command line, working folder and named string parameters.
 */
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase.Components;
using System.Collections.Generic;

namespace Engine.ScriptSandbox.Settings
{
    public interface IScriptSettings
    {
        ApplicationTypes       ApplicationType  { get; }
        BrowserTypes?          BrowserType      { get; }
        string                 CommandLine      { get; }
        string                 WorkingFolder    { get; }
        
        Dictionary<string, string> Parameters   { get; }
    }
}
