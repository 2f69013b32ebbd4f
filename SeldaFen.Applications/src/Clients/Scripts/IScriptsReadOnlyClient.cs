/*
 * Returns a script's content as raw bytes, looked up by id.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.Applications.Clients.Scripts
{
    public interface IScriptsReadOnlyClient
    {
        Task<byte[]> GetScriptById(Guid scriptId);
    }
}
