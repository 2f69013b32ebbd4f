/*
 * Repeats an async action at a fixed interval while a condition holds, with the condition given as
 * a plain or an awaited predicate.
 */
using System;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.PollingHelper
{
    public class PollingHelper : IPollingHelper
    {
        public async Task Poll(int intervalInSeconds, Func<Task> pollingAction, Func<bool> condition)
        {
            // The condition is checked before each run, so a condition that is false at the start
            // skips the action entirely.
            while (condition.Invoke())
            {
                await pollingAction.Invoke();
                await Task.Delay(intervalInSeconds * 1000);
            }
        }
        
        public async Task Poll(int intervalInSeconds, Func<Task> pollingAction, Func<Task<bool>> condition)
        {
            while (await condition.Invoke())
            {
                await pollingAction.Invoke();
                await Task.Delay(intervalInSeconds * 1000);
            }
        }
    }
}
