/*
 * Minimal console logger typed for ChildProcessWrapper so it can be passed to ProcessFactory; it
 * prints every formatted message regardless of level or event id, and its scopes do nothing.
 */
using System;
using Engine.OS.Win32.Process;
using Microsoft.Extensions.Logging;

namespace PrireVik.Engine.Standalone.Logging
{
    public class StandAloneScriptLogger : ILogger<ChildProcessWrapper>
    {
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            Console.WriteLine(formatter(state, exception));
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return true;
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            return new DummyScope();
        }

        private class DummyScope : IDisposable
        {
            public void Dispose()
            {

            }
        }
    }
}
