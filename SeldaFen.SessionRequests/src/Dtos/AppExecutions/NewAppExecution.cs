/*
 * Data object pairing an app identifier with a script identifier.
 */
namespace SeldaFen.SessionRequests.Dtos.AppExecutions
{
    using System;

    public partial class NewAppExecution
    {
        public Guid AppId { get; set; }

        public Guid ScriptId { get; set; }
    }
}
