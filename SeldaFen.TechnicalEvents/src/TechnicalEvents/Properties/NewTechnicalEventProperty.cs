/*
 * One property of a new event; Required rejects a null, empty or whitespace-only Value.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.TechnicalEvents.TechnicalEvents.Properties
{
    public class NewTechnicalEventProperty
    {
        public TechnicalEventPropertyTypes PropertyType { get; set; }
        [Required]
        public string Value { get; set; }
    }
}
