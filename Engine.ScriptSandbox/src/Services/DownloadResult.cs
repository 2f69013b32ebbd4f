/*
 * Read-only success-or-error outcome that can be passed across application domains by reference.
 * The private constructor forces callers to use CreateError or the shared SuccessResult, whose
 * ErrorMessage is null.
 */
using System;

namespace Engine.ScriptSandbox.Services
{
    public class DownloadResult : MarshalByRefObject
    {
        private DownloadResult(bool result, string errorMessage)
        {
            Result = result;
            ErrorMessage = errorMessage;
        }
        public string ErrorMessage { get; }

        public bool Result { get; }

        public static DownloadResult CreateError(string message) => new DownloadResult(false, message);

        public static DownloadResult SuccessResult = new DownloadResult(true, null);
    }
}
