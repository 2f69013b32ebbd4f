/*
 * Lists application kinds as fixed integer codes, numbered from one.
 */
namespace SeldaFen.Applications.Applications
{
    public enum ApplicationTypes
    {
        /// <summary>
        /// Starting at 1 means the default value 0 names no member.
        /// </summary>
        Windows = 1,
        Chrome = 2,
        Edge42 = 3,
        Edge44 = 4,
        Firefox = 5,
        InternetExplorer = 6
    }
}
