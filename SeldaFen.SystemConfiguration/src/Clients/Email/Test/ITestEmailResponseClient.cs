/*
 * Adds creation of a test email response to the read-only response lookups; creation returns an
 * untyped creation response.
 */
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Email.Test;
using MideZa.Core.MicroServiceClients;
namespace SeldaFen.SystemConfiguration.Clients.Email.Test
{
    public interface ITestEmailResponseClient : ITestEmailResponseReadOnlyClient
    {
        Task<IHttpCreationResponse> CreateTestEmailResponse(NewTestEmailResponse newTestEmailResponse);
    }
}
