// Stand-in for the server's micro services: the settings of the stand-in (JSON file beside it, then the command line).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Extensions.Configuration;

namespace Stubs.Server
{
    /// <summary>
    /// The settings of the stand-in server.
    /// </summary>
    public class ServerSettings
    {
        /// <summary>
        /// The file beside the program that holds the settings.
        /// </summary>
        public const string FileName = "Stubs.Server.json";

        /// <summary>
        /// The port on 127.0.0.1; 0 picks a free one.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Resources whose creation answers the new id as a bare JSON string instead of the stored item.
        /// </summary>
        public string[] PlainIdResources { get; set; } = new string[0];

        /// <summary>
        /// Collections whose names aren't plurals (e.g. <c>latency</c>): read as an empty list before anything is stored in them.
        /// </summary>
        public string[] Collections { get; set; } = new string[0];

        /// <summary>
        /// First path segments served as another path (e.g. static <c>content</c> files under <c>api/contentFiles</c>).
        /// </summary>
        public Dictionary<string, string> Aliases { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Reads <see cref="FileName"/> beside this assembly, then the command line (e.g. <c>--port 5000</c>).
        /// </summary>
        public static ServerSettings Load(string[] args)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var configuration = new ConfigurationBuilder()
                .AddJsonFile(Path.Combine(folder, FileName), optional: true)
                .AddCommandLine(args ?? new string[0])
                .Build();

            var settings = new ServerSettings();
            configuration.Bind(settings);
            return settings;
        }
    }
}
