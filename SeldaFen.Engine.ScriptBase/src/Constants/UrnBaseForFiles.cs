/*
 * Holds the prefix that every resource name in KnownFiles starts with.
 */
namespace SeldaFen.Engine.ScriptBase.Constants
{
    public static class UrnBaseForFiles
    {
        public const string UrnBase = "urn:mideza:static_content:scriptcontent:";
    }
}
