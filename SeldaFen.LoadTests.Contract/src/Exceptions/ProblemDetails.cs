/*
 * Shape of an error response: detail, title, type, instance, an integer status code and string
 * extensions.
 */
using System.Collections.Generic;

namespace SeldaFen.LoadTests.Contract.Exceptions
{
    public class ProblemDetails
    {
        public string Detail { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public string Instance { get; set; }

        public int Status { get; set; }

        public Dictionary<string, string> Extensions { get; set; }
    }
}
