/*
 * Identifies a launcher by an environment id together with its name.
 */
using System;

namespace SeldaFen.SessionMetrics.Launchers
{
	public class LauncherKey
	{
		public Guid EnvironmentId { get; set; }
		public string LauncherName { get; set; }
	}
}
