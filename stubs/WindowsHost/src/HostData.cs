// Stand-in for the Windows host: the data file that holds what WMI, the event log and the session's
// remoting protocol would answer on Windows (see README, "Windows host stand-in").
namespace WindowsHost
{
    using System.IO;

    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The user's data file, read anew at each question so that its values can change while the engine runs.
    /// </summary>
    public class HostData
    {
        private readonly string _dataFile;

        public HostData(string dataFile)
        {
            _dataFile = dataFile;
        }

        public JObject Read()
        {
            return string.IsNullOrEmpty(_dataFile) ? new JObject() : JObject.Parse(File.ReadAllText(_dataFile));
        }
    }
}
