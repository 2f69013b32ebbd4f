/*
 * One session property, held as a string id and a string value.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests.EngineSessions
{
    public class SessionProperty
    {
        public string SessionPropertyId { get; set; }

        public string Value { get; set; }
    }
}
