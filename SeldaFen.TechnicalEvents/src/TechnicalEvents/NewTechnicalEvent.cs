/*
 * Creation payload; its annotations act only when validated: Title is capped at 128 characters,
 * and Properties must not be null, though an empty array passes.
 */
using SeldaFen.TechnicalEvents.TechnicalEvents.Properties;
using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.TechnicalEvents.TechnicalEvents
{
    public class NewTechnicalEvent
    {
        public TechnicalEventTypes EventType { get; set; }
        public DateTime Timestamp { get; set; }
        [MaxLength(128)]
        public string Title { get; set; }
        [Required]
        public NewTechnicalEventProperty[] Properties { get; set; }
    }
}
