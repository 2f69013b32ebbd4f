using System;
using Microsoft.Extensions.Configuration;

namespace PrireVik.Engine
{
    /// <summary>
    /// The engine's own choices: section <c>Engine</c> of the settings (the JSON file beside the program, then the
    /// command line, e.g. <c>--Engine:SessionId=...</c>).
    /// </summary>
    public class EngineSettings
    {
        public const string SectionName = "Engine";

        /// <summary>
        /// Desktop mode: the name or id of the environment for which the engine creates its own session.
        /// </summary>
        public string DesktopModeEnvironment { get; set; }

        /// <summary>
        /// The session request of a running session to attach to.
        /// </summary>
        public Guid? SessionId { get; set; }

        /// <summary>
        /// True: the engine downloads the scripts' source and compiles it; false: it downloads the compiled scripts.
        /// </summary>
        public bool CompileScripts { get; set; }

        /// <summary>
        /// The data file of the Windows host stand-in (<c>stubs/WindowsHost</c>), on a machine that isn't Windows.
        /// </summary>
        public string HostDataFile { get; set; }

        public static EngineSettings Read(IConfiguration configuration)
        {
            var settings = new EngineSettings();
            configuration.GetSection(SectionName).Bind(settings);
            return settings;
        }
    }
}
