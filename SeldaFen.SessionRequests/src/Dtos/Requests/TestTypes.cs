/*
 * Kinds of test, numbered from 1, so a default of 0 names none.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public enum TestTypes
    {
        Continuous = 1,
        Load = 2,
        Application = 3,
    }
}
