/*
 * Forwards every log call from the script components to the results reporting service, which also
 * holds the script's abort state. Each Log call checks that state first, so any call that logs
 * also becomes the point where a requested stop turns into a ScriptAbandonedException. Scopes are
 * accepted but do nothing.
 */
using System;
using Microsoft.Extensions.Logging;
using Engine.ScriptSandbox.Services;
using Engine.ScriptSandbox.Exceptions;

namespace Engine.ScriptSandbox.Logging
{
    public class Logger : ILogger
    {
        private readonly IResultsReportingService _resultsReportingService;

        public Logger(IResultsReportingService resultsReportingService)
        {
            _resultsReportingService = resultsReportingService ?? throw new ArgumentNullException(nameof(resultsReportingService));
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
            Func<TState, Exception, string> formatter)
        {
            // ScriptAbortInitiated is checked first, so once it is set the message is reported
            // even if an abort is also requested, and no further exception is thrown.
            if (_resultsReportingService.ScriptAbortInitiated)
            {
                _resultsReportingService.ReportLogMessage(formatter(state, exception), logLevel);
            }

            else if (_resultsReportingService.ScriptAbortRequested)
            {
                _resultsReportingService.ReportLogMessage("The Engine requested the script to stop", LogLevel.Warning);
                // The caller's own message is dropped, and the exception unwinds out of whichever
                // method was logging.
                throw new ScriptAbandonedException();
            }
            else
            {
                _resultsReportingService.ReportLogMessage(formatter(state, exception), logLevel);
            }
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            // All levels pass, so every call reaches Log.
            return true;
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            return new DummyScope();
        }

        #region Nested Helper Classes

        class DummyScope : IDisposable
        {
            public void Dispose()
            {
            }
        }

        #endregion
    }
}
