/*
 * Extends the read-only email settings contract with one operation that applies an update object.
 */
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Email;
namespace SeldaFen.SystemConfiguration.Clients.Email
{
    public interface IEmailSettingsClient : IEmailSettingsReadOnlyClient
    {
        Task UpdateEmailSettings(EmailSettingsUpdate emailSettingsUpdate);
    }
}
