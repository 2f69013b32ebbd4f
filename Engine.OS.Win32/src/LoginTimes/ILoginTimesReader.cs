/*
 * Contract that returns login step durations keyed by name, given the connection time, the key for
 * the total and the shell executable.
 */
namespace Engine.OS.Win32.LoginTimes
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ILoginTimesReader
    {
        Task<IDictionary<string, TimeSpan>> GetLoginTimes(DateTime connectionTimeLocalUtc, string totalLoginTimeKey, string shellExecutable);
    }
}
