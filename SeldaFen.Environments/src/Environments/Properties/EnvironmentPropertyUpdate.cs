/*
 * Update body for a property's value, which is marked Required for validation.
 */
namespace SeldaFen.Environments.Environments.Properties
{
    using System.ComponentModel.DataAnnotations;

    public class EnvironmentPropertyUpdate
    {
        [Required]
        public string Value { get; set; }
    }
}
