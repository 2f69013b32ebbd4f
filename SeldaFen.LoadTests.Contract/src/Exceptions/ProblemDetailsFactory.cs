/*
 * Builds the ProblemDetails for an invalid-state error: status 409 (Conflict), a fixed title, the
 * InvalidStateType URN, and the caller's detail and instance.
 */
namespace SeldaFen.LoadTests.Contract.Exceptions
{
    public static class ProblemDetailsFactory
    {
        public const string InvalidStateType = "urn:seldafen:invalid-state";

        public static ProblemDetails InvalidState(string detail, string instance)
        {
            return new ProblemDetails
            {
                Detail = detail,
                Status = 409,
                Title = "Invalid state for the specified event",
                Type = InvalidStateType,
                Instance = instance
            };
        }
    }
}
