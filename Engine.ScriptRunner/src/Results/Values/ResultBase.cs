using System;

namespace Engine.ScriptRunner.Results.Values
{
    /// <summary>
    /// The most basic form of a result
    /// </summary>
    public class ResultBase
    {
        /// <summary>
        /// When the result happened. It stays DateTime.MinValue unless set.
        /// </summary>
        public DateTime TimeStamp { get; set; }
    }
}
