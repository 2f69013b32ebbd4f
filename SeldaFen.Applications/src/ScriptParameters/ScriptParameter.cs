/*
 * Links a script id to one of its string parameter ids.
 */
using System;

namespace SeldaFen.Applications.ScriptParameters
{
    public class ScriptParameter
    {
        public Guid ScriptId { get; set; }
        public string ScriptParameterId { get; set; }
    }
}
