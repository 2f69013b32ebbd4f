/*
 * Adds replacing a script's content as raw bytes, together with a validateUnvalidatedScript flag.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.Applications.Clients.Scripts
{
    public interface IScriptsClient : IScriptsReadOnlyClient
    {
        Task UpdateScript(Guid scriptId, byte[] scriptContent, bool validateUnvalidatedScript);
    }
}
