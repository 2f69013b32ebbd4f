/*
 * Settings object whose Host every client here uses as its base address; the base class receives
 * the key Services:SessionMetricsUrl.
 */
using MideZa.Core.MicroServiceClients;
using Microsoft.Extensions.Configuration;

namespace SeldaFen.SessionMetrics.Clients
{
	public class SessionMetricsClientSettings : ClientSettingsBase, ISessionMetricsClientSettings
	{
		public SessionMetricsClientSettings(IConfiguration configuration) : base(configuration, "Services:SessionMetricsUrl")
		{
		}
	}
}
