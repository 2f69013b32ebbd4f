/*
 * Creation payload for credentials; both strings are optional, but each is limited to 64
 * characters when present.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Applications.ApplicationCredentials
{
    public class NewCredentials
    {
        [MaxLength(64)]
        public string UserName { get; set; }
        [MaxLength(64)]
        public string Password { get; set; }
    }
}
