/*
 * Wraps a single session count in its Value field.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public class SessionCount
    {
        public int Value { get; set; }
    }
}
