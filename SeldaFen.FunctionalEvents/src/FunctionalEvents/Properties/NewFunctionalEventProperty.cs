/*
 * Input model for a new event property, validated through DataAnnotations attributes.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.FunctionalEvents.FunctionalEvents.Properties
{
    public class NewFunctionalEventProperty
    {
        [Required]
        public SeldaFen.FunctionalEvents.FunctionalEventPropertyTypes PropertyType { get; set; }

        [Required]
        public string Value { get; set; }

        /// <summary>
        /// A null label passes; a set label may hold at most 64 characters.
        /// </summary>
        [MaxLength(64)]
        public string PropertyLabel { get; set; }
    }
}
