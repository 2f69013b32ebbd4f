/*
 * Reduces the license client's validation state to a single yes or no: true only when the state is
 * Valid. Any exception from the client, including a null response whose State access fails, is
 * logged as an error and turned into null, so the caller gets false.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Clients.Licenses;
using SeldaFen.SystemConfiguration.Licenses;
using Microsoft.Extensions.Logging;
using Engine.Resources;

namespace Engine.BusinessLogic.Licensing
{
    public class LicenseChecker : ILicenseChecker
    {
        private readonly ILicenseClient _licenseClient;
        private readonly ILogger<LicenseChecker> _logger;

        public LicenseChecker(ILicenseClient licenseClient, ILogger<LicenseChecker> logger)
        {
            _licenseClient = licenseClient ?? throw new ArgumentNullException(nameof(licenseClient));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task<bool> HasValidLicenseAsync()
        {
            var validationState = await GetLicenseValidationState();
            // A null from the failed lookup makes the null-conditional yield null, which does not
            // equal Valid, so the result is false.
            return validationState?.State == LicenseValidationStates.Valid;
        }

        private async Task<LicenseValidationState> GetLicenseValidationState()
        {
            try
            {
                var validationState = await _licenseClient.GetLicenseValidationState();
                _logger.LogTrace(TextResources.Licensing.LicenseState(validationState.State));

                return validationState;
            }
            catch (Exception ex)
            {
                _logger.LogError(TextResources.Licensing.FailureRetrievingLicenseInfo(ex.Message)); 
                // Null signals failure to HasValidLicenseAsync, so the exception does not reach
                // its caller.
                return null;
            }
        }        
    }
}
