/*
 * Payload for recording a request event; Event carries the Required attribute, while
 * ExtraInformation has none.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests.Events
{
    using System.ComponentModel.DataAnnotations;

    public class NewSessionRequestEvent
    {
        [Required]
        public SessionRequestEvents Event { get; set; }

        public string ExtraInformation { get; set; }
    }
}
