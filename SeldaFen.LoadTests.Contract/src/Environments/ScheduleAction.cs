/*
 * Links an app, by its Guid, to an integer Order; nothing here checks that Order values are unique
 * or contiguous.
 */
using System;

namespace SeldaFen.LoadTests.Contract.Environments
{
    public class ScheduleAction
    {
        public ScheduleAction()
        {
        }

        public ScheduleAction(Guid appId, int order)
        {
            AppId = appId;
            Order = order;
        }

        public Guid AppId { get; set; }

        public int Order { get; set; }
    }
}
