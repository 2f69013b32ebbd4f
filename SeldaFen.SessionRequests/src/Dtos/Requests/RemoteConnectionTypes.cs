/*
 * Fixed display strings for the two remote connection types, shared as static read-only fields.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public static class RemoteConnectionTypes
    {
        public static readonly string CitrixDesktopSession = "Citrix Desktop Session";
        public static readonly string CitrixPublishedApp = "Citrix Published App";
    }
}
