/*
 * Read-only lookups of test email responses, either one keyed by its request's Guid or all at
 * once.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Email.Test;
namespace SeldaFen.SystemConfiguration.Clients.Email.Test
{
    public interface ITestEmailResponseReadOnlyClient
    {
        Task<TestEmailResponse> GetResponseById(Guid requestId);

        Task<TestEmailResponse[]> GetAllResponses();
    }
}
