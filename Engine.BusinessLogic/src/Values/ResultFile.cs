/*
 * Mutable holder for a result file's content and creation date.
 */
using System;

namespace Engine.BusinessLogic.Values
{
    public class ResultFile
    {
        public DateTime CreationDate { get; set; }

        public string Content { get; set; }
    }
}
