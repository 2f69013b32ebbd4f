/*
 * Update body for connector settings, with both the connector id and the parameter values marked
 * Required for data-annotation validation.
 */
namespace SeldaFen.Environments.Environments.ConnectorSettings
{
    using System.ComponentModel.DataAnnotations;
    using SeldaFen.Environments.Connectors;

    public class ConnectorSettingsUpdate
    {
        [Required]
        public string ConnectorId { get; set; }

        [Required]
        public ConnectorParameterValue[] ConnectorParameterValues { get; set; }
    }
}
