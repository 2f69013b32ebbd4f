/*
 * Holds the client id, secret and scope for a client credentials grant, each required to be
 * non-empty when validated with data annotations.
 */
using System.ComponentModel.DataAnnotations;

namespace MideZa.HttpClients.Authentication
{
    public class ClientCredentials
    {
        [Required(AllowEmptyStrings = false)]
        public string ClientId { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string ClientSecret { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Scope { get; set; }
    }
}
