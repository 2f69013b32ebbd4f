/*
 * Turns a Windows session into an array of named string properties. Host, operating system and
 * locale English name are always added. Display resolution and scale are added only when display
 * data is present, and the remoting protocol only for remote sessions.
 */
using System;
using Engine.OS.Win32.WindowsSession;
using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;
using System.Collections.Generic;
using System.Globalization;

namespace Engine.BusinessLogic.SessionManagement
{
    public class WindowsSessionToSessionPropertiesMapper : IWindowsSessionToSessionPropertiesMapper
    {
        public SessionProperty[] Map(IWindowsSession windowsSession)
        {
            var sessionProperties = new List<SessionProperty>
            {
                new SessionProperty { SessionPropertyId = "TargetHost", Value = windowsSession.HostName },
                new SessionProperty { SessionPropertyId = "TargetOS", Value = windowsSession.OperatingSystem },
                new SessionProperty { SessionPropertyId = "Locale", Value = windowsSession.Locale.EnglishName }
            };

            // A display equal to DisplayInfo.Empty leaves out both Resolution and ScaleFactor
            // together.
            if (!windowsSession.Display.Equals(DisplayInfo.Empty))
            {
                // Invariant formatting keeps the output the same whatever the current culture,
                // e.g. "1920 × 1080".
                sessionProperties.Add(new SessionProperty { SessionPropertyId = "Resolution", Value = FormattableString.Invariant($"{windowsSession.Display.HorizontalResolution} × {windowsSession.Display.VerticalResolution}") });
                // N0 rounds to a whole number with invariant grouping, so a scale of 125 becomes
                // "125%".
                sessionProperties.Add(new SessionProperty { SessionPropertyId = "ScaleFactor", Value = windowsSession.Display.ScaleFactor.ToString("N0", CultureInfo.InvariantCulture) + "%" });
            }

            if (windowsSession.RemoteSession.IsRemoteSession)
            {
                sessionProperties.Add(new SessionProperty { SessionPropertyId = "RemotingProtocol", Value = windowsSession.RemoteSession.RemotingProtocol.ToString() });
            }

            return sessionProperties.ToArray();
        }
    }
}
