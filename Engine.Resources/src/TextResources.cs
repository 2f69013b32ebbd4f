namespace Engine.Resources
{
    /// <summary>
    /// Single entry point for all text resources. Each property builds its instance once, during
    /// type initialization, and has no setter, so all callers share the same object. None of the
    /// resource classes keep fields, so the order of these initializers has no effect. Property
    /// names match their type names, which C# allows. Within Engine.Resources, the names Process
    /// and Program refer to the resource types, not to imported types of the same name.
    /// </summary>
    public static class TextResources
    {

        /// <summary>
        /// The text resources related to Program.cs
        /// </summary>
        public static Program Program { get; } = new Program();

        /// <summary>
        /// The text resources related to Logging
        /// </summary>
        public static Logging Logging { get; } = new Logging();

        /// <summary>
        /// The text resources related to Execution
        /// </summary>
        public static Execution Execution { get; } = new Execution();

        /// <summary>
        /// The text resources related to Latency
        /// </summary>
        public static Latency Latency { get; } = new Latency();

        /// <summary>
        /// The text resources related to Licensing
        /// </summary>
        public static Licensing Licensing { get; } = new Licensing();

        /// <summary>
        /// The text resources related to Results
        /// </summary>
        public static Results Results { get; } = new Results();

        /// <summary>
        /// The text resources related to Scheduling
        /// </summary>
        public static Scheduling Scheduling { get; } = new Scheduling();

        /// <summary>
        /// The text resources related to ScriptsProvider
        /// </summary>
        public static ScriptsProvider ScriptsProvider { get; } = new ScriptsProvider();

        /// <summary>
        /// The text resources related to SessionManagement
        /// </summary>
        public static SessionManagement SessionManagement { get; } = new SessionManagement();

        /// <summary>
        /// The text resources related to WindowsSession
        /// </summary>
        public static WindowsSession WindowsSession { get; } = new WindowsSession();

        /// <summary>
        /// The text resources related to Wmi
        /// </summary>
        public static Wmi Wmi { get; } = new Wmi();

        /// <summary>
        /// The text resources related to Time
        /// </summary>
        public static Time Time { get; } = new Time();

        /// <summary>
        /// The text resources related to Values
        /// </summary>
        public static Values Values { get; } = new Values();


        /// <summary>
        /// The text resources related to FileSystemMonitor
        /// </summary>
        public static FileSystemMonitor FileSystemMonitor { get; } = new FileSystemMonitor();


        /// <summary>
        /// The text resources related to Process
        /// </summary>
        public static Process Process { get; } = new Process();

        /// <summary>
        /// The text resources related to SymbolicLinks
        /// </summary>
        public static SymbolicLinks SymbolicLinks { get; } = new SymbolicLinks();

        /// <summary>
        /// The text resources related to WindowsEventReader
        /// </summary>
        public static WindowsEventReader WindowsEventReader { get; } = new WindowsEventReader();

        /// <summary>
        /// The text resources related to RegistryReader
        /// </summary>
        public static RegistryReader RegistryReader { get; } = new RegistryReader();


        /// <summary>
        /// The text resources related to LoginTimes
        /// </summary>
        public static LoginTimes LoginTimes { get; } = new LoginTimes();

        /// <summary>
        /// The text resources related to LoginTimesReporter
        /// </summary>
        public static LoginTimesReporter LoginTimesReporter { get; } = new LoginTimesReporter();

    }
}
