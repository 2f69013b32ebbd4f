/*
 * Carries an environment's new name, which validation requires to be non-empty.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.FunctionalEvents.Environments
{
    public class EnvironmentUpdate
    {
        [Required]
        public string Name { get; set; }
    }
}
