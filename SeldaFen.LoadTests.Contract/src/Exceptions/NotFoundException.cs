/*
 * Exception for one or more objects that could not be found. The Guid and string constructors both
 * feed the list constructor, which builds the message and keeps the list in MissingObjects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SeldaFen.LoadTests.Contract.Exceptions
{
    public class NotFoundException : Exception
    {
        /// <summary>
        /// Formats the Guid with "d", meaning hyphenated and without braces, under the invariant
        /// culture.
        /// </summary>
        public NotFoundException(string objectName, Guid identifier) : this(objectName, identifier.ToString("d", CultureInfo.InvariantCulture))
        { }

        public NotFoundException(string objectName, string identifier)
            : this(new[] { new MissingObjectReference(objectName, identifier) })
        { }

        public NotFoundException(IReadOnlyList<MissingObjectReference> missingObjects)
            : base(CreateMessage(missingObjects))
        {
            MissingObjects = missingObjects;
        }

        private static string CreateMessage(IReadOnlyList<MissingObjectReference> missingObjects)
        {
            // Each entry adds one line ending in a newline, so the message has one line per
            // missing object; an empty list gives an empty message.
            return missingObjects.Aggregate(
                    new StringBuilder(),
                    (sb, mo) =>
                        sb.AppendLine(
                            $"Unable to locate {mo.Name} with identifier '{mo.Identifier}'."),
                    sb => sb.ToString());
        }

        public IReadOnlyList<MissingObjectReference> MissingObjects { get; set; }
    }
}
