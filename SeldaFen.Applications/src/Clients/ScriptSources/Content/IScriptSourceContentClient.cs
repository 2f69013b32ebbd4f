/*
 * Adds writing unvalidated content, as a plain string, to the content read contract.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.Applications.Clients.ScriptSources.Content
{
    public interface IScriptSourceContentClient : IScriptSourceContentReadOnlyClient
    {
        Task UpdateUnvalidatedScriptContent(Guid scriptSourceId, string scriptSourceContent);
    }
}
