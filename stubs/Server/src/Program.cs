// Stand-in for the server's micro services: starts the stand-in server on 127.0.0.1 until the process is stopped.
using System;
using System.Threading;

namespace Stubs.Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var stopped = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };

            using (var server = new StubServer(ServerSettings.Load(args)).Start())
            {
                Console.WriteLine($"Stand-in server listening on {server.BaseAddress} (Ctrl+C stops it)");
                stopped.Wait();
            }
        }
    }
}
