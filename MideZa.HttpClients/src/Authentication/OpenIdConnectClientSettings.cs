/*
 * Options for the OpenID Connect client: the identity provider authority and a required retry
 * policy.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MideZa.HttpClients.Authentication
{
    public class OpenIdConnectClientSettings
    {
        [Required(AllowEmptyStrings = false)]
        public Uri Authority { get; set; }

        [Required]
        public RetryPolicySettings RetryPolicy { get; set; }
    }
}
