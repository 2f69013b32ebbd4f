/*
 * Identifies a login step by an environment id together with the step name.
 */
using System;

namespace SeldaFen.SessionMetrics.LoginSteps
{
	public class LoginStepKey
	{
		public Guid EnvironmentId { get; set; }
		public string LoginStep { get; set; }
	}
}
