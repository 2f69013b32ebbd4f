/*
 * Entry point that passes the raw arguments to Runner, which handles startup errors.
 */
using SeldaFen.ScriptRunner.Runner;

namespace SeldaFen.ScriptRunner
{
	class Program
	{
		static void Main(string[] args)
		{
			new Runner.Runner().RunApplication(args);
		}
	}
}
