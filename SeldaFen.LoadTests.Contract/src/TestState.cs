/*
 * States a run can be in, numbered 0 for AllocateResource through 5 for Completed.
 */
namespace SeldaFen.LoadTests.Contract
{
    public enum TestState
    {
        AllocateResource = 0,
        RampingUp = 1,
        Running = 2,
        RampingDown = 3,
        FreeResources = 4,
        Completed = 5
    }
}
