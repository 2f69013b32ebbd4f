/*
 * Script source record attached to an application. Besides its creation time it has a state and a
 * separate timestamp for when that state last changed.
 */
using System;

namespace SeldaFen.Applications.ScriptSources
{
    public class ScriptSource
    {
        public Guid ScriptSourceId { get; set; }
        public Guid ApplicationId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ScriptSourceStates State { get; set; }
        public DateTime Created { get; set; }
        public DateTime StateLastModified { get; set; }
    }
}
