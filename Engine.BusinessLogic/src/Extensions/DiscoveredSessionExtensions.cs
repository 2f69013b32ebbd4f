/*
 * Works out which shell executable a discovered session uses. It first reads the session's
 * environment properties under either of two key spellings. If that gives nothing usable, it falls
 * back to the session request's remote session type.
 */
using Engine.BusinessLogic.Values;
using SeldaFen.SessionRequests.Dtos.Requests;
using System.Linq;

namespace Engine.BusinessLogic.Extensions
{
    public static class DiscoveredSessionExtensions
    {
        public static string GetShellExecutablePropertyValue(this IDiscoveredSession discoveredSession)
        {
            // The hyphenated key wins when both keys exist. An empty string found here is not
            // null, so it stops the ?? chain, but the blank check below still catches it.
            var shellExecutable = discoveredSession.GetPropertyValue("shell-executable") ?? discoveredSession.GetPropertyValue("shellExecutable");

            // The fallback runs only when the request carries a remote session type property at
            // all. Otherwise a blank or null value is returned as found.
            if (string.IsNullOrWhiteSpace(shellExecutable) &&
                discoveredSession.SessionRequest.SessionProperties.Any(p => p.SessionPropertyId == SessionProperties.RemoteSessionType))
            {
                // A Citrix published app yields the fixed string; any other remote session type
                // yields null.
                shellExecutable = discoveredSession.SessionRequest.SessionProperties.Any(p => p.SessionPropertyId == SessionProperties.RemoteSessionType && p.Value == RemoteConnectionTypes.CitrixPublishedApp)
                    ? "wfshell;Picashell"
                    : null;
            }

            return shellExecutable;
        }

        /// <summary>
        /// Returns null for a missing key instead of throwing.
        /// </summary>
        private static string GetPropertyValue(this IDiscoveredSession discoveredSession, string propertyName)
        {
            if (!discoveredSession.EnvironmentProperties.TryGetValue(propertyName, out var value))
            {
                return null;
            }

            return value;
        }
    }
}
