/*
 * License data holding only the maximum number of sessions.
 */
namespace SeldaFen.Environments.Licenses
{
    public class License
    {
        public int MaxSessions { get; set; }
    }
}
