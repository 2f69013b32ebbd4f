/*
 * Builds log text about an unexpected log level by filling one argument into a fixed format string
 * with string.Format.
 */
namespace Engine.Resources
{
    public class Logging
    {
        #region Text resources

        #region Method UnexpectedLogLevel

        /// <summary>
        /// Unexpected LogLevel '{0}'
        /// </summary>
        public string UnexpectedLogLevel(object param0)
        {
            // The argument is shown between single quotes, using its ToString result.
            return string.Format("Unexpected LogLevel '{0}'", param0);
        }

        #endregion

        #endregion
    }
}
