/*
 * Reads a script source's content as text, either the validated version or the unvalidated one.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.Applications.Clients.ScriptSources.Content
{
    public interface IScriptSourceContentReadOnlyClient
    {
        Task<string> GetValidScriptContent(Guid scriptSourceId);

        Task<string> GetUnvalidatedScriptContent(Guid scriptSourceId);
    }
}
