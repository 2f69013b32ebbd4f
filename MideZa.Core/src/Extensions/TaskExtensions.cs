using System;
using System.Threading.Tasks;

namespace MideZa.Core.Extensions.Tasks
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Runs a task without awaiting it; an exception goes to <paramref name="onException"/> and never to the caller's thread.
        /// </summary>
        public static async void SafeFireAndForget(this Task task, bool continueOnCapturedContext = false, Action<Exception> onException = null)
        {
            try
            {
                await task.ConfigureAwait(continueOnCapturedContext);
            }
            catch (Exception ex)
            {
                onException?.Invoke(ex);
            }
        }
    }
}
