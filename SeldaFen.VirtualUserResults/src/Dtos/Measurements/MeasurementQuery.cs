/*
 * Optional filters; a null id is left out of the query entirely.
 */
using System;

namespace SeldaFen.VirtualUserResults.Dtos.Measurements
{
    public class MeasurementQuery
    {
        public Guid? EnvironmentId { get; set; }

        public Guid? ApplicationId { get; set; }
    }
}
