/*
 * Returns two fixed strings for program startup; each call passes a literal with no placeholders
 * to string.Format, so the literal comes back unchanged.
 */
namespace Engine.Resources
{
    public class Program
    {
        #region Text resources

        #region Method SeldaFenEngineVersion

        /// <summary>
        /// PrireVik Engine 3.1
        /// </summary>
        public string SeldaFenEngineVersion()
        {
            return string.Format("PrireVik Engine 3.1");
        }

        #endregion

        #region Method ReadingConfiguration

        /// <summary>
        /// Reading Configuration
        /// </summary>
        public string ReadingConfiguration()
        {
            // No braces appear, so no arguments are needed.
            return string.Format("Reading Configuration");
        }

        #endregion

        #endregion
    }
}
