using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Licenses
{
    /// <summary>
    /// Wraps one LicenseValidationStates value and adds no fields.
    /// </summary>
    public class LicenseValidationState
    {
        /// <summary>
        /// The <see cref="LicenseValidationStates"/> of the license
        /// </summary>
        public LicenseValidationStates State { get; set; }
    }
}
