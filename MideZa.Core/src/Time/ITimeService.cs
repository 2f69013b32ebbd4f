using System;

namespace MideZa.Core.Time
{
    public interface ITimeService
    {
        DateTime GetCurrentTime();
    }
}
