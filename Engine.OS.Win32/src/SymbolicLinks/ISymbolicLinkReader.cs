/*
 * Contract for the creation time of a session's root, returned as a nullable value.
 */
namespace Engine.OS.Win32.SymbolicLinks
{
    using System;

    public interface ISymbolicLinkReader
    {
        DateTime? GetSessionRootCreationTime(int sessionId);
    }
}
