/*
 * Read model of an application record. It carries the application's type and name, launch settings
 * such as command line and working directory, a main window title and process name, a user name,
 * and creation and last-modified times.
 */
using System;

namespace SeldaFen.Applications.Applications
{
    public class Application
    {
        public Guid ApplicationId { get; set; }
        public ApplicationTypes ApplicationType { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CommandLine { get; set; }
        public string WorkingDirectory { get; set; }
        public string MainWindowTitle { get; set; }
        public string MainProcessName { get; set; }
        public string UserName { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastModified { get; set; }
    }
}
