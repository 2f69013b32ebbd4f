/*
 * The token contract: BearerTokenHandler gets and refreshes tokens through it, and
 * TokenManagerBootstrapper authenticates through it at startup.
 */
using System.Threading;
using System.Threading.Tasks;

namespace MideZa.HttpClients.Authentication
{
    public interface ITokenManager
    {
        Task<bool> AttemptAuthenticationAsync(CancellationToken cancellationToken);

        Task<string> GetTokenAsync(CancellationToken cancellationToken);

        Task<string> RefreshTokenAsync(string rejectedToken, CancellationToken cancellationToken);
    }
}
