// Stand-in for the Windows event log: Mono has no event log reader, so the User Profile Service's events
// (1: logon notification received, 2: finished) come from the data file's "events" list; 003's
// WindowsEventReader computes the profile times from them as it does on Windows.
namespace WindowsHost
{
    using System;
    using System.Linq;

    using Engine.OS.Win32.EventReader;

    using Microsoft.Extensions.Logging;

    using Newtonsoft.Json.Linq;

    public class WindowsEventReaderStandIn : WindowsEventReader
    {
        private readonly HostData _hostData;

        public WindowsEventReaderStandIn(HostData hostData, ILogger<WindowsEventReader> logger)
            : base(logger)
        {
            if (hostData == null)
            {
                throw new ArgumentNullException(nameof(hostData));
            }

            _hostData = hostData;
        }

        protected override DateTime? ReadLatestEventUtcTime(int eventId, int sessionId)
        {
            var events = _hostData.Read()["events"] as JArray ?? new JArray();

            return events
                .OfType<JObject>()
                .Where(e => (int)e["eventId"] == eventId && (int)e["sessionId"] == sessionId)
                .Select(e => (DateTime?)e["timeUtc"].ToObject<DateTime>().ToUniversalTime())
                .Max();
        }
    }
}
