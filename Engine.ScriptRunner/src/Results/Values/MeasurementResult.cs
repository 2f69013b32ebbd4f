/*
 * Timestamped result that pairs a measurement id with an integer value.
 */
namespace Engine.ScriptRunner.Results.Values
{
    public class MeasurementResult : ResultBase
    {
        public string MeasurementId { get; set; }

        public int Result { get; set; }
    }
}
