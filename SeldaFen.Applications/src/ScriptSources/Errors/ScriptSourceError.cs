/*
 * One stored error for a script source, with its description and creation time, as listed by
 * ScriptErrorsClient.
 */
using System;

namespace SeldaFen.Applications.ScriptSources.Errors
{
    public class ScriptSourceError
    {
        public Guid ScriptSourceId { get; set; }
        public string Description { get; set; }
        public DateTime Created { get; set; }
    }
}
