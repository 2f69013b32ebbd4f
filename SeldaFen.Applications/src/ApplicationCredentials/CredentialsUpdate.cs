/*
 * Update payload for credentials: user name and password, each capped at 64 characters by
 * data-annotation validation, plus a change flag.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Applications.ApplicationCredentials
{
    public class CredentialsUpdate
    {
        [MaxLength(64)]
        public string UserName { get; set; }
        [MaxLength(64)]
        public string Password { get; set; }
        public bool PasswordHasChanged { get; set; }
    }
}
