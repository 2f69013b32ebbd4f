/*
 * New property body: the id is required and limited to 64 characters by MaxLength, and the value
 * is required.
 */
namespace SeldaFen.Environments.Environments.Properties
{
    using System.ComponentModel.DataAnnotations;

    public class NewEnvironmentProperty
    {
        [Required]
        [MaxLength(64)]
        public string EnvironmentPropertyId { get; set; }

        [Required]
        public string Value { get; set; }
    }
}
