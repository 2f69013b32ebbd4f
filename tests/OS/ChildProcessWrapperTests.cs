using System.Diagnostics;
using System.IO;
using Engine.OS.Win32.Process;
using Xunit;

namespace Tests.OS
{
    public class ChildProcessWrapperTests
    {
        [Fact]
        public void StopsTheProcessItStarted()
        {
            var program = OsHost.NamedCopyOfSleep("child_");
            var name = Path.GetFileName(program);
            try
            {
                var wrapper = new ProcessFactory(new SinkLogger<ChildProcessWrapper>(new LogSink())).Create(program, "60", null);
                wrapper.StartProcess();
                Assert.Single(Process.GetProcessesByName(name));

                wrapper.StopProcessAndAllChildren();

                Assert.Equal(new[] { name }, wrapper.ForceKilledProcesses);
                Assert.Empty(Process.GetProcessesByName(name));
            }
            finally
            {
                foreach (var process in Process.GetProcessesByName(name))
                {
                    process.Kill();
                }

                Directory.Delete(Path.GetDirectoryName(program), true);
            }
        }
    }
}
