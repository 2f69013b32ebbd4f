/*
 * Data object holding one required event identifier, checked through data-annotation validation
 * attributes.
 */
namespace SeldaFen.SessionRequests.Dtos.AppExecutions.Events
{
    using System.ComponentModel.DataAnnotations;

    public partial class NewAppExecutionEvent
    {
        [Required]
        public AppExecutionEvents EventId { get; set; }
    }
}
