/*
 * Supplies the message used when a process start time cannot be read, filling one argument into a
 * fixed template via string.Format.
 */
namespace Engine.Resources
{
    public class Process
    {

        #region Text resources

        #region Method UnableToReadProcessStartTime

        /// <summary>
        /// Unable to read process state time: {0}
        /// </summary>
        public string UnableToReadProcessStartTime(object param0)
        {
            return string.Format("Unable to read process state time: {0}", param0);
        }

        #endregion

        #endregion
    }
}
