/*
 * One string value attached to a session, keyed by SessionPropertyId.
 */
namespace SeldaFen.SessionMetrics.Sessions
{
	public class SessionProperty
	{
		public string SessionPropertyId { get; set; }
		public string Value { get; set; }
	}
}
