/*
 * Contract for repeatedly running an async action at an interval in seconds, governed by a
 * synchronous or an asynchronous condition.
 */
using System;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.PollingHelper
{
    public interface IPollingHelper
    {
        Task Poll(int intervalInSeconds, Func<Task> pollingAction, Func<bool> condition);

        Task Poll(int intervalInSeconds, Func<Task> pollingAction, Func<Task<bool>> condition);
    }
}
