/*
 * The contract for obtaining an access token through the OAuth client credentials grant, returning
 * the IdentityModel token response.
 */
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.Client;

namespace MideZa.HttpClients.Authentication
{
    public interface IOpenIdConnectClient
    {
        /// <summary>
        /// Request client credentials token
        /// </summary>
        Task<TokenResponse> RequestClientCredentialsTokenAsync(
            ClientCredentialsTokenRequest tokenRequest,
            CancellationToken cancellationToken = default);
    }
}
