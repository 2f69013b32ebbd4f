/*
 * Pass and fail counts for one environment, returned by the success rate clients.
 */
using System;

namespace SeldaFen.SessionMetrics.SuccessRates
{
	public class SuccessRate
	{
		public Guid EnvironmentId { get; set; }
		public int PassCount { get; set; }
		public int FailCount { get; set; }
	}
}
